/*
 * Decides when to ask the player for a store rating and opens the matching store page. Counters
 * for starts and events live in PlayerPrefs: Awake loads them, LogStart and LogEvent raise them
 * through the static instance, and Save checks the thresholds before writing them back. Save only
 * raises NeedShowRateScreen. A coroutine started in Start polls that flag once a second and shows
 * formRate when the scene and UI allow. The formRate buttons set DontAsk, which stops every later
 * trigger, and RateNow picks a store address from the configured publisher.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

public class RateControl : MonoBehaviour
{
    private const string kUniRateiOSAppStoreURLFormat =
        "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=";

    private const string kUniRateiOS7AppStoreURLFormat = "itms-apps://itunes.apple.com/app/id";

    private const string kUniRateAndroidMarketURLFormat = "market://details?id=";

    private const string kUniRateAmazonAppstoreURLFormat = "amzn://apps/android?p=";
    /// <summary>
    /// Set in Awake; the static LogStart and LogEvent calls do nothing until then.
    /// </summary>
    public static RateControl instance;

    [Header("Config")] public int EventsToShow = 10;

    public int StartsToShowFirstTime = 3;
    public int StartsToShowSecondTimeTime = 8;
    public List<string> LevelsToIgnore = new List<string>();
    public string LastVersionRated = "";
    public bool UseIgnoreLevelsList = true;

    [Header("Runtime")] public int EventCount;

    public int StartCount;
    public bool DontAsk;
    public int ShowCount;
    public formRate formRate;

    /// <summary>
    /// Raised by Save and cleared only when the dialog is actually shown, so a request made in an
    /// ignored scene or while the UI is blocked waits for a later check.
    /// </summary>
    public bool NeedShowRateScreen;

    private float iOSVersion
    {
        get
        {
            var c = -1f;
            // Reads the major number after "iPhone OS ". For example, "iPhone OS 13.2" gives 13.
            // A non-number gives 0, because TryParse overwrites the -1.
            float.TryParse(SystemInfo.operatingSystem.Replace("iPhone OS ", "").Split('.')[0], out c);
            return c;
        }
    }

    private void Awake()
    {
        instance = this;
        EventCount = PlayerPrefs.GetInt("EventCount");
        StartCount = PlayerPrefs.GetInt("StartCount");
        DontAsk = PlayerPrefs.GetInt("DontAsk") == 1;
        ShowCount = PlayerPrefs.GetInt("ShowCount");
        LastVersionRated = PlayerPrefs.GetString("LastVersionRated");
    }

    private IEnumerator CheckRateScreen()
    {
        while (true)
        {
            if (NeedShowRateScreen)
            {
                // Shows only in scenes outside LevelsToIgnore, unless UseIgnoreLevelsList has been
                // cleared. It is set back to true after each showing, so clearing it lets exactly
                // one dialog through in any scene.
                if (!LevelsToIgnore.Contains(SceneManager.GetActiveScene().name) || !UseIgnoreLevelsList)
                {
                    if (!Main.main.IsUiBlocked)
                    {
                        UseIgnoreLevelsList = true;
                        formRate.Show();
                        NeedShowRateScreen = false;
                    }
                }
            }

            // Polls once per second rather than every frame, for as long as this component runs
            // the coroutine.
            yield return new WaitForSeconds(1);
        }
    }

    private void Start()
    {
        StartCoroutine(CheckRateScreen());
    }

    private void Update()
    {
        // Editor-only shortcut: R opens the dialog without touching the counters.
        if (Application.isEditor && Input.GetKeyDown(KeyCode.R))
            formRate.Show();
    }

    internal static void LogStart()
    {
        if (!instance) return;
        instance.StartCount++;
        instance.Save();
    }

    internal static void LogEvent()
    {
        if (!instance) return;
        instance.EventCount++;
        instance.Save();
    }

    /// <summary>
    /// Checks the triggers in priority order and resets at most one counter per call. Example with
    /// the defaults: with ShowCount at 0, the third logged start gives StartCount 3 ≥ 3, so
    /// StartCount resets to 0, ShowCount becomes 1 and the dialog is queued; after that, eight
    /// starts are needed each time. Reaching EventsToShow resets only EventCount. Once DontAsk is
    /// true no trigger fires, but the values are still written.
    /// </summary>
    public void Save()
    {
        if (!DontAsk)
        {
            if (EventCount == EventsToShow)
            {
                EventCount = 0;
                NeedShowRateScreen = true;
            }
            else if (StartCount >= StartsToShowFirstTime && ShowCount == 0)
            {
                StartCount = 0;
                ShowCount++;
                NeedShowRateScreen = true;
            }
            else if (StartCount >= StartsToShowSecondTimeTime && ShowCount > 0)
            {
                StartCount = 0;
                ShowCount++;
                NeedShowRateScreen = true;
            }
        }

        // Keys match those read in Awake; all five are written on every call.
        PlayerPrefs.SetInt("EventCount", EventCount);
        PlayerPrefs.SetInt("StartCount", StartCount);
        PlayerPrefs.SetInt("DontAsk", DontAsk ? 1 : 0);
        PlayerPrefs.SetInt("ShowCount", ShowCount);
        PlayerPrefs.SetString("LastVersionRated", LastVersionRated);
    }

    /// <summary>
    /// Uses instance, so the component must already have woken. The iOS id depends on the free or
    /// full build. Publishers without a branch here open nothing, yet DontAsk is still set, so the
    /// player is not asked again.
    /// </summary>
    public static void RateNow()
    {
        var iosId = Main.main.Config.Publisher == Publisher.iOSFree
            ? Main.main.Config.iOSAppIDFree
            : Main.main.Config.iOSAppIDFull;
        if (Main.main.Config.Publisher == Publisher.iOSFree || Main.main.Config.Publisher == Publisher.iOSFull)
            if (instance.iOSVersion >= 7)
                Application.OpenURL(kUniRateiOS7AppStoreURLFormat + iosId);
            else
                Application.OpenURL(kUniRateiOSAppStoreURLFormat + iosId);

        if (Main.main.Config.Publisher == Publisher.GoogleAndroidFree ||
            Main.main.Config.Publisher == Publisher.GoogleAndroidFull)
            Application.OpenURL(kUniRateAndroidMarketURLFormat + Application.identifier);

        if (Main.main.Config.Publisher == Publisher.AmazonAndroidFree ||
            Main.main.Config.Publisher == Publisher.AmazonAndroidFull)
            Application.OpenURL(kUniRateAmazonAppstoreURLFormat + Application.identifier);

        instance.DontAsk = true;
        instance.Save();
    }

    /// <summary>
    /// Opens a publisher listing for each known store; any other publisher opens the studio
    /// website.
    /// </summary>
    public static void ShowMoreGames()
    {
        switch (Main.main.Config.Publisher)
        {
            case Publisher.WindowsStore:
                Application.OpenURL("ms-windows-store://search/?query=Sample Studio");
                break;
            case Publisher.GoogleAndroidFree:
            case Publisher.GoogleAndroidFull:
                Application.OpenURL("market://search?q=pub:Sample Studio");
                break;
            case Publisher.AmazonAndroidFree:
            case Publisher.AmazonAndroidFull:
                Application.OpenURL(kUniRateAmazonAppstoreURLFormat + Application.identifier + "&showAll=1");
                break;
            case Publisher.iOSFree:
            case Publisher.iOSFull:
                Debug.Log("More Games iOS");
                Application.OpenURL("itms://itunes.apple.com/WebObjects/MZStore.woa/wa/viewArtist?artistId=ARTIST_ID");
                break;
            case Publisher.MacAppStore:
                Application.OpenURL("http://appstore.com/mac/samplestudio");
                break;
            default:
                Application.OpenURL("http://www.samplestudio.example");
                break;
        }
    }
}
