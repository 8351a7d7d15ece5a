using System;
using System.IO;
using I2.Loc;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// The program's start and its persistent hub. It lives in the boot scene, is kept across scene
/// loads, and holds the settings, the game save and the dialogs that every scene shows.
/// </summary>
public class Main : MainBase {
    public static Main main;

    [Header("Config")]
    public Config Config = new Config();
    public bool isCheatEnabled;

    [Header("Editor")]
    public Dialog formTermsPrivacy;
    public Dialog formOptions;
    public Dialog formQuitGame;
    public Dialog formUnlockGame;
    public Dialog formDemoEnded;
    public frameBook frameBook;
    public SpriteAtlas GameSpriteAtlas;
    public UnityAdsHelper UnityAdsHelper;
    public SpriteFadeInOut Black;

    [Header("Runtime")]
    public GameSaveData SaveData = new GameSaveData();
    public float BlockedUITickCount;

    /// <summary>
    /// For the players dialogs, which pick or create the current player.
    /// </summary>
    public event Action OnPlayerChanged;

    public void PlayerChanged() {
        if (OnPlayerChanged != null) {
            OnPlayerChanged();
        }
    }

    /// <summary>
    /// The current player; null while the save holds none.
    /// </summary>
    public Player Player {
        get {
            return SaveData.CurrentPlayer >= 0 && SaveData.CurrentPlayer < SaveData.Players.Count ? SaveData.Players[SaveData.CurrentPlayer] : null;
        }
    }

    public bool IsMobile {
        get {
            return Application.isMobilePlatform;
        }
    }

    public bool IsUiBlocked {
        get {
            return BlockedUITickCount > 0;
        }
    }

    public void SetBlockedUITickCount(float seconds) {
        BlockedUITickCount = seconds;
    }

    private static string SaveFile {
        get {
            return Path.Combine(Application.persistentDataPath, "save.json");
        }
    }

    void Awake() {
        main = this;
        DontDestroyOnLoad(gameObject);
        if (File.Exists(SaveFile)) {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(SaveFile), SaveData);
        }
        LocalizationManager.CurrentLanguage = SaveData.GameLanguage;
    }

    void Start() {
        // The terms dialog stays until formTermsPrivacy.Close records the acceptance.
        if (PlayerPrefs.GetInt("TermsPrivacyAccepted", 0) != 1) {
            Dialogs.ShowDialog(formTermsPrivacy);
        }
        RateControl.LogStart();
        LoadingScreen.LoadLevel("mainmenu");
    }

    void Update() {
        if (BlockedUITickCount > 0) {
            BlockedUITickCount -= Time.deltaTime;
        }
    }

    public void Save() {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SaveFile, JsonUtility.ToJson(SaveData, true));
        PlayerPrefs.Save();
    }

    public void FadeOutBlack() {
        Black.FadeOut();
    }
}
