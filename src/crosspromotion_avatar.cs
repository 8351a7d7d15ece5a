/*
 * Drives one game entry on the cross-promotion screen. crosspromotion_games creates each entry,
 * sets Game and calls Configure. Configure fills the labels and starts two coroutines that load
 * the icon and banner PNGs from the folder chosen by crosspromotion_games. The banner loader
 * scales the entry in with a staggered delay kept in the shared static Delay. The first entry
 * whose banner loads becomes the selected one and fills the large banner, and clicking an entry
 * selects it through OpenGameLink.
 */
using System;
using System.Collections;
using System.IO;

using DarkTonic.MasterAudio;

using DG.Tweening;

using I2.Loc;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class crosspromotion_avatar : MonoBehaviour
{
    /// <summary>
    /// Shared by every entry: each Awake resets it to 1 and each banner tween adds 0.3 s. All
    /// entries are created in one loop before any load resumes, so entries scale in at 1, 1.3 and
    /// 1.6 s and so on, in the order their banners finish.
    /// </summary>
    public static float Delay = 0.3f;
    public cross_game Game;
    public Image GameImage;

    public Sprite BannerSprite;
    public TMPro.TextMeshProUGUI LabelTitle;
    public RectTransform NewGame;
    public TMPro.TextMeshProUGUI OffPorcentage;


    void Awake()
    {
        Delay = 1;
    }


    private void OnDisable()
    {
        GameImage = null;
        BannerSprite = null;
    }

    public void Configure()
    {
        LabelTitle.text = Game.Name;
        // The translation is a format string that takes the discount number; the badge's parent is
        // hidden when the discount is zero.
        OffPorcentage.SetText(LocalizationManager.GetTranslation("discountporcentage"), Game.DiscountPorcentage);
        OffPorcentage.transform.parent.gameObject.SetActive(Game.DiscountPorcentage > 0);
        NewGame.gameObject.SetActive(Game.New);
        StartCoroutine(LoadSprite());
        StartCoroutine(LoadBanner());
    }

    protected IEnumerator LoadSprite()
    {

        string url;
        if (crosspromotion_games.instance.IsRunningOnMobile && crosspromotion_games.instance.CrossFromGameNotInternet)
        {
            url = Path.Combine(crosspromotion_games.instance.Folder, "iconsbanners/")
                       + Game.AvatarImageName + ".png";
        }
        else
        {
            url = GetFilePrefix() + Path.Combine(crosspromotion_games.instance.Folder, "iconsbanners/")
                       + Game.AvatarImageName + ".png";
        }

        Debug.Log("Loading Icon from - " + url);

        using var localFile = UnityWebRequestTexture.GetTexture(url);

        yield return localFile.SendWebRequest();

        // On failure the image keeps whatever sprite it already had.
        if (localFile.isNetworkError || localFile.isHttpError)
        {
            Debug.Log(localFile.error);
            yield break;
        }

        var texture = ((DownloadHandlerTexture)localFile.downloadHandler).texture;

        if (texture == null)
        {
            yield break;
        }

        // Vector2.zero puts the sprite pivot at the bottom-left corner.
        var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        sprite.name = Game.AvatarImageName;
        GameImage.sprite = sprite;
    }

    private string GetFilePrefix()
    {
        return "file:///";
    }

    IEnumerator LoadBanner()
    {
        Debug.Log($"LoadBanner - {Game.Name} OnMobile = {crosspromotion_games.instance.IsRunningOnMobile}");
        string finalPath;

        if (crosspromotion_games.instance.IsRunningOnMobile && crosspromotion_games.instance.CrossFromGameNotInternet)
        {
            finalPath = Path.Combine(crosspromotion_games.instance.Folder, "iconsbanners/")
                        + Game.BannerImageName + ".png";
        }
        else
        {
            finalPath = GetFilePrefix() + Path.Combine(crosspromotion_games.instance.Folder, "iconsbanners/")
                        + Game.BannerImageName + ".png";
        }

        // Kept at zero scale until the banner load has been attempted, then scaled up by the tween
        // below, or at once when the request fails.
        transform.localScale = Vector3.zero;

        using var localFile = UnityWebRequestTexture.GetTexture(finalPath);

        yield return localFile.SendWebRequest();

        if (localFile.isNetworkError || localFile.isHttpError)
        {
            Debug.Log(localFile.error);
            // A failed banner shows the entry at once, skips the tween and never takes over the
            // large banner by itself.
            transform.localScale = Vector3.one;
            yield break;
        }

        var texture = ((DownloadHandlerTexture)localFile.downloadHandler).texture;

        if (texture != null)
        {
            try
            {

                var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                sprite.name = Game.AvatarImageName;
                BannerSprite = sprite;
            }
            catch (Exception e)
            {
                // A sprite error clears CrossUpdated, so the next visit reads the bundled list,
                // and then leaves for the main menu.
                PlayerPrefs.SetInt("CrossUpdated",0);
                Debug.LogException(new Exception("Error Loading Game Avatar - " + e.Message + " - Path = " + finalPath, e));
                LoadingScreen.LoadLevel("mainmenu");
            }
        }

        yield return new WaitForFixedUpdate();
        transform.DOScale(Vector3.one, 0.3f).SetDelay(Delay).SetEase(Ease.OutBack);
        Delay += 0.3f;

        // Only the first entry to get here while nothing is selected takes over the large banner.
        // OpenGameLink sets CurrentAvatar through ShowAvatarsBanner, which stops every later entry
        // here. By then this entry is in Avatars, because crosspromotion_games inserts it right
        // after Configure returns.
        if(crosspromotion_games.instance.CurrentAvatar != null) yield break;
        Debug.Log("Fade In Banner - " + Game.Name);
        OpenGameLink();
        crosspromotion_games.instance.Banner.sprite = BannerSprite;
        crosspromotion_games.instance.FadeInBanner();
    }

    /// <summary>
    /// Returns null when the file is missing; LoadImage resizes the 2x2 texture to the PNG's size.
    /// </summary>
    public Texture2D LoadPNG(string filePath)
    {
        if (!File.Exists(filePath)) return null;
        Debug.Log("Load PNG from Disk : " + filePath);
        var fileData = File.ReadAllBytes(filePath);
        var tex2D = new Texture2D(2, 2);
        tex2D.LoadImage(fileData);
        return tex2D;
    }

    public void OpenGameLink()
    {
        MasterAudio.PlaySound("sfx-click");
        // Avatars holds the entries in reverse creation order, so this index follows that list and
        // not the on-screen order.
        crosspromotion_games.instance.CurrentAvatarPos = crosspromotion_games.instance.Avatars.IndexOf(this);
        crosspromotion_games.instance.ShowAvatarsBanner();
    }
}
