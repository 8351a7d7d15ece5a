/*
 * Drives scenes and effects through Game.Do commands that advance the host's clock, then samples
 * labels, positions, scales and alphas at chosen moments, so each assertion pins where an
 * animation stands at a given time. Board tests start a level-2 save whose listed dialogs count as
 * already seen, so no story dialog takes over the board. The last two tests call events and the
 * localization source directly.
 */
using I2.Loc;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    [Fact]
    public void CreditsScrollThenReturnAndAClickSkips()
    {
        Game.Start(Game.Player(1));
        Game.Do("call LoadingScreen.LoadLevel credits", "wait 0.1");
        var credits = Game.Get<Credits>();
        // The label comes from Main.Config.GameVersion. With Major set to 0, the same minor reads
        // as a beta.
        Assert.Equal("Version 1.2", credits.LabelVersion.text);
        Assert.True(Main.main.Black.gameObject.activeSelf);
        // About 10.5 in, the scroll sits near y 800 and the black fade has ended. Another 10.2
        // finishes the credits and returns to the menu.
        Game.Do("wait 10.4");
        Assert.InRange(credits.Scroll.anchoredPosition.y, 780, 820);
        Assert.False(Main.main.Black.gameObject.activeSelf);
        Game.Do("wait 10.2");
        Assert.Equal("mainmenu", Game.Scene);

        Game.Do("set Main.Config.GameVersion.Major 0", "call LoadingScreen.LoadLevel credits", "wait 0.1");
        Assert.Equal("Version 0.2 Beta", Game.Get<Credits>().LabelVersion.text);
        // NeedBackTo picks where a click goes and is cleared once used. The long wait afterwards
        // shows that the credits' own timer no longer fires after the skip.
        LoadingScreen.NeedBackTo = "editor";
        Game.Do("click", "wait 0.1");
        Assert.Equal("editor", Game.Scene);
        Assert.Equal("", LoadingScreen.NeedBackTo);
        Game.Do("wait 21");
        Assert.Equal("editor", Game.Scene);
    }

    [Fact]
    public void BoardCameraZoomsPansAndEasesBackIntoRange()
    {
        Game.Start(Game.Player(2, dialogs: "'dialog1','dialog4'"));
        Game.Do("call MainMenu.Play", "wait 0.1", "call AquariumUI.Play", "wait 0.6");
        var camera = BoardCamera.instance.selectedCamera;
        // Size 2 is the top of the range. Pinching past it to 2.2 eases back to 2 within 0.5.
        // Pinching to 0.8 climbs back to the floor of 1, already between 0.9 and 1 after 0.1.
        camera.orthographicSize = 2;
        Game.Do("pinch out 5");
        Assert.Equal(2.2f, camera.orthographicSize, 3);
        Game.Do("wait 0.5");
        Assert.Equal(2f, camera.orthographicSize, 3);
        Game.Do("pinch in 10");
        Assert.Equal(0.8f, camera.orthographicSize, 3);
        Game.Do("wait 0.1");
        Assert.InRange(camera.orthographicSize, 0.9f, 1f);
        Game.Do("wait 2.1");
        Assert.Equal(1f, camera.orthographicSize, 3);

        Game.Do("pinch out 5", "swipe 3 4");
        // A swipe moves the camera against the finger, and z stays at -10.
        Assert.Equal(new Vector3(-3, -4, -10), camera.transform.position);
        // Twenty one-unit swipes reach x -60, so panning is not held in while zoomed in. Easing
        // back to the floor size recentres the camera.
        for (var i = 0; i < 20; i++) Game.Do("swipe 1 0");
        Assert.Equal(-60, camera.transform.position.x, 3);
        Game.Do("pinch in 10", "wait 2.1");
        Assert.Equal(Vector3.zero, camera.transform.localPosition);
        // A double tap resets pan to the origin and zoom to size 2.
        Game.Do("pinch out 5", "swipe 0 1", "doubletap", "wait 0.6");
        Assert.Equal(Vector3.zero, camera.transform.position);
        Assert.Equal(2f, camera.orthographicSize, 3);
    }

    [Fact]
    public void FadesRunToTheAuthoredAlphaBlockTheUiAndCallBackOnce()
    {
        Game.Start(Game.Player(1));
        var black = Main.main.Black;
        var sprite = black.GetComponent<SpriteRenderer>();
        // Counts callback runs, so a second call from one fade would show.
        var calls = 0;
        black.FadeIn(() => calls++);
        Game.Do("wait 0.5");
        // Midway through a one-second fade, alpha is about 0.5 and the UI stays blocked until the
        // fade ends.
        Assert.InRange(sprite.color.a, 0.45f, 0.55f);
        Assert.True(Main.main.IsUiBlocked);
        Game.Do("wait 0.6", "wait 0.1");
        Assert.Equal(1f, sprite.color.a);
        Assert.Equal(1, calls);
        Assert.False(Main.main.IsUiBlocked);
        black.FadeOut(() => calls++);
        Game.Do("wait 1.1");
        Assert.Equal(0f, sprite.color.a);
        Assert.Equal(2, calls);
        // FadeOut deactivates the object once alpha reaches zero.
        Assert.False(black.gameObject.activeSelf);
        black.FadeIn();
        Game.Do("wait 1.1");
        // FadeOutAll also reaches a sprite that was faded in by hand.
        SpriteFadeInOut.FadeOutAll();
        Game.Do("wait 1.1");
        Assert.False(black.gameObject.activeSelf);
    }

    [Fact]
    public void SelectionPulseGoalPopInAndHelpArrow()
    {
        Game.Start(Game.Player(2, dialogs: "'dialog1','dialog4'"));
        Game.Do("call MainMenu.Play", "wait 0.1", "call AquariumUI.Play", "wait 0.6");
        var effect = Game.Get<TokenSelecionadoEffect>();
        var scale = effect.ObjectToScale.transform;
        Assert.NotNull(effect.Token);
        // The pulse dips to 0.85 at half a second and is back to 1 at one second. Switching it off
        // mid-pulse restores a scale of one.
        Game.Do("set TokenSelecionadoEffect.Active true", "wait 0.5");
        Assert.Equal(0.85f, scale.localScale.y, 2);
        Game.Do("wait 0.5");
        Assert.Equal(1f, scale.localScale.y, 2);
        Game.Do("wait 0.25", "set TokenSelecionadoEffect.Active false", "wait 0.3");
        Assert.Equal(Vector3.one, scale.localScale);

        // The arguments are sprite, delay and count. At 0.2 the 0.3 delay has not run out, so the
        // scale is still zero; by 0.9 it has fully popped in.
        Game.Do("call GoalCompleted.Show gold 0.3 7");
        var goal = Game.Get<GoalCompleted>();
        Assert.Equal("x7", goal.labelQtde.text);
        Assert.Equal("gold", goal.Image.sprite.name);
        Game.Do("wait 0.2");
        Assert.Equal(Vector3.zero, goal.transform.localScale);
        Game.Do("wait 0.7");
        Assert.Equal(Vector3.one, goal.transform.localScale);

        Game.Do("call AquariumUI.BackToAquarium", "wait 0.6", "call ArrowHelp.Show 10,20,0 Left");
        var arrow = AquariumUI.instance.ArrowHelp;
        Assert.True(arrow.gameObject.activeSelf);
        Assert.Equal(new Vector3(10, 20, 0), arrow.transform.position);
        // Left turns the arrow -180 degrees about z. Pressing it sets Hide and leaves no Show
        // parameter.
        Assert.Equal(new Vector3(0, 0, -180), arrow.transform.localEulerAngles);
        Game.Do("down ArrowHelp");
        Assert.True(arrow.Animator.parameters.ContainsKey("Hide") && !arrow.Animator.parameters.ContainsKey("Show"));
    }

    [Fact]
    public void ColourEventsReachTheirListeners()
    {
        Color got = default(Color);
        var colour = new ColorChangedEvent();
        colour.AddListener(c => got = c);
        colour.Invoke(new Color(0.1f, 0.2f, 0.3f));
        Assert.Equal(0.2f, got.g);
        var hsv = new HSVChangedEvent();
        var sum = 0f;
        hsv.AddListener((h, s, v) => sum = h * 100 + s * 10 + v);
        hsv.Invoke(0.5f, 0.25f, 1f);
        // 0.5 × 100 + 0.25 × 10 + 1 = 53.5, which shows h, s and v arrive in that order.
        Assert.Equal(53.5f, sum, 3);
    }

    [Fact]
    public void MissingTermIsAddedOnceAndPresentOnesAreLeftAlone()
    {
        Game.Start(Game.Player(4, dialogs: "'dialog1','dialog4','dialog5','dialog6','dialog7'"));
        Game.Do("call MainMenu.Play", "wait 0.1", "call AquariumUI.Shop");
        var source = LocalizationManager.Sources[0];
        var count = source.Terms.Count;
        Game.Do("call StoreItemCard.CheckLocalization goldfish");
        // An existing term leaves the count unchanged, while a new term checked twice adds exactly
        // one.
        Assert.Equal(count, source.Terms.Count);
        Assert.Equal("Goldfish", LocalizationManager.GetTermTranslation("goldfish"));
        Game.Do("call StoreItemCard.CheckLocalization newfish_test", "call StoreItemCard.CheckLocalization newfish_test");
        Assert.Equal(count + 1, source.Terms.Count);
        Assert.True(source.ContainsTerm("newfish_test"));
    }
}
