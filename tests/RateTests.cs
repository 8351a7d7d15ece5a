/*
 * Checks when the rate prompt appears (by start count, by logged events, by scene and UI blocking)
 * and what each answer stores. Game.Restart saves PlayerPrefs and starts again on the same folder,
 * so counters and the do-not-ask flag carry over as they would between launches.
 */
using UnityEngine;
using Xunit;

public class RateTests
{
    static bool FormShown { get { return Game.Shown("formRate"); } }

    [Fact]
    public void FormShowsOnTheThirdStartThenEveryEighthAndRemindLaterOnlyCloses()
    {
        Game.Start(Game.Player(1));
        // Game.Start was start 1 and this is start 2. The next restart, start 3, shows the form.
        Game.Restart();
        Game.Do("wait 1.1");
        Assert.False(FormShown);
        Game.Restart();
        Game.Do("wait 1.1");
        Assert.True(FormShown);
        Assert.Contains("Sample Aquarium", Game.Get<formRate>().labelRate.text);
        Game.Do("call formRate.RemindLater");
        Assert.False(FormShown || RateControl.instance.DontAsk);
        // Seven restarts make starts 4 to 10 with no prompt. The one after, start 11, is eight
        // past start 3 and prompts again.
        for (var i = 1; i < 8; i++) Game.Restart();
        Game.Do("wait 1.1");
        Assert.False(FormShown);
        Game.Restart();
        Game.Do("wait 1.1");
        Assert.True(FormShown);
        Assert.Equal(2, RateControl.instance.ShowCount);
    }

    [Fact]
    public void IgnoredScenesAndABlockedUiHoldThePromptBack()
    {
        Game.Start(Game.Player(1));
        Game.Do("call LoadingScreen.LoadLevel credits", "wait 0.1");
        // The pending flag is held back in credits, and in the editor while the blocked-UI count
        // runs. It shows once both are clear.
        RateControl.instance.NeedShowRateScreen = true;
        Game.Do("wait 1.5");
        Assert.False(FormShown);
        Game.Do("call LoadingScreen.LoadLevel editor", "call Main.SetBlockedUITickCount 3", "wait 1.5");
        Assert.False(FormShown);
        Game.Do("wait 2");
        Assert.True(FormShown);
    }

    [Fact]
    public void EventsPromptAtEventsToShowAndNoThanksStopsAskingForGood()
    {
        Game.Start(Game.Player(1));
        for (var i = 0; i < 10; i++) Game.Do("call RateControl.LogEvent");
        Game.Do("wait 1.1");
        Assert.True(FormShown);
        Game.Do("call formRate.NoThanks");
        Assert.False(FormShown);
        // These restarts pass start 3, which would normally prompt, so DontAsk has to survive
        // relaunches.
        for (var i = 0; i < 3; i++) Game.Restart();
        Assert.True(RateControl.instance.DontAsk);
        for (var i = 0; i < 10; i++) Game.Do("call RateControl.LogEvent");
        Game.Do("wait 1.1");
        Assert.False(FormShown);
    }

    [Theory]
    [InlineData(Publisher.GoogleAndroidFree, "", "market://details?id=com.samplestudio.aquarium")]
    [InlineData(Publisher.AmazonAndroidFull, "", "amzn://apps/android?p=com.samplestudio.aquarium")]
    [InlineData(Publisher.iOSFree, "iPhone OS 6.1", "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=100000001")]
    [InlineData(Publisher.iOSFull, "iPhone OS 13.2", "itms-apps://itunes.apple.com/app/id100000002")]
    [InlineData(Publisher.WindowsStore, "", null)]
    public void RateNowOpensTheStorePageRecordsTheVersionAndStopsAsking(Publisher publisher, string os, string url)
    {
        var was = SystemInfo.operatingSystem;
        Game.Start(Game.Player(1));
        // operatingSystem is swapped only around the commands. Its iOS version picks between the
        // reviews link and the app link.
        SystemInfo.operatingSystem = os;
        var output = Game.Do("set Main.Config.Publisher " + publisher, "call formRate.RateNow");
        SystemInfo.operatingSystem = was;
        // The newline pins the end of the URL. WindowsStore opens nothing yet still records the
        // rating.
        if (url != null) Assert.Contains("[OpenURL] " + url + "\n", output);
        else Assert.DoesNotContain("[OpenURL]", output);
        Game.Restart();
        Assert.True(RateControl.instance.DontAsk);
        Assert.Equal("1.2", RateControl.instance.LastVersionRated);
    }
}
