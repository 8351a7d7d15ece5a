/*
 * Activates the object with a sprite and an "x"-prefixed count, then grows it from zero to full
 * scale over 0.5 s after the given delay, with an overshoot ease.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GoalCompleted : MonoBehaviour {
    public Image Image;
    public TextMeshProUGUI labelQtde;

    internal void Show(Sprite sprite, float delay, object qtde) {
        Image.sprite = sprite;
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        labelQtde.text = string.Format("x{0}", qtde);
        transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(delay);
    }
}
