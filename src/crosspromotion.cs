/*
 * Runs the cross-promotion screen and refreshes its cached game list. UpdateCrossPromotion
 * downloads games.txt, stores it under persistentDataPath, and fetches each game's icon and banner
 * PNG that is not cached yet. The CrossUpdated PlayerPrefs flag is cleared before the writes and
 * set only after the whole loop; crosspromotion_games reads this flag to choose the cache over the
 * bundled list. The buttons open contact links, and Close fades the panel out while loading the
 * main menu. The quality level read in Awake is restored when the component is disabled.
 */
using System.Collections;
using System.IO;

using DarkTonic.MasterAudio;

using UnityEngine;
using UnityEngine.Networking;

public class crosspromotion : MonoBehaviour
{
    [Header("Runtime")]
    public bool Closing;

    [Header("Config")] public string UpdateUrl = "http://crosspromotion.samplestudio.example/crosspromotion/";

    [Header("Editor")]
    public CanvasGroup CrossGroup;

    public string Email;
    public string FacebookURL;
    public string TwitterURL;
    /// <summary>
    /// Quality level at wake-up, put back in OnDisable so that any change made while this screen is
    /// open does not outlive it.
    /// </summary>
    private int CurrentQuality;
    public static crosspromotion instance;

    private void Awake()
    {
        instance = this;
        CurrentQuality = QualitySettings.GetQualityLevel();
    }

    private void OnDisable()
    {
        QualitySettings.SetQualityLevel(CurrentQuality);
        instance = null;
    }

    private void Start()
    {
        // The coroutine is started on Main.main rather than on this component, so it is tied to
        // that object's lifetime and not to this screen's.
        Main.main.StartCoroutine(UpdateCrossPromotion());
    }

    private void Update()
    {
        // At 2 per second, a fully opaque group fades out in 0.5 s.
        if (Closing)
            CrossGroup.alpha -= Time.deltaTime * 2;

        // Checked even when not closing, so a group that starts at alpha 0 is hidden on the first
        // frame.
        if (CrossGroup.alpha <= 0)
            CrossGroup.gameObject.SetActive(false);
    }

    public void SendEmail()
    {
        SendMailCrossPlatform.SendEmail(Email, Application.productName, "");
        MasterAudio.PlaySound("sfx-click");
    }

    public void Facebook()
    {
        Application.OpenURL(FacebookURL);
        MasterAudio.PlaySound("sfx-click");
    }

    public void Twitter()
    {
        Application.OpenURL(TwitterURL);
        MasterAudio.PlaySound("sfx-click");
    }


    public void Close()
    {
        Closing = true;
        MasterAudio.PlaySound("sfx-click");
        LoadingScreen.LoadLevel("mainmenu");
    }

    public IEnumerator UpdateCrossPromotion()
    {
        yield return new WaitForSeconds(1);
        var gamesUpdate = new cross_games();

        // Both cache folders are created up front; CreateDirectory leaves existing folders as they
        // are.
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath,
            Path.Combine("crosspromotion/")));
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath,
            Path.Combine("crosspromotion/iconsbanners", "")));

        using var www = UnityWebRequest.Get(UpdateUrl + "games.txt");

        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log("Error Uploading CrossPromotion : " + www.error);
        }
        else
        {
            var gamesContent = www.downloadHandler.text;

            // An empty reply leaves the previous cache and flag untouched.
            if (gamesContent.Equals(string.Empty))
            {
                Debug.Log("<color=red>Error Uploading CrossPromotion : Empty File Returned from List of Games</color>");
            }
            else
            {
                // Cleared before the list and images are rewritten. If the coroutine stops part
                // way, the flag stays 0 and crosspromotion_games falls back to the bundled list.
                PlayerPrefs.SetInt("CrossUpdated",0);

                Debug.Log("Load Data from Games.txt -" + gamesContent);

                // The list is parsed here only to learn the image names; the raw bytes are what
                // gets cached.
                JsonUtility.FromJsonOverwrite(gamesContent, gamesUpdate);

                File.WriteAllBytes(
                    Path.Combine(Application.persistentDataPath,
                        "crosspromotion/games.txt"), www.downloadHandler.data);

                var iconsFolder = Path.Combine(Application.persistentDataPath, "crosspromotion/iconsbanners/");

                // Images are downloaded one at a time in list order. A failed or unwritable image
                // is logged and the loop moves on, so the flag can still reach 1 with some images
                // missing.
                foreach (var crossGame in gamesUpdate.Games)
                {

                    var imageName = Path.Combine(Application.persistentDataPath,
                        "crosspromotion/iconsbanners/" + crossGame.AvatarImageName + ".png");

                    // Names that resolve outside the cache folder, such as one containing "../",
                    // are skipped rather than written.
                    if (!IsInsideFolder(iconsFolder, imageName))
                    {
                        Debug.Log("Skipping image outside of cache folder - " + crossGame.AvatarImageName);
                    }
                    else if (!File.Exists(imageName))
                    {
                        // Only missing files are fetched; an image already on disk is kept as it
                        // is, even if the server copy has changed.
                        Debug.Log("Downloading - " + UpdateUrl + "/iconsbanners/" + crossGame.AvatarImageName + ".png");

                        var imageDownload = UnityWebRequest.Get(UpdateUrl + "/iconsbanners/" + crossGame.AvatarImageName + ".png");

                        yield return imageDownload.SendWebRequest();

                        if (imageDownload.isNetworkError || imageDownload.isHttpError)
                        {
                            Debug.Log("Error Downloading Image " + imageDownload.error);
                        }
                        else
                        {
                            try
                            {
                                File.WriteAllBytes(
                                    imageName,
                                    imageDownload.downloadHandler.data);
                            }
                            catch (System.Exception e)
                            {
                                Debug.LogError("Error updating CrossPromotion - " + e.Message);
                            }
                        }
                        // Disposed by hand because this request is not in a using declaration,
                        // unlike the list request.
                        imageDownload.Dispose();
                    }
                    // The banner image goes through the same steps, reusing imageName.
                    imageName = Path.Combine(Application.persistentDataPath,
                        "crosspromotion/iconsbanners/" + crossGame.BannerImageName + ".png");

                    if (!IsInsideFolder(iconsFolder, imageName))
                    {
                        Debug.Log("Skipping image outside of cache folder - " + crossGame.BannerImageName);
                    }
                    else if (!File.Exists(imageName))
                    {
                        Debug.Log("Downloading - " + UpdateUrl + "/iconsbanners/" + crossGame.BannerImageName + ".png");

                        var imageDownload = UnityWebRequest.Get(UpdateUrl + "/iconsbanners/" + crossGame.BannerImageName + ".png");

                        yield return imageDownload.SendWebRequest();

                        if (imageDownload.isNetworkError || imageDownload.isHttpError)
                        {
                            Debug.Log("Error Downloading Image " + imageDownload.error);
                        }
                        else
                        {
                            try
                            {
                                File.WriteAllBytes(
                                    imageName,
                                    imageDownload.downloadHandler.data);
                            }
                            catch (System.Exception e)
                            {
                                Debug.LogError("Error updating CrossPromotion - " + e.Message);
                            }
                        }
                        imageDownload.Dispose();
                    }
                }
                PlayerPrefs.SetInt("CrossUpdated", 1);
                Debug.Log("CrossPromotion - Update Completed");
            }
        }
    }

    /// <summary>
    /// Resolves both paths to absolute form and compares them by ordinal prefix. A trailing
    /// separator is forced onto the folder, so a sibling folder such as "iconsbanners2" does not
    /// pass as inside. Any exception from path resolution, such as one caused by illegal
    /// characters, counts as outside.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        try
        {
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                       + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, System.StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            return false;
        }
    }
}
