/*
 * Tests the aquarium hub end to end through the Game host, which runs scripted commands and
 * reports what is shown. Each test builds a save text with Game.Player and enters the hub through
 * Enter. It then issues calls, waits, clicks, keys and taps on named objects. Finally it checks
 * shown objects, UI fields, Game.Save and the saved file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AquariumTests
{
    /// <summary>
    /// Seen lists the first five story dialog tags as already viewed; the theory below shows that a
    /// player at level 4 with these seen is still due dialog8.
    /// </summary>
    const string Seen = "'dialog1','dialog4','dialog5','dialog6','dialog7'";

    /// <summary>
    /// Starts the game from the given save text, presses Play on the main menu, then lets 0.1
    /// seconds of game time pass. AquariumUI.instance is read only after that wait, so each call
    /// returns the hub built for this save.
    /// </summary>
    static AquariumUI Enter(string save)
    {
        Game.Start(save);
        Game.Do("call MainMenu.Play", "wait 0.1");
        return AquariumUI.instance;
    }

    /// <summary>
    /// Each tap calls AquariumDialog.ShowNext and then waits 0.1 seconds, so the count is the
    /// number of ShowNext calls; for example, Tap(6) makes six calls over 0.6 seconds.
    /// </summary>
    static void Tap(int times) { for (var i = 0; i < times; i++) Game.Do("call AquariumDialog.ShowNext", "wait 0.1"); }

    [Fact]
    public void HubShowsBoughtItemsAndTheDueDialogThenItsArrow()
    {
        var ui = Enter(Game.Player(1, bought: "'seaweed'"));
        Assert.True(Game.Shown("seaweed"));
        Assert.False(Game.Shown("goldfish"));
        Assert.Equal("dialog1", ui.AquariumDialog.Tag);
        Assert.True(Game.Shown("AquariumDialog"));
        // Six taps close dialog1 here. The help arrow then sits 150 units above the play button
        // and is turned -90 degrees about z.
        Tap(6);
        Assert.False(Game.Shown("AquariumDialog"));
        Assert.True(Game.Shown("ArrowHelp"));
        Assert.Equal(ui.btPlay.position + new Vector3(0, 150, 0), ui.ArrowHelp.transform.position);
        Assert.Equal(new Vector3(0, 0, -90), ui.ArrowHelp.transform.localEulerAngles);
    }

    /// <summary>
    /// Each row pairs a level, the bought items and the seen dialogs with the tag that is due.
    /// Level 2 with goldfish bought and dialog1 and dialog4 seen expects dialog5. Level 3 with
    /// nothing bought and dialog5 also seen expects dialog6. Level 11 expects dialog19, and level
    /// 41 expects dialog18.
    /// </summary>
    [Theory]
    [InlineData(2, "'goldfish'", "'dialog1','dialog4'", "dialog5")]
    [InlineData(3, "", "'dialog1','dialog4','dialog5'", "dialog6")]
    [InlineData(4, "'clownfish'", Seen, "dialog8")]
    [InlineData(11, "", Seen, "dialog19")]
    [InlineData(41, "", Seen, "dialog18")]
    public void DialogDueForProgressAndPurchases(int level, string bought, string seen, string tag)
    {
        Assert.Equal(tag, Enter(Game.Player(level, bought: bought, dialogs: seen)).AquariumDialog.Tag);
    }

    [Fact]
    public void EverythingBoughtEndsTheStoryAndPast100TheBookHintShowsOnce()
    {
        var all = string.Join(",", new[] { "goldfish", "clownfish", "seahorse", "pufferfish", "redhind", "octopus", "seaweed", "creepyhand", "blackcat", "cauldron", "witchstatue" }.Select(n => "'" + n + "'"));
        var seen = Seen + ",'dialog8','dialog9','dialog10','dialog11','dialog12','dialog13','dialog14','dialog15','dialog16'";
        // The save flag is added by text replacement in front of the "Coins" key. If the save text
        // had no such key, the flag would not be added.
        var save = Game.Player(101, bought: all, dialogs: seen).Replace("\"Coins\"", "\"NeedShowEnd\":true,\"Coins\"");
        var ui = Enter(save);
        Assert.Equal("game_end1", ui.AquariumDialog.Tag);
        // Four taps run from game_end1 to help_freeplay. By then the end flag is cleared, the
        // current level is back to 1, and the arrow is turned -270 degrees.
        Tap(4);
        Assert.Equal("help_freeplay", ui.AquariumDialog.Tag);
        Assert.False(Game.Save.NeedShowEnd);
        Assert.Equal(1, Game.Save.CurrentLevel);
        Assert.Equal(new Vector3(0, 0, -270), ui.ArrowHelp.transform.localEulerAngles);
    }

    [Fact]
    public void PlayLoadsTheLevelAndHidesTheHubAfterTheFadeAndBackReverses()
    {
        var ui = Enter(Game.Player(57, dialogs: Seen));
        // Play loads level 57 at once while the hub is still shown. The hub is hidden only after
        // the 0.5-second wait below.
        Game.Do("call AquariumUI.Play");
        Assert.Equal(57, Board.board.BoardInfo.Level);
        Assert.Equal("background_3", Board.board.Background.sprite.name);
        Assert.True(Game.Shown("Level") && Game.Shown("Aquarium") && Board.board.enabled);
        Game.Do("wait 0.5");
        Assert.False(Game.Shown("Aquarium"));
        Assert.True(Game.Shown("CameraLevel"));
        Assert.Equal(-2, ui.CanvasGroupBackground.GetComponent<Camera>().depth);

        // Going back needs the same 0.5-second wait. After it the level camera and background are
        // gone, and the board is cleared and disabled.
        Game.Do("call AquariumUI.BackToAquarium", "wait 0.5");
        Assert.True(Game.Shown("Aquarium"));
        Assert.False(Game.Shown("CameraLevel") || Game.Shown("Background"));
        Assert.Null(Board.board.BoardInfo);
        Assert.False(Board.board.enabled);
    }

    [Fact]
    public void DemoRefusesLevelsAbove50()
    {
        Enter(Game.Player(51, dialogs: Seen));
        Game.Do("set Main.Config.Demo true", "call AquariumUI.Play");
        Assert.True(Game.Shown("formDemoEnded"));
        Assert.False(Game.Shown("Level"));
    }

    [Fact]
    public void SanctuaryViewHidesInterfaceUntilClickAndCheatUnlocks100()
    {
        var ui = Enter(Game.Player(2, dialogs: "'dialog1','dialog4'"));
        Game.Do("call AquariumUI.Menu", "call AquariumUI.ViewSanctuarium");
        Assert.False(Game.Shown("formMenu"));
        Assert.True(ui.HideInterface && ui.InterfaceAnimator.parameters.ContainsKey("Hide"));
        Game.Do("click");
        Assert.False(ui.HideInterface);
        Assert.True(ui.InterfaceAnimator.parameters.ContainsKey("Show"));

        Game.Do("key U");
        Assert.Equal(2, Game.Save.UnlockedLevel);
        Game.Do("set Main.isCheatEnabled true", "key U");
        Assert.Equal(100, Game.Save.UnlockedLevel);
    }

    [Fact]
    public void StoryDialogRevealsTranslatedLinesWithVoiceAndSavesTheTag()
    {
        var ui = Enter(Game.Player(1));
        var label = ui.AquariumDialog.labelDialogText;
        Assert.Equal("Hello, Ann! This old aquarium has been empty for years.", label.text);
        Assert.Equal(0, label.maxVisibleCharacters);
        // The voice line for dialog1 is not played in the first 0.4 seconds, but it is played by
        // 0.6 seconds.
        Assert.DoesNotContain("play gamedialog", Game.Do("wait 0.4"));
        Assert.Contains("[Audio] play gamedialog/dialog1", Game.Do("wait 0.2"));
        Game.Do("wait 0.3");
        var shown = label.maxVisibleCharacters;
        Game.Do("wait 0.5");
        // Over 0.5 seconds, between 21 and 24 more characters are revealed. The range allows for
        // frame timing.
        Assert.InRange(label.maxVisibleCharacters - shown, 21, 24);
        // The first ShowNext during the reveal shows the whole line and keeps the same text. Only
        // the second one moves on to the next line.
        Game.Do("call AquariumDialog.ShowNext");
        Assert.Equal(label.text.Length, label.maxVisibleCharacters);
        Assert.Equal("Hello, Ann! This old aquarium has been empty for years.", label.text);
        Game.Do("call AquariumDialog.ShowNext");
        Assert.StartsWith("Every level", label.text);
        Tap(4);
        Assert.False(Game.Shown("AquariumDialog"));
        Assert.Contains("dialog1", Game.SavedFile);
        // Entering again from the file saved after the dialog shows no dialog, so the viewed tag
        // was stored.
        Enter(Game.SavedFile);
        Assert.False(Game.Shown("AquariumDialog"));
    }

    [Fact]
    public void BuyingSpendsCoinsAddsBonusShowsTheItemAndSaves()
    {
        // Here the second argument gives 500 coins. Buying the clownfish for 150 leaves 350.
        var ui = Enter(Game.Player(4, 500, Seen));
        Game.Do("call AquariumUI.Shop");
        Assert.True(ui.frameShop.Tabs[0].Content.gameObject.activeSelf);
        Assert.False(ui.frameShop.Tabs[1].Content.gameObject.activeSelf);
        Game.Do("down slot_clownfish 4", "wait 0.3");
        Assert.Equal("Clownfish", ui.frameShop.labelTitle.text);
        Assert.Equal("Bright orange and always busy.", ui.frameShop.labelDescription.text);
        Assert.Equal("Bonus: 5 diamonds", ui.frameShop.labelBonus.text);
        Assert.Equal("<sprite name=coins> 150", ui.frameShop.labelPrice.text);
        Assert.True(ui.frameShop.btBuy.interactable);
        Game.Do("call frameShop.Buy", "wait 0.6");
        Assert.False(Game.Shown("frameShop"));
        Assert.True(Game.Shown("clownfish"));
        Assert.Equal(350, Game.Save.Coins);
        // The diamond bonus arrives only after a further 1.1-second wait, not at the moment of
        // buying.
        Game.Do("wait 1.1");
        Assert.Equal(5, Game.Save.Diamonds);
        Assert.Contains("clownfish", Game.SavedFile);
        Assert.Contains("\"Diamonds\": 5", Game.SavedFile);
        // Reopening the shop and selecting the clownfish again leaves the buy button disabled,
        // since it is already owned.
        Game.Do("call AquariumUI.Shop", "down slot_clownfish 4");
        Assert.False(ui.frameShop.btBuy.interactable);
    }

    [Fact]
    public void TooFewCoinsWarnsForAboutThreeSecondsAndLockedCardsOnlyAnimate()
    {
        var ui = Enter(Game.Player(4, 100, Seen));
        // A tap on a locked card does not open the Info panel. It only sets the LockedClick
        // trigger on the card's animator.
        Game.Do("call AquariumUI.Shop", "down slot_octopus 12");
        Assert.False(Game.Shown("Info"));
        Assert.True(Game.Find("slot_octopus 12").GetComponent<Animator>().parameters.ContainsKey("LockedClick"));
        // With 100 coins, buying the 150-coin clownfish raises the warning. It is still shown at
        // 3.1 seconds and gone by 3.3 seconds, and the coins stay at 100.
        Game.Do("down slot_clownfish 4", "call frameShop.Buy", "wait 3.1");
        Assert.True(Game.Shown("NotEnoughCoins"));
        Game.Do("wait 0.2");
        Assert.False(Game.Shown("NotEnoughCoins"));
        Assert.Equal(100, Game.Save.Coins);
        Assert.False(Game.Shown("clownfish"));
    }

    [Fact]
    public void TabsSwitchContentAndPagesMove570()
    {
        var ui = Enter(Game.Player(4, 100, Seen));
        Game.Do("call AquariumUI.Shop", "down TabDecoration");
        Assert.False(ui.frameShop.Tabs[0].Content.gameObject.activeSelf);
        Assert.True(ui.frameShop.Tabs[1].Content.gameObject.activeSelf);
        var page = ui.frameShop.Tabs[1].ContentToScroll;
        Game.Do("call frameShop.Left", "wait 0.2");
        // Each page step moves the content 570 units. Left takes it from 0 to 570, and two Rights
        // take it through 0 to -570.
        Assert.Equal(570, page.localPosition.x, 2);
        Game.Do("call frameShop.Right", "wait 0.2", "call frameShop.Right", "wait 0.2");
        Assert.Equal(-570, page.localPosition.x, 2);
    }

    [Fact]
    public void TutorialArrowsPointAtTheFirstFishDecorationAndBuy()
    {
        var ui = Enter(Game.Player(2, 100, "'dialog1','dialog4'"));
        Game.Do("call AquariumUI.Shop");
        Assert.True(Game.Shown("ArrowFirstFish"));
        // In the shop the first-fish arrow sits 100 units to the right of the first fish button.
        Assert.Equal(ui.btFirstFish.transform.position + new Vector3(100, 0, 0), ui.ArrowFirstFish.transform.position);
        Game.Do("down slot_goldfish 2");
        // Selecting the goldfish moves the help arrow to 110 units above the buy button.
        Assert.Equal(ui.btBuy.position + new Vector3(0, 110, 0), ui.ArrowHelp.transform.position);

        ui = Enter(Game.Player(3, 100, "'dialog1','dialog4','dialog5','dialog6'"));
        Game.Do("call AquariumUI.Shop");
        // Once dialog6 is seen at level 3, the arrow sits 125 units above the decoration tab.
        // Opening that tab stores both arrow tags in the save.
        Assert.Equal(ui.TabDecoration.position + new Vector3(0, 125, 0), ui.ArrowHelp.transform.position);
        Game.Do("down TabDecoration");
        Assert.True(Game.Shown("ArrowFirstDecoration"));
        Assert.Contains("arrowfirstdecoration", Game.Save.AquariumDialogs);
        Assert.Contains("arrowfirstdecorationcategory", Game.Save.AquariumDialogs);
    }

    [Fact]
    public void BookShowsLevelStatesAndStartsOrRestartsLevels()
    {
        Enter(Game.Player(3, dialogs: Seen));
        Game.Do("call AquariumUI.Book");
        var two = Game.Find("Level2").GetComponent<LevelButton>();
        Assert.Equal("2", two.label.text);
        // At current level 3, level 2 shows as completed with the plain sprite, level 3 is
        // selected, and level 4 is locked.
        Assert.True((bool)two.Animator.parameters["Completed"] && !two.Locked);
        Assert.Equal("book_level.selected", Game.Find("Level3").GetComponent<LevelButton>().Image.sprite.name);
        Assert.Equal("book_level", two.Image.sprite.name);
        Assert.True(Game.Find("Level4").GetComponent<LevelButton>().Locked);
        // Tapping a locked level keeps the book open and only sets the Click trigger.
        Game.Do("down Level4");
        Assert.True(Game.Shown("frameBook"));
        Assert.True(Game.Find("Level4").GetComponent<Animator>().parameters.ContainsKey("Click"));

        Game.Do("down Level2", "wait 0.6");
        Assert.False(Game.Shown("frameBook") || Game.Shown("Aquarium"));
        Assert.Equal(2, Board.board.BoardInfo.Level);
        Game.Do("call frameBook.Show false", "down Level1");
        Assert.Equal(1, Board.board.BoardInfo.Level);
        Assert.Equal("background_1", Board.board.Background.sprite.name);

        // Demo and cheat modes are on, the test returns to the hub, U unlocks level 100, and the
        // book opens. Tapping Level55 then shows the demo form, because 55 is above 50.
        Game.Do("set Main.Config.Demo true", "set Main.isCheatEnabled true", "call AquariumUI.BackToAquarium", "wait 0.6", "key U", "call frameBook.Show false", "down Level55");
        Assert.True(Game.Shown("formDemoEnded"));
    }

    [Fact]
    public void ItemsScaleAndSortByHeight()
    {
        Enter(Game.Player(2, dialogs: "'dialog1','dialog4'", bought: "'goldfish'"));
        var fish = Game.Find("goldfish");
        fish.transform.localPosition = new Vector3(0, -200, 0);
        Game.Do("wait 0.1");
        // An item at y -200 gets scale 0.7 and sorting order 50, while one at y -400 gets scale 1
        // and order 100. Lower items are drawn larger and in front.
        Assert.Equal(0.7f, fish.transform.localScale.x, 3);
        Assert.Equal(50, fish.GetComponent<SpriteRenderer>().sortingOrder);
        fish.transform.localPosition = new Vector3(0, -400, 0);
        Game.Do("wait 0.1");
        Assert.Equal(1f, fish.transform.localScale.x, 3);
        Assert.Equal(100, fish.GetComponent<SpriteRenderer>().sortingOrder);
    }
}
