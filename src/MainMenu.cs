/*
 * Main menu screen. While enabled, it subscribes to player changes to keep the welcome label
 * current and shows the create-player dialog when no player exists. It also shows or hides the
 * editor, version, quit and more-games buttons based on config, cheat state and platform. Its
 * button handlers open dialogs or load scenes by name, and Awake publishes the instance through a
 * static field.
 */
using I2.Loc;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
    public Dialog formPlayers;
    public Dialog formCreatePlayer;
    public Dialog formExtras;
    public TextMeshProUGUI labelPlayer;

    public Button btLevelEditor;

    public Button btRemoveAds;

    public TextMeshProUGUI labelVersion;

    public Button btQuitGame;
    public Button btMoreGames;
    public static MainMenu instance;



    void OnEnable() {
        Main.main.OnPlayerChanged += UpdatePlayerName;

        btLevelEditor.gameObject.SetActive(Main.main.Config.LevelEditor);
        UpdatePlayerName();

        if (Main.main.Player == null) {
            Dialogs.ShowDialog(formCreatePlayer, 2);
        }
        labelVersion.text = "Version " + Main.main.Config.GameVersion.GameVersionAsText;
        labelVersion.gameObject.SetActive(Main.main.isCheatEnabled);

        btQuitGame.gameObject.SetActive(!Main.main.IsMobile);
        btMoreGames.gameObject.SetActive(Main.main.IsMobile);
    }

    void OnDisable() {
        // Unity's object check skips unsubscribing once Main has been destroyed.
        if (Main.main) {
            Main.main.OnPlayerChanged -= UpdatePlayerName;
        }
    }



    private void UpdatePlayerName() {
        // With no player, the translated "player" word fills the welcome format in place of a
        // name.
        labelPlayer.text = Main.main.Player != null ? string.Format(LocalizationManager.GetTermTranslation("welcomeplayer"), Main.main.Player.Name) : string.Format(LocalizationManager.GetTermTranslation("welcomeplayer"), LocalizationManager.GetTermTranslation("player"));
    }

    void Awake() {
        instance = this;
    }


    public void ShowOptions() {
        Dialogs.ShowDialog(Main.main.formOptions, 0, null);
    }

    public void Players() {
        Dialogs.ShowDialog(formPlayers);
    }

    public void LevelEditor() {
        LoadingScreen.LoadLevel("editor");
    }

    public void Play() {
        LoadingScreen.LoadLevel("aquarium");
    }

    public void QuitGame() {
        Dialogs.ShowDialog(Main.main.formQuitGame, 0, null);
    }

    public void Extras() {
        Dialogs.ShowDialog(formExtras);
    }

    public void MoreGames() {
        RateControl.ShowMoreGames();
    }

    /// <summary>
    /// This is polled every frame, so the remove-ads button hides as soon as UnlockedGame becomes
    /// true.
    /// </summary>
    private void Update() {
        btRemoveAds.gameObject.SetActive(!Main.main.SaveData.UnlockedGame);
    }

    public void RemoveAds() {
        Dialogs.ShowDialog(Main.main.formUnlockGame, 0, null);
    }

}
