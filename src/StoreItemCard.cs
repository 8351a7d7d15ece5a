/*
 * A shop slot bound to one StoreItem. Awake finds the parent frameShop and fills in the name,
 * sprite, price and unlock label. OnEnable pushes the bought and locked state to the animator. A
 * press on an unlocked card asks frameShop to open its info panel, while a locked card only plays
 * a trigger.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class StoreItemCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler {

    public frameShop frameShop;
    public Image Image;
    public TextMeshProUGUI labelPrice;
    public TextMeshProUGUI labelUnlockOn;

    public Animator Animator;

    [Header("Config")]
    public StoreItem StoreItem;

    /// <summary>
    /// The NaughtyAttributes button lets this same refresh run from the inspector.
    /// </summary>
    [Button("Update")]
    void UpdateItem() {
        name = string.Format("slot_{0} {1}", StoreItem.name, StoreItem.UnlockOnLevel);
        Image.sprite = StoreItem.ItemSpriteStore ? StoreItem.ItemSpriteStore : StoreItem.ItemSprite;
        labelPrice.text = string.Format("<sprite name=coins>{0}", StoreItem.Price);
        // The label shows one less than UnlockOnLevel, so a value of 5 displays 4.
        labelUnlockOn.SetText(LocalizationManager.GetTermTranslation("unlockonlevel"), StoreItem.UnlockOnLevel - 1);
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (StoreItem.Locked) {
            Animator.SetTrigger("LockedClick");
            return;
        }
        frameShop.ShowInfo(StoreItem, this);
    }


    void Awake() {
        frameShop = gameObject.GetComponentInParent<frameShop>();
        UpdateItem();
    }

    private void OnEnable() {
        Animator.SetBool("Bought", Bought);
        Animator.SetBool("Locked", Locked);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        Animator.SetBool("MouseIsOver", true);
    }

    public void OnPointerExit(PointerEventData eventData) {
        Animator.SetBool("MouseIsOver", false);
    }

    /// <summary>
    /// Sources are refreshed before the check, and only the first source, Sources[0], is searched
    /// and extended.
    /// </summary>
    public void CheckLocalization(string term) {
        LocalizationManager.UpdateSources();
        var ld = LocalizationManager.Sources[0];
        if (!ld.ContainsTerm(term)) {
            ld.AddTerm(term, eTermType.Text);
        }
    }


    public bool Bought {
        get {
            return Main.main.Player.SaveData.BoughtAquariumItems.Contains(StoreItem.name);
        }
    }

    public bool Locked {
        get {
            return StoreItem.Locked;
        }
    }
}
