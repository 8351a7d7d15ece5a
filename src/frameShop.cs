/*
 * Aquarium shop dialog. Opening it resets the panels to the first tab, tabs switch content through
 * ShowTab, ShowInfo swaps the tab strip and background for an item detail panel, CloseInfo
 * reverses that, and Buy purchases the matching aquarium item. Tutorial arrows on AquariumUI are
 * driven by markers in the player's AquariumDialogs list. Each arrow shows only between a marker
 * pair such as "dialog4" and "dialog5", and some arrows record their own marker so they appear
 * only once.
 */
using DG.Tweening;
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class frameShop : MonoBehaviour {
    public CanvasGroup BackGround;
    public CanvasGroup Info;
    public RectTransform rtTabs;

    [Header("Fish Info")]
    public Button btBuy;
    public Image ItemImage;
    public TextMeshProUGUI labelTitle;
    public TextMeshProUGUI labelDescription;
    public TextMeshProUGUI labelBonus;
    public TextMeshProUGUI labelPrice;
    public CanvasGroup NotEnoughCoins;

    [Header("Runtime")]
    public frameShopTab ActiveTab;



    public List<frameShopTab> Tabs = new List<frameShopTab>();
    public List<StoreItemCard> StoreItemCards = new List<StoreItemCard>();

    public StoreItem ActiveStoreItem;

    void OnEnable() {
        AquariumUI.instance.ArrowHelp.Hide();

        Info.gameObject.SetActive(false);
        BackGround.alpha = 1;

        rtTabs.GetComponent<CanvasGroup>().alpha = 1;

        // ShowTab sets ActiveTab, which Left, Right and CloseInfo rely on.
        ShowTab(Tabs[0]);

        // The decoration-tab arrow needs dialog6 without dialog7 and an unbought first decoration,
        // and the marker added below stops it from repeating.
        if (Main.main.Player.SaveData.AquariumDialogs.Contains("dialog6") &&
            !Main.main.Player.SaveData.AquariumDialogs.Contains("dialog7") &&
            !AquariumUI.instance.btFirstDecoration.Bought &&
            !Main.main.Player.SaveData.AquariumDialogs.Contains("arrowfirstdecorationcategory")) {
            Main.main.Player.SaveData.AquariumDialogs.Add("arrowfirstdecorationcategory");
            AquariumUI.instance.ArrowHelp.Show(AquariumUI.instance.TabDecoration.transform.position.Translate(0, 125, 0), ArrowDirection.Down);
        }
    }
    void OnDisable() {
        AquariumUI.instance.ArrowHelp.Hide();
    }

    /// <summary>
    /// Every other tab is unselected before the given one is selected. The first-fish arrow records
    /// no marker, so it reappears on each visit to the first tab.
    /// </summary>
    internal void ShowTab(frameShopTab frameShopTab) {
        foreach (var item in Tabs) {
            if (item != frameShopTab) {
                item.UnSelect();
            } else {
                ActiveTab = item;
                item.Content.gameObject.SetActive(true);
                item.Animator.SetBool("Selected", true);
            }
        }
        if (frameShopTab == Tabs[0] &&
            Main.main.Player.SaveData.AquariumDialogs.Contains("dialog4") &&
            !Main.main.Player.SaveData.AquariumDialogs.Contains("dialog5") &&
            !AquariumUI.instance.btFirstFish.Bought
            ) {

            AquariumUI.instance.ArrowHelp.Hide();
            AquariumUI.instance.ArrowFirstFish.Show(AquariumUI.instance.btFirstFish.transform.position.Translate(100, 0, 0), ArrowDirection.Left);
        }
        if (frameShopTab == Tabs[1] &&
            Main.main.Player.SaveData.AquariumDialogs.Contains("dialog6") &&
            !Main.main.Player.SaveData.AquariumDialogs.Contains("dialog7") &&
            !AquariumUI.instance.btFirstDecoration.Bought &&
            !Main.main.Player.SaveData.AquariumDialogs.Contains("arrowfirstdecoration")
            ) {
            Main.main.Player.SaveData.AquariumDialogs.Add("arrowfirstdecoration");
            AquariumUI.instance.ArrowHelp.Hide();
            AquariumUI.instance.ArrowFirstDecoration.Show(AquariumUI.instance.btFirstDecoration.transform.position.Translate(100, 0, 0), ArrowDirection.Left);
        }
    }

    /// <summary>
    /// SetRelative makes ±570 an offset, so each Left press moves the content x by +570 (0 to 570
    /// to 1140) and each Right press moves it by -570.
    /// </summary>
    public void Left() {
        ActiveTab.ContentToScroll.transform.DOLocalMoveX(570, 0.1f).SetRelative();
    }

    public void Right() {
        ActiveTab.ContentToScroll.transform.DOLocalMoveX(-570, 0.1f).SetRelative();
    }

    public void CloseInfo() {
        AquariumUI.instance.ArrowHelp.Hide();

        rtTabs.gameObject.SetActive(true);
        rtTabs.GetComponent<CanvasGroup>().DOFade(1, 0.45f);

        // The panel is deactivated and the tab re-shown only after the fade, which also re-runs
        // that tab's arrows.
        Info.DOFade(0, 0.45f).OnComplete(() => { Info.gameObject.SetActive(false); ShowTab(ActiveTab); });
        BackGround.DOFade(1, 0.5f);
    }

    public void ShowInfo(StoreItem StoreItem, StoreItemCard button) {
        AquariumUI.instance.ArrowFirstDecoration.Hide();
        AquariumUI.instance.ArrowFirstFish.Hide();

        MasterAudio.PlaySound("sfx_click");

        rtTabs.GetComponent<CanvasGroup>().DOFade(0, 0.25f);
        // Buy is disabled for an owned item, and this lookup needs a card for the item in
        // StoreItemCards.
        btBuy.interactable = !StoreItemCards.Find(ai => ai.StoreItem == StoreItem).Bought;

        Info.gameObject.SetActive(true);

        Info.alpha = 0;

        Info.DOFade(1, 0.25f);
        BackGround.DOFade(0, 0.25f);

        ActiveStoreItem = StoreItem;

        ItemImage.sprite = StoreItem.ItemSpriteStore ? StoreItem.ItemSpriteStore : StoreItem.ItemSprite;
        // The image starts at the card's size and switches to the sprite's native size only when
        // the sprite is smaller on both axes. For example, an 80×60 sprite in a 100×100 box goes
        // native, while a 120×60 sprite keeps the card size.
        ItemImage.GetComponent<RectTransform>().sizeDelta = button.Image.GetComponent<RectTransform>().sizeDelta;
        if (ItemImage.sprite.rect.height < ItemImage.GetComponent<RectTransform>().sizeDelta.y) {
            if (ItemImage.sprite.rect.width < ItemImage.GetComponent<RectTransform>().sizeDelta.x) {
                ItemImage.SetNativeSize();
            }
        }
        labelTitle.text = LocalizationManager.GetTermTranslation(StoreItem.name);
        labelDescription.text = LocalizationManager.GetTermTranslation(StoreItem.name + "_desc");

        // The translated "storebonus" term supplies the format that DiamondBonus is inserted into.
        labelBonus.SetText(LocalizationManager.GetTermTranslation("storebonus"), StoreItem.DiamondBonus);
        labelPrice.SetText(string.Format("<sprite name=coins> {0}", StoreItem.Price), StoreItem.DiamondBonus);

        // For the first-fish card between dialog4 and dialog5, or the first-decoration card
        // between dialog6 and dialog7, the arrow points down at the buy button.
        if (Main.main.Player.SaveData.AquariumDialogs.Contains("dialog4") &&
            !Main.main.Player.SaveData.AquariumDialogs.Contains("dialog5") &&
            button == AquariumUI.instance.btFirstFish) {

            AquariumUI.instance.ArrowHelp.Show(AquariumUI.instance.btBuy.transform.position.Translate(0, 110, 0), ArrowDirection.Down);
        }
        if (Main.main.Player.SaveData.AquariumDialogs.Contains("dialog6") &&
            !Main.main.Player.SaveData.AquariumDialogs.Contains("dialog7") &&
            button == AquariumUI.instance.btFirstDecoration) {

            AquariumUI.instance.ArrowHelp.Show(AquariumUI.instance.btBuy.transform.position.Translate(0, 110, 0), ArrowDirection.Down);
        }
    }
    public void Buy() {
        AquariumUI.instance.ArrowHelp.Hide();

        // The price is checked here; item.Buy() performs the purchase on the matching aquarium
        // item.
        if (Main.main.Player.SaveData.Coins >= ActiveStoreItem.Price) {
            MasterAudio.PlaySound("cash-register");
            // Find needs an aquarium item holding this StoreItem.
            var item = AquariumUI.instance.AquariumItems.Find(ai => ai.StoreItem == ActiveStoreItem);
            item.Buy();
            Dialogs.CloseDialog(gameObject);
        } else {
            // The warning fades in over 0.2 s, then after a 3 s delay fades out and is
            // deactivated.
            NotEnoughCoins.gameObject.SetActive(true);

            NotEnoughCoins.alpha = 0;

            NotEnoughCoins.DOFade(1, 0.2f);
            NotEnoughCoins.DOFade(0, 0.2f).SetDelay(3).OnComplete(() => { NotEnoughCoins.gameObject.SetActive(false); }); ;
        }
    }
}
