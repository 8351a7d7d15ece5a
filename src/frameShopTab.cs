/*
 * A shop tab. A press plays a click and asks its frameShop to select it, hover is tracked through
 * the "MouseOver" bool, and UnSelect hides its content and clears "Selected" when frameShop picks
 * another tab.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.EventSystems;

public class frameShopTab : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler {
    public frameShop frameShop;
    public Animator Animator;
    public RectTransform Content;
    public RectTransform ContentToScroll;

    public void OnPointerDown(PointerEventData eventData) {
        MasterAudio.PlaySound("sfx_click");
        frameShop.ShowTab(this);
    }

    public void OnPointerExit(PointerEventData eventData) {
        Animator.SetBool("MouseOver", false);
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) {
        Animator.SetBool("MouseOver", true);
    }

    public void UnSelect() {
        Content.gameObject.SetActive(false);
        Animator.SetBool("Selected", false);
    }
}
