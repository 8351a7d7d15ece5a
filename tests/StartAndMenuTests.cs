/*
 * Covers the first run and the main menu: the terms dialog, player creation, which buttons
 * settings reveal, where each button leads, store links per publisher and the language switch.
 * Visibility is read through Game.Shown and links from the [OpenURL] lines the host prints.
 * Persistence is checked by restarting on the same data folder.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartAndMenuTests
{
    [Fact]
    public void StartOnNewFolderShowsTermsCountsStartAndOpensMenu()
    {
        // With no save and terms not accepted, both the terms and create-player dialogs show, no
        // player exists, and this start is counted.
        Game.Start(terms: false);
        Assert.Equal("mainmenu", Game.Scene);
        Assert.Null(Main.main.Player);
        Assert.True(Game.Shown("formTermsPrivacy"));
        Assert.Equal(1, RateControl.instance.StartCount);
        Assert.True(Game.Shown("formCreatePlayer"));
        Assert.Equal("Welcome, player!", Game.Get<MainMenu>().labelPlayer.text);
    }

    [Fact]
    public void TermsOpenTheirPagesAndCloseIsRememberedAcrossStarts()
    {
        Game.Start(terms: false);
        var output = Game.Do("call formTermsPrivacy.Privacy", "call formTermsPrivacy.Terms", "call formTermsPrivacy.Close");
        Assert.Contains("[OpenURL] http://www.samplestudio.example/policy/", output);
        Assert.Contains("[OpenURL] http://www.samplestudio.example/terms/", output);
        Assert.False(Game.Shown("formTermsPrivacy"));
        Game.Restart();
        Assert.False(Game.Shown("formTermsPrivacy"));
        // The restart is start 2, and the closed terms dialog stays closed.
        Assert.Equal(2, RateControl.instance.StartCount);
    }

    [Fact]
    public void CreatePlayerRefusesBlankNameThenCreatesLabelsAndSavesIt()
    {
        Game.Start();
        var form = Game.Get<formCreatePlayer>();
        // Whitespace-only names are refused. A name padded with spaces is trimmed before it is
        // shown and saved.
        form.inputName.text = "   ";
        Game.Do("call formCreatePlayer.Create");
        Assert.True(Main.main.Player == null && Game.Shown("formCreatePlayer"));
        form.inputName.text = " Cleo ";
        Game.Do("call formCreatePlayer.Create");
        Assert.False(Game.Shown("formCreatePlayer"));
        Assert.Equal("Welcome, Cleo!", Game.Get<MainMenu>().labelPlayer.text);
        // Restart reloads from save.json, so the name must have been written there.
        Game.Restart();
        Assert.Equal("Cleo", Main.main.Player.Name);
        Assert.False(Game.Shown("formCreatePlayer"));
    }

    [Fact]
    public void MenuShowsPlayerAndButtonsBySettings()
    {
        Game.Start(Game.Player(3));
        var menu = Game.Get<MainMenu>();
        Assert.Equal("Welcome, Ann!", menu.labelPlayer.text);
        Assert.False(Game.Shown("formCreatePlayer"));
        // A plain save hides version, editor and more-games, and shows quit and remove-ads.
        Assert.False(Game.Shown("labelVersion") || Game.Shown("btLevelEditor") || Game.Shown("btMoreGames"));
        Assert.True(Game.Shown("btQuitGame") && Game.Shown("btRemoveAds"));

        // Cheats, the editor setting, a mobile platform and an unlocked game flip each of these,
        // and reloading the menu applies them.
        Game.Do("set Main.isCheatEnabled true", "set Main.Config.LevelEditor true", "set Application.isMobilePlatform true", "set Main.SaveData.UnlockedGame true");
        Game.Do("call LoadingScreen.LoadLevel mainmenu", "wait 0.1");
        // isMobilePlatform is global, so it is reset right after the reload.
        Application.isMobilePlatform = false;
        Assert.Equal("Version 1.2", Game.Get<MainMenu>().labelVersion.text);
        Assert.True(Game.Shown("labelVersion") && Game.Shown("btLevelEditor") && Game.Shown("btMoreGames"));
        Assert.False(Game.Shown("btQuitGame") || Game.Shown("btRemoveAds"));
    }

    [Fact]
    public void MenuButtonsOpenTheirDialogsAndScenes()
    {
        Game.Start(Game.Player(1));
        // Each call leaves its dialog open, so all five are checked together afterwards.
        Game.Do("call MainMenu.ShowOptions", "call MainMenu.Players", "call MainMenu.Extras", "call MainMenu.QuitGame", "call MainMenu.RemoveAds");
        foreach (var dialog in new[] { "formOptions", "formPlayers", "formExtras", "formQuitGame", "formUnlockGame" }) Assert.True(Game.Shown(dialog), dialog);
        Game.Do("call MainMenu.LevelEditor", "wait 0.1");
        Assert.Equal("editor", Game.Scene);
        Game.Do("call LoadingScreen.LoadLevel mainmenu", "wait 0.1", "call MainMenu.Play", "wait 0.1");
        Assert.Equal("aquarium", Game.Scene);
    }

    [Theory]
    [InlineData(Publisher.GoogleAndroidFull, "market://search?q=pub:Sample Studio")]
    [InlineData(Publisher.AmazonAndroidFree, "amzn://apps/android?p=com.samplestudio.aquarium&showAll=1")]
    [InlineData(Publisher.iOSFree, "itms://itunes.apple.com/WebObjects/MZStore.woa/wa/viewArtist?artistId=ARTIST_ID")]
    [InlineData(Publisher.WindowsStore, "ms-windows-store://search/?query=Sample Studio")]
    [InlineData(Publisher.MacAppStore, "http://appstore.com/mac/samplestudio")]
    [InlineData(Publisher.SunRise, "http://www.samplestudio.example")]
    public void MoreGamesOpensThePublishersStore(Publisher publisher, string url)
    {
        Game.Start(Game.Player(1));
        // The trailing newline makes the match end exactly at the URL.
        Assert.Contains("[OpenURL] " + url + "\n", Game.Do("set Main.Config.Publisher " + publisher, "call MainMenu.MoreGames"));
    }

    [Fact]
    public void LanguageButtonSetsLanguageSavesItAndRelabels()
    {
        Game.Start(Game.Player(1));
        Game.Do("call MainMenu.ShowOptions");
        // By default the English flag shows and the auto-detect toggle is on.
        Assert.True(Game.Get<formOptions>().Flag.sprite.name == "flag_English" && Game.Find("LanguageAutoDetect").GetComponent<LanguageButton>().Toggle.isOn);
        Game.Do("down LanguageFrench");
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        Assert.Equal("flag_French", Game.Get<formOptions>().Flag.sprite.name);
        // Closing the options dialog writes the language into the save.
        Game.Do("call Dialogs.CloseDialog formOptions");
        Assert.Contains("\"GameLanguage\": \"French\"", Game.SavedFile);

        Game.Restart();
        // After the restart, the saved language relabels the menu and its toggle is the one
        // switched on.
        Assert.Equal("Bienvenue, Ann !", Game.Get<MainMenu>().labelPlayer.text);
        Game.Do("call MainMenu.ShowOptions");
        Assert.True(Game.Find("LanguageFrench").GetComponent<Toggle>().isOn);
        Assert.False(Game.Find("LanguageEnglish").GetComponent<Toggle>().isOn);
        Game.Do("down LanguagePortuguese");
        Assert.Equal("jogador", LocalizationManager.GetTermTranslation("player"));
    }
}
