using DG.Tweening;
using TMPro;
using UnityEngine;

public class Credits : MonoBehaviour {


    [Header("Editor")]
    public int CreditsTime;
    public RectTransform Scroll;
    public TextMeshPro LabelVersion;
    public SpriteRenderer LogoGroup;
    public SpriteRenderer LogoFrame;
    public int MaxY;



    void Start() {
        LabelVersion.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("version"), MainBase.Version);


        // The scroll starts after 0.5 s, so the completion call waits CreditsTime plus that delay.
        // It is linked to this object, so a click that skips the credits also cancels it.
        Scroll.DOAnchorPos(new Vector2(0, MaxY), CreditsTime).SetDelay(0.5f).SetEase(Ease.Linear);
        DOVirtual.DelayedCall(CreditsTime + 0.5f, Completed).SetLink(gameObject);
        Main.main.FadeOutBlack();
    }

    void Update() {
        // Clicking skips the credits, but not while a load is running, to avoid starting a second
        // load.
        if (Input.GetMouseButtonUp(0) && !LoadingScreen.LoadingNow) {
            Completed();
        }
    }

    private static void Completed() {
        // A pending return scene takes priority, and it is cleared once used.
        if (LoadingScreen.NeedBackTo != "") {
            LoadingScreen.LoadLevel(LoadingScreen.NeedBackTo);
            LoadingScreen.NeedBackTo = "";
        } else {
            LoadingScreen.LoadLevel("mainmenu");
        }
    }
}
