/*
 * Builds the cross-promotion game list and the large banner view. Start picks the list source: the
 * downloaded cache when its CrossUpdated flag is 1, otherwise the copy in streaming assets, and
 * failing both it leaves for the main menu. LoadGames reads the JSON into Games and creates one
 * avatar per game for the current publisher. The avatars read Folder, IsRunningOnMobile and
 * CrossFromGameNotInternet to find their images, and they call back into ShowAvatarsBanner. Left,
 * Right and avatar clicks move CurrentAvatarPos around Avatars, and ShowAvatarsBanner swaps the
 * banner and the action buttons.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using DarkTonic.MasterAudio;

using DG.Tweening;

using NaughtyAttributes;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class crosspromotion_games : MonoBehaviour
{
    [Header("Runtime")]
    public List<crosspromotion_avatar> Avatars = new List<crosspromotion_avatar>();

    public static crosspromotion_games instance;
    public cross_games Games = new cross_games();

    public string CurrentGameName;
    public Image Banner;
    public RectTransform btMoreInfo;
    public RectTransform btPlayFree;
    public RectTransform btPlayNow;

    public Transform GamesArea;
    public bool CrossFromGameNotInternet;
    /// <summary>
    /// -1 until an avatar is selected.
    /// </summary>
    public int CurrentAvatarPos = -1;
    public bool IsRunningOnMobile;

    public string Folder;

    public crosspromotion_avatar CurrentAvatar;

    public void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        var localPath = Path.Combine(Application.streamingAssetsPath, "crosspromotion/") + "games.txt";

        var cachedPath = Path.Combine(Application.persistentDataPath,
            "crosspromotion/games.txt");

        if (PlayerPrefs.GetInt("CrossUpdated", 0) == 1 && File.Exists(cachedPath))
        {
            Folder = Path.GetDirectoryName(cachedPath);
            CrossFromGameNotInternet = false;
            StartCoroutine(LoadGames(cachedPath));
        }
        else if (File.Exists(localPath) || localPath.Contains("://") || localPath.Contains("jar:"))
        {
            // On Android the streaming assets path sits inside a jar: URL, where File.Exists
            // fails, so such paths are accepted as they are and flagged as mobile. The flag stays
            // false on the cache branch.
            IsRunningOnMobile = localPath.Contains("://") || localPath.Contains("jar:");
            CrossFromGameNotInternet = true;
            Folder = Path.GetDirectoryName(localPath);
            StartCoroutine(LoadGames(localPath));
        }
        else
        {
            LoadingScreen.LoadLevel("mainmenu");
        }
    }

    public void FadeInBanner()
    {
        Banner.color = new Color(1, 1, 1, 0);
        Banner.DOFade(1, 1);
    }

    private IEnumerator LoadGames(string gamesList)
    {
        string jStr;
        // URL-style paths are read with a web request; plain paths are read straight from disk.
        if (gamesList.Contains("://") || gamesList.Contains("jar:"))
        {
            using var www = UnityWebRequest.Get(gamesList);
            yield return www.SendWebRequest();
            jStr = www.downloadHandler.text;
        }
        else
        {
            jStr = File.ReadAllText(gamesList);
        }

        JsonUtility.FromJsonOverwrite(jStr, Games);
        Debug.Log("<color=red>Loading Games from :</color> " + gamesList);
        CreateGameListAvatars();
    }

    private void CreateGameListAvatars()
    {
        var i = 0;
        // Filtering and ordering happen after Shuffle. OrderByDescending is stable, so new games
        // come first and each group keeps the order left by Shuffle.
        Games.Games.Shuffle();

        foreach (var game in Games.Games.Where(g => g.HavePlatform(Main.main.Config.Publisher))
                     .OrderByDescending(g => g.New))
        {
            var avatar = ((GameObject)Instantiate(Resources.Load("Avatar"), GamesArea)).GetComponent<crosspromotion_avatar>();
            avatar.name = game.Name;
            avatar.Game = game;
            avatar.Configure();
            // Inserted at the front, so Avatars ends up in reverse creation order while the
            // GamesArea children keep creation order.
            Avatars.Insert(0, avatar);
            i++;

            // The area is 180 px per entry with a 946 px minimum: 4 games give 946 and 7 games
            // give 1260.
            GamesArea.GetComponent<RectTransform>().sizeDelta = new Vector2(
                Mathf.Max(946, i * 180),
                GamesArea.GetComponent<RectTransform>().sizeDelta.y
            );
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Wraps around: with 3 avatars, position 0 goes to 2. With no avatars the position still
    /// changes, but ShowAvatarsBanner ignores it.
    /// </summary>
    public void Left()
    {
        CurrentAvatarPos--;

        if (CurrentAvatarPos < 0)
        {
            CurrentAvatarPos = Avatars.Count - 1;
        }

        ShowAvatarsBanner();
    }

    public void Right()
    {
        CurrentAvatarPos++;

        if (CurrentAvatarPos > Avatars.Count - 1)
        {
            CurrentAvatarPos = 0;
        }

        ShowAvatarsBanner();
    }

    /// <summary>
    /// Exactly one of the three buttons is shown: Play Now for this game itself, Play Free for a
    /// free game, and More Info otherwise.
    /// </summary>
    public void ShowAvatarsBanner()
    {
        if (Avatars.Count > 0)
        {
            CurrentAvatar = Avatars[CurrentAvatarPos];
            Banner.sprite = CurrentAvatar.BannerSprite;
        }
        if (CurrentAvatar == null) return;

        btPlayFree.gameObject.SetActive(!SameName() && CurrentAvatar.Game.IsFree());
        btMoreInfo.gameObject.SetActive(!SameName() && !CurrentAvatar.Game.IsFree());
        btPlayNow.gameObject.SetActive(SameName());
    }

    private bool SameName()
    {
        // The name also matches after " -" in the product name is replaced by ":", so a product
        // named "Game - Two" matches "Game: Two".
        return CurrentAvatar.Game.Name == Application.productName
               || CurrentAvatar.Game.Name == Application.productName.Replace(" -", ":");
    }

    /// <summary>
    /// Needs a selected avatar.
    /// </summary>
    public void PlayItFree()
    {
        Application.OpenURL(CurrentAvatar.Game.GetLink());
    }
}
