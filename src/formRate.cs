/*
 * Rating prompt shown by RateControl; its buttons record the player's choice in RateControl and
 * close the dialog through Dialogs.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class formRate : MonoBehaviour
{
    public Button btRateNow;

    public TextMeshProUGUI labelRate;

    public void OnEnable()
    {
        labelRate.text = string.Format(LocalizationManager.GetTranslation("rategametext"),
            "<color=white>" + Application.productName + "</color>");
        // SetRelative makes the target 0.15 above the current scale, and the yoyo loops run while
        // the dialog stays open.
        btRateNow.transform.DOScale(Vector3.one * 0.15f, 1).SetRelative().SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.InOutSine);
    }

    public void OnDisable()
    {
        // Stops the endless pulse back at its starting scale; otherwise each showing would stack
        // another relative tween on top of the current scale.
        btRateNow.transform.DORewind();
        btRateNow.transform.DOKill(true);
    }

    public void RateNow()
    {
        MasterAudio.PlaySound("sfx-click");
        // Sets DontAsk and the rated version, saves, then opens the store; RateControl.RateNow
        // sets DontAsk and saves once more.
        RateControl.instance.DontAsk = true;
        RateControl.instance.LastVersionRated = MainBase.Version;
        RateControl.instance.Save();
        RateControl.RateNow();
        Close();
    }

    public void RemindLater()
    {
        // Leaves DontAsk false, so the counters can trigger the prompt again.
        MasterAudio.PlaySound("sfx-click");
        Close();
    }

    public void NoThanks()
    {
        MasterAudio.PlaySound("sfx-click");
        RateControl.instance.DontAsk = true;
        RateControl.instance.Save();
        Close();
    }

    public void Show()
    {
        // Places the dialog second from last among its siblings, so the last sibling is still
        // drawn above it.
        transform.SetSiblingIndex(transform.parent.childCount - 2);
        Dialogs.ShowDialog(gameObject);
    }

    private void Close()
    {
        Dialogs.CloseDialog(gameObject);
    }
}
