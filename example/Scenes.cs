// The host's part: the scenes the game loads by name, each building only the objects and serialized
// fields that its scripts read, with blank placeholder art (engine scenes are not written).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The default for the cross-promotion scene's UpdateUrl; Host.Main replaces it when given
    /// --cross.
    /// </summary>
    public static string CrossUrl = "http://127.0.0.1:8765/crosspromotion/";

    /// <summary>The aquarium's store items: asset name, price, diamond bonus, level that unlocks it, fish or decoration.</summary>
    static readonly (string name, int price, int bonus, int unlock, bool fish)[] Items =
    {
        ("goldfish", 50, 0, 2, true), ("clownfish", 150, 5, 4, true), ("seahorse", 250, 5, 5, true), ("pufferfish", 400, 10, 6, true),
        ("redhind", 600, 10, 8, true), ("octopus", 900, 20, 12, true), ("seaweed", 80, 0, 3, false), ("creepyhand", 300, 5, 5, false),
        ("blackcat", 500, 10, 7, false), ("cauldron", 700, 15, 10, false), ("witchstatue", 1000, 25, 15, false)
    };

    /// <summary>
    /// Maps each scene name to the method that builds its objects. The editor scene holds only an
    /// empty LevelEditor object.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("boot", Boot);
        SceneManager.Register("mainmenu", MainMenuScene);
        SceneManager.Register("aquarium", Aquarium);
        SceneManager.Register("crosspromotion", CrossPromotion);
        SceneManager.Register("credits", CreditsScene);
        SceneManager.Register("editor", () => Go("LevelEditor"));
        // The Avatar template is registered as a resource named Avatar and filled with its icon,
        // title, New marker and discount label.
        var avatar = new GameObject("Avatar");
        Resources.Register("Avatar", avatar);
        var a = avatar.AddComponent<crosspromotion_avatar>();
        a.GameImage = Add<Image>("Icon", avatar);
        a.LabelTitle = Add<TextMeshProUGUI>("Title", avatar);
        a.NewGame = Go("New", avatar).transform as RectTransform;
        a.OffPorcentage = Add<TextMeshProUGUI>("Off", Go("Discount", avatar));
    }

    /// <summary>
    /// The object is parented first and then activated or deactivated, so callers can create hidden
    /// dialogs and frames.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() { return Go(name, parent, active).AddComponent<T>(); }
    /// <summary>
    /// Casts the new transform to RectTransform and places it at local (x, y), with z at 0.
    /// </summary>
    static RectTransform Rect(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        var t = (RectTransform)Go(name, parent, active).transform;
        t.localPosition = new Vector3(x, y);
        return t;
    }
    /// <summary>
    /// Creates a placeholder sprite under the given name; Board and the store look sprites up by
    /// that name.
    /// </summary>
    static Sprite Blank(string name, int w = 100, int h = 100) { return new Sprite(name, w, h); }
    /// <summary>
    /// The object starts inactive and carries a Dialog beside T, so Dialogs can show it. Callers
    /// that need the Dialog use GetComponent.
    /// </summary>
    static T Dialog<T>(string name, GameObject parent) where T : Component, new() { var go = Go(name, parent, false); go.AddComponent<Dialog>(); return go.AddComponent<T>(); }

    static void Boot()
    {
        var go = Go("Main");
        var main = go.AddComponent<Main>();
        main.Config.GameVersion = new GameVersion { Major = 1, Minor = 2 };
        main.Config.iOSAppIDFree = "100000001";
        main.Config.iOSAppIDFull = "100000002";
        main.UnityAdsHelper = go.AddComponent<UnityAdsHelper>();
        // The atlas holds the two book sprites and a flag_ sprite for every language after the
        // first in ListLanguages.
        main.GameSpriteAtlas = new SpriteAtlas(new[] { "book_level", "book_level.selected" }
            .Concat(PublisherAndLanguageExternsions.ListLanguages.Skip(1).Select(l => "flag_" + l)).Select(n => Blank(n)).ToArray());
        // An opaque black sprite; Main.FadeOutBlack fades it through SpriteFadeInOut.
        var black = Add<SpriteRenderer>("Black", go);
        black.color = new Color(0, 0, 0, 1);
        main.Black = black.gameObject.AddComponent<SpriteFadeInOut>();

        var dialogs = Go("Dialogs", go);
        // Main.Start shows this dialog until the terms acceptance is stored in PlayerPrefs.
        main.formTermsPrivacy = Dialog<formTermsPrivacy>("formTermsPrivacy", dialogs).GetComponent<Dialog>();
        var options = Dialog<formOptions>("formOptions", dialogs);
        main.formOptions = options.GetComponent<Dialog>();
        options.Flag = Add<Image>("Flag", options.gameObject);
        // One LanguageButton per language, named "Language" plus the language, each with its own
        // Toggle.
        foreach (var language in PublisherAndLanguageExternsions.ListLanguages)
        {
            var button = Add<LanguageButton>("Language" + language, options.gameObject);
            button.GameLanguage = language;
            button.Toggle = button.gameObject.AddComponent<Toggle>();
        }
        main.formQuitGame = Dialog<Dialog>("formQuitGame", dialogs);
        main.formUnlockGame = Dialog<Dialog>("formUnlockGame", dialogs);
        main.formDemoEnded = Dialog<Dialog>("formDemoEnded", dialogs);
        main.frameBook = Add<frameBook>("frameBook", dialogs, false);
        // The book gets buttons Level1 to Level100, each with an Image, an Animator and a label
        // child.
        for (var level = 1; level <= 100; level++)
        {
            var button = Add<LevelButton>("Level" + level, main.frameBook.gameObject);
            button.Level = level;
            button.Image = button.gameObject.AddComponent<Image>();
            button.Animator = button.gameObject.AddComponent<Animator>();
            button.label = Add<TextMeshProUGUI>("label", button.gameObject);
        }
        var rate = Add<formRate>("formRate", dialogs, false);
        rate.btRateNow = Add<Button>("btRateNow", rate.gameObject);
        rate.labelRate = Add<TextMeshProUGUI>("labelRate", rate.gameObject);
        Go("Top", dialogs);
        var control = Add<RateControl>("RateControl", go);
        control.formRate = rate;
        // RateControl receives the names of the credits and cross-promotion scenes in
        // LevelsToIgnore.
        control.LevelsToIgnore = new List<string> { "credits", "crosspromotion" };
    }

    static void MainMenuScene()
    {
        // The main menu root holds its labels and buttons, plus three dialogs that start hidden.
        var menu = Add<MainMenu>("MainMenu", null);
        var go = menu.gameObject;
        menu.labelPlayer = Add<TextMeshProUGUI>("labelPlayer", go);
        menu.labelVersion = Add<TextMeshProUGUI>("labelVersion", go);
        menu.btLevelEditor = Add<Button>("btLevelEditor", go);
        menu.btRemoveAds = Add<Button>("btRemoveAds", go);
        menu.btQuitGame = Add<Button>("btQuitGame", go);
        menu.btMoreGames = Add<Button>("btMoreGames", go);
        menu.formPlayers = Dialog<Dialog>("formPlayers", go);
        var create = Dialog<formCreatePlayer>("formCreatePlayer", go);
        menu.formCreatePlayer = create.GetComponent<Dialog>();
        create.inputName = Add<TMP_InputField>("inputName", create.gameObject);
        menu.formExtras = Dialog<Dialog>("formExtras", go);
    }

    static void Aquarium()
    {
        // Board and BoardSaveLoad share one object. Background stays inactive until
        // Board.LoadBackground turns it on.
        var board = Add<Board>("Board", null);
        board.gameObject.AddComponent<BoardSaveLoad>();
        board.Background = Add<SpriteRenderer>("Background", board.gameObject, false);
        // Builds background_1 to background_3 at 1024 by 768; LoadBackground matches "background_"
        // plus BoardInfo.Background.
        board.Backgrounds = Enumerable.Range(1, 3).Select(i => Blank("background_" + i, 1024, 768)).ToList();

        var ui = Add<AquariumUI>("Aquarium", null);
        var hub = ui.gameObject;
        var background = Add<CanvasGroup>("CanvasBackground", null);
        // The background canvas gets its own camera at depth -2.
        background.gameObject.AddComponent<Camera>().depth = -2;
        ui.CanvasGroupBackground = background;
        ui.CameraAquarium = Add<Camera>("CameraAquarium", hub);
        ui.WaterBubbles = Add<ParticleSystem>("WaterBubbles", hub);
        var ifc = Go("Interface", hub);
        ui.InterfaceAnimator = ifc.AddComponent<Animator>();
        ui.btPlay = Rect("btPlay", ifc, 0, -300);
        ui.btShop = Rect("btShop", ifc, 300, -300);
        ui.btBook = Rect("btBook", ifc, -300, -300);
        ui.btRemmoveAds = Rect("btRemoveAds", ifc, 400, 300);
        ui.DiamondBar = Rect("DiamondBar", ifc, -400, 300);
        ui.formMemu = Dialog<Dialog>("formMenu", hub);

        var dialog = Add<AquariumDialog>("AquariumDialog", hub, false);
        dialog.labelDialogText = Add<TextMeshProUGUI>("labelDialogText", dialog.gameObject);
        dialog.labelClickToContinue = Add<TextMeshProUGUI>("labelClickToContinue", dialog.gameObject);
        dialog.labelClickToContinue.text = "...";
        dialog.HelpMask = Rect("HelpMask", dialog.gameObject);
        ui.AquariumDialog = dialog;
        ui.ArrowHelp = Arrow("ArrowHelp", hub);
        ui.ArrowFirstFish = Arrow("ArrowFirstFish", hub);
        ui.ArrowFirstDecoration = Arrow("ArrowFirstDecoration", hub);

        // The shop starts hidden. Its buy button is shared with AquariumUI.btBuy below.
        var shop = ui.frameShop = Add<frameShop>("frameShop", hub, false);
        var s = shop.gameObject;
        shop.BackGround = Add<CanvasGroup>("BackGround", s);
        shop.rtTabs = Rect("Tabs", s);
        shop.rtTabs.gameObject.AddComponent<CanvasGroup>();
        shop.Info = Add<CanvasGroup>("Info", s, false);
        shop.btBuy = Add<Button>("btBuy", shop.Info.gameObject);
        ui.btBuy = (RectTransform)shop.btBuy.transform;
        shop.ItemImage = Add<Image>("ItemImage", shop.Info.gameObject);
        shop.labelTitle = Add<TextMeshProUGUI>("labelTitle", shop.Info.gameObject);
        shop.labelDescription = Add<TextMeshProUGUI>("labelDescription", shop.Info.gameObject);
        shop.labelBonus = Add<TextMeshProUGUI>("labelBonus", shop.Info.gameObject);
        shop.labelPrice = Add<TextMeshProUGUI>("labelPrice", shop.Info.gameObject);
        shop.NotEnoughCoins = Add<CanvasGroup>("NotEnoughCoins", s, false);
        var items = Go("Items", hub);
        // Two passes, fish first and then decorations. Each pass builds one tab with its own
        // Content and Scroll, plus the cards for its items.
        foreach (var fish in new[] { true, false })
        {
            var tab = Add<frameShopTab>(fish ? "TabFish" : "TabDecoration", shop.rtTabs.gameObject);
            tab.frameShop = shop;
            tab.Animator = tab.gameObject.AddComponent<Animator>();
            tab.Content = Rect("Content", tab.gameObject);
            tab.ContentToScroll = Rect("Scroll", tab.Content.gameObject);
            shop.Tabs.Add(tab);
            // TabDecoration is set only on the decoration pass.
            if (!fish) ui.TabDecoration = (RectTransform)tab.transform;
            // x restarts for each tab and is raised before use, so cards sit at 190, 380, 570 and
            // so on.
            var x = 0;
            foreach (var i in Items.Where(i => i.fish == fish))
            {
                var item = ScriptableObject.CreateInstance<StoreItem>();
                item.name = i.name;
                item.Price = i.price;
                item.DiamondBonus = i.bonus;
                item.UnlockOnLevel = i.unlock;
                item.ItemSprite = Blank(i.name, 160, 120);
                var card = Add<StoreItemCard>("card " + i.name, tab.ContentToScroll.gameObject);
                card.transform.localPosition = new Vector3(x += 190, 0);
                card.StoreItem = item;
                card.Animator = card.gameObject.AddComponent<Animator>();
                card.Image = Add<Image>("Image", card.gameObject);
                ((RectTransform)card.Image.transform).sizeDelta = new Vector2(150, 150);
                card.labelPrice = Add<TextMeshProUGUI>("labelPrice", card.gameObject);
                card.labelUnlockOn = Add<TextMeshProUGUI>("labelUnlockOn", card.gameObject);
                shop.StoreItemCards.Add(card);
                // When AquariumUI has a public instance field named like the item, ignoring case,
                // the card is stored there; otherwise nothing is set.
                typeof(AquariumUI).GetField(i.name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)?.SetValue(ui, card);

                var aquariumItem = Add<AquariumItem>(i.name, items);
                aquariumItem.StoreItem = item;
                // Positions come from the count before this item is added and keep counting across
                // both tabs. Goldfish sits at (-500, 0); seaweed, seventh overall, at (100, -210).
                aquariumItem.transform.localPosition = new Vector3(ui.AquariumItems.Count * 100 - 500, ui.AquariumItems.Count * -35);
                // The aquarium object shows the same placeholder sprite as its store card.
                aquariumItem.gameObject.AddComponent<SpriteRenderer>().sprite = item.ItemSprite;
                aquariumItem.gameObject.AddComponent<Animator>();
                aquariumItem.gameObject.AddComponent<SizeOverY>();
                aquariumItem.gameObject.AddComponent<SortingOrderOverY>();
                Add<ParticleSystem>("Splash", aquariumItem.gameObject);
                ui.AquariumItems.Add(aquariumItem);
            }
        }
        // The fish pass runs first, so card 0 is goldfish. First throws if no seaweed card exists.
        ui.btFirstFish = shop.StoreItemCards[0];
        ui.btFirstDecoration = shop.StoreItemCards.First(c => c.StoreItem.name == "seaweed");

        // The level view and its GoalCompleted panel start inactive.
        var level = Add<LevelUI>("Level", null, false);
        ui.Level = level.gameObject;
        var goal = Add<GoalCompleted>("GoalCompleted", level.gameObject, false);
        goal.Image = goal.gameObject.AddComponent<Image>();
        goal.labelQtde = Add<TextMeshProUGUI>("labelQtde", goal.gameObject);
        var token = Add<Token>("Token", level.gameObject);
        token.TokenType = "gold";
        // The selection effect scales the token's sprite child, not the token itself.
        token.gameObject.AddComponent<TokenSelecionadoEffect>().ObjectToScale = Add<SpriteRenderer>("TokenSprite", token.gameObject).gameObject;
        // The level camera starts inactive, at z -10 with orthographic size 1.5, and its
        // BoardCamera points back at itself.
        var camera = Add<Camera>("CameraLevel", null, false);
        camera.orthographicSize = 1.5f;
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<BoardCamera>().selectedCamera = camera;
        ui.CameraLevel = camera.gameObject;
    }

    static ArrowHelp Arrow(string name, GameObject parent)
    {
        // Help arrows start hidden, each with an Animator.
        var arrow = Add<ArrowHelp>(name, parent, false);
        arrow.Animator = arrow.gameObject.AddComponent<Animator>();
        return arrow;
    }

    static void CrossPromotion()
    {
        var cross = Add<crosspromotion>("CrossPromotion", null);
        // Copied from CrossUrl each time the scene is built, so a --cross value given at startup
        // applies.
        cross.UpdateUrl = CrossUrl;
        cross.Email = "contact@samplestudio.example";
        cross.FacebookURL = "https://facebook.example/samplestudio";
        cross.TwitterURL = "https://twitter.example/samplestudio";
        cross.CrossGroup = Add<CanvasGroup>("CrossGroup", cross.gameObject);
        // Games sits inside CrossGroup, with its banner and its buttons and area as
        // RectTransforms.
        var games = Add<crosspromotion_games>("Games", cross.CrossGroup.gameObject);
        games.Banner = Add<Image>("Banner", games.gameObject);
        games.btMoreInfo = Rect("btMoreInfo", games.gameObject);
        games.btPlayFree = Rect("btPlayFree", games.gameObject);
        games.btPlayNow = Rect("btPlayNow", games.gameObject);
        games.GamesArea = Rect("GamesArea", games.gameObject);
    }

    static void CreditsScene()
    {
        var credits = Add<Credits>("Credits", null);
        credits.CreditsTime = 20;
        credits.MaxY = 1600;
        // The version label and both logo renderers are children of Scroll, so they move with it.
        credits.Scroll = Rect("Scroll", credits.gameObject);
        credits.LabelVersion = Add<TextMeshPro>("LabelVersion", credits.Scroll.gameObject);
        credits.LogoGroup = Add<SpriteRenderer>("LogoGroup", credits.Scroll.gameObject);
        credits.LogoFrame = Add<SpriteRenderer>("LogoFrame", credits.Scroll.gameObject);
    }
}
