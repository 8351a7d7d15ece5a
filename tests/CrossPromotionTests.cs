/*
 * Runs the cross-promotion scene through the Game helpers against a local Python http.server,
 * which serves a folder laid out like the promotion site. Each test then checks what the scene
 * cached in the per-test data folder, what it printed and what it shows. Server sets
 * Scenes.CrossUrl as a side effect, so it must exist before the scene loads. Downloading tests
 * load inside the using block and assert after Dispose, once the server is gone, so a later visit
 * must work from the cache or the built-in list.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class CrossPromotionTests
{
    /// <summary>The cross-promotion server's stand-in: a plain static file server on 127.0.0.1 over a folder.</summary>
    sealed class Server : IDisposable
    {
        /// <summary>
        /// The python3 child process, owned by this object and ended in Dispose.
        /// </summary>
        readonly Process process;
        public Server(string folder)
        {
            // Port 0 makes the OS pick a free loopback port. The listener is stopped at once so
            // python3 can bind that number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Both streams are redirected and drained asynchronously below, so the server's
            // request log cannot fill a pipe and stall it.
            process = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + folder) { RedirectStandardError = true, RedirectStandardOutput = true });
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            // This is a global read by the scene, so the server has to be built before the scene
            // is loaded.
            Scenes.CrossUrl = "http://127.0.0.1:" + port + "/crosspromotion/";
            // Polls up to 100 times, 100 ms apart (about 10 s), until a connect succeeds. If none
            // succeeds, the constructor still returns, and the test meets the scene's connection
            // error.
            for (var i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", port).Dispose(); return; } catch (SocketException) { Thread.Sleep(100); }
            }
        }
        /// <summary>
        /// Kill followed by WaitForExit means the port no longer answers once the using block ends.
        /// The second load in ServerDownOrEmptyListChangesNothing depends on that.
        /// </summary>
        public void Dispose() { process.Kill(); process.WaitForExit(); }
    }

    /// <summary>
    /// Climbs one parent at a time from the test binaries' folder until it finds
    /// stubs/crosspromotion. Past the file-system root, GetDirectoryName yields null and
    /// Path.Combine throws.
    /// </summary>
    static string Stubs
    {
        get
        {
            var dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "crosspromotion"))) dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "stubs");
        }
    }

    /// <summary>
    /// Built from Game.Data, which every Game.Start replaces with a new temp folder, so read it
    /// only after Start.
    /// </summary>
    static string Cache { get { return Path.Combine(Game.Data, "crosspromotion"); } }

    /// <summary>
    /// Goes through the loading screen and lets the host run wait 2 so the list and images can
    /// load, then returns the scene's singleton.
    /// </summary>
    static crosspromotion_games Visit()
    {
        Game.Do("call LoadingScreen.LoadLevel crosspromotion", "wait 2");
        return crosspromotion_games.instance;
    }

    [Fact]
    public void UpdateCachesTheListAndImagesAndTheNextVisitShowsTheCache()
    {
        using (new Server(Stubs))
        {
            Game.Start(Game.Player(1));
            Visit();
        }
        // These checks run with the server stopped, on the flag and files the download left
        // behind: the list is cached unchanged as text, and ten images sit under iconsbanners.
        Assert.Equal(1, PlayerPrefs.GetInt("CrossUpdated"));
        Assert.Equal(File.ReadAllText(Path.Combine(Stubs, "crosspromotion", "games.txt")), File.ReadAllText(Path.Combine(Cache, "games.txt")));
        Assert.Equal(10, Directory.GetFiles(Path.Combine(Cache, "iconsbanners")).Length);
        // This is the second visit, with nothing listening. Folder equal to Cache shows the
        // gallery was built from the cached copy.
        var games = Visit();
        Assert.Equal(Cache, games.Folder);
        Assert.Contains(games.Avatars, a => a.Game.Name == "Harbor Tiles");
    }

    [Fact]
    public void ImageNamesThatEscapeTheCacheAreSkipped()
    {
        var served = Path.Combine(Path.GetTempPath(), "aquarium-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(served, "crosspromotion", "iconsbanners"));
        // One game whose avatar name climbs two folders. Joined as iconsbanners/../../escaped.png
        // under the cache, it would land at Game.Data/escaped.png. On the server it resolves to
        // the served root, where a one-byte escaped.png exists so the request would succeed.
        File.WriteAllText(Path.Combine(served, "crosspromotion", "games.txt"),
            "{\"Games\":[{\"Name\":\"Escape\",\"AvatarImageName\":\"../../escaped\",\"BannerImageName\":\"ok\",\"Platforms\":[{\"GamePlatform\":0}]}]}");
        // The valid banner is a copy of a real stub icon, so it downloads as a usable image.
        File.WriteAllBytes(Path.Combine(served, "crosspromotion", "iconsbanners", "ok.png"), File.ReadAllBytes(Path.Combine(Stubs, "crosspromotion", "iconsbanners", "coral_icon.png")));
        File.WriteAllBytes(Path.Combine(served, "escaped.png"), new byte[] { 1 });
        string output;
        using (new Server(served))
        {
            Game.Start(Game.Player(1));
            output = Game.Do("call LoadingScreen.LoadLevel crosspromotion", "wait 2");
        }
        // Only the escaping name is skipped: the valid banner is still cached and the update still
        // counts as done.
        Assert.Contains("Skipping image outside of cache folder - ../../escaped", output);
        Assert.False(File.Exists(Path.Combine(Game.Data, "escaped.png")));
        Assert.True(File.Exists(Path.Combine(Cache, "iconsbanners", "ok.png")));
        Assert.Equal(1, PlayerPrefs.GetInt("CrossUpdated"));
    }

    [Fact]
    public void ServerDownOrEmptyListChangesNothing()
    {
        var empty = Path.Combine(Path.GetTempPath(), "aquarium-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(empty, "crosspromotion"));
        // An empty list file gives a successful reply with no body.
        File.WriteAllText(Path.Combine(empty, "crosspromotion", "games.txt"), "");
        using (new Server(empty))
        {
            Game.Start(Game.Player(1));
            Assert.Contains("Empty File Returned", Game.Do("call LoadingScreen.LoadLevel crosspromotion", "wait 2"));
        }
        // Same data folder, after Dispose, with nothing on the port.
        Assert.Contains("Error Uploading CrossPromotion : Cannot connect", Game.Do("call LoadingScreen.LoadLevel crosspromotion", "wait 2"));
        // Neither the empty reply nor the refused connection may mark the update done or write a
        // cached list.
        Assert.False(PlayerPrefs.HasKey("CrossUpdated"));
        Assert.False(File.Exists(Path.Combine(Cache, "games.txt")));
    }

    [Fact]
    public void GalleryFromTheBundledListSelectsTheFirstTileAndItsButtons()
    {
        // Aims downloads at port 9 on loopback, so the gallery comes from the list that ships with
        // the game.
        Scenes.CrossUrl = "http://127.0.0.1:9/crosspromotion/";
        Game.Start(Game.Player(1));
        var games = Visit();
        var area = games.GamesArea;
        Assert.Equal(3, area.childCount);
        Assert.Equal("Coral Quest", area.GetChild(0).name);
        var deep = games.Avatars.Single(a => a.Game.Name == "Deep Sea Words");
        Assert.Equal("30% OFF", deep.OffPorcentage.text);
        Assert.True(deep.OffPorcentage.transform.parent.gameObject.activeSelf);
        Assert.False(deep.NewGame.gameObject.activeSelf);
        Assert.True(games.Avatars.Single(a => a.Game.Name == "Coral Quest").NewGame.gameObject.activeSelf);
        Assert.Equal("deepsea_icon", deep.GameImage.sprite.name);
        Assert.Equal(512, (int)deep.BannerSprite.rect.width);

        Assert.Equal("Coral Quest", games.CurrentAvatar.Game.Name);
        Assert.Equal(1, games.Banner.color.a, 2);
        Assert.True(games.btPlayFree.gameObject.activeSelf && !games.btMoreInfo.gameObject.activeSelf);
        Assert.Contains("[OpenURL] market://details?id=com.samplestudio.coral", Game.Do("call crosspromotion_games.PlayItFree"));
        // Three Right calls over three tiles visit indexes 1, 2, 0, so names[2] is the first tile
        // again.
        var names = Enumerable.Range(0, 3).Select(i => { Game.Do("call crosspromotion_games.Right"); return games.CurrentAvatar.Game.Name; }).ToList();
        Assert.Equal("Coral Quest", names[2]);
        // Two Left calls from index 0 wrap to 2 and then 1, the tile the first Right reached,
        // names[0].
        Game.Do("call crosspromotion_games.Left", "call crosspromotion_games.Left");
        Assert.Equal(names[0], games.CurrentAvatar.Game.Name);
        while (games.CurrentAvatar != deep) Game.Do("call crosspromotion_games.Right");
        // A paid entry shows More Info in place of Play Free. The game's own entry shows only Play
        // Now.
        Assert.True(games.btMoreInfo.gameObject.activeSelf && !games.btPlayFree.gameObject.activeSelf);
        while (games.CurrentAvatar.Game.Name != "Sample Aquarium") Game.Do("call crosspromotion_games.Right");
        Assert.True(games.btPlayNow.gameObject.activeSelf && !games.btMoreInfo.gameObject.activeSelf && !games.btPlayFree.gameObject.activeSelf);

        // The wait lets Close finish its scene change before Game.Scene is read.
        var output = Game.Do("call crosspromotion.SendEmail", "call crosspromotion.Facebook", "call crosspromotion.Twitter", "call crosspromotion.Close", "wait 0.1");
        Assert.Contains("[OpenURL] mailto:contact@samplestudio.example?subject=Sample%20Aquarium&body=\n", output);
        Assert.Contains("[OpenURL] https://facebook.example/samplestudio", output);
        Assert.Contains("[OpenURL] https://twitter.example/samplestudio", output);
        Assert.Equal("mainmenu", Game.Scene);
    }

    [Fact]
    public void LinksFallBackToTheDefaultAndNoListAtAllGoesToTheMenu()
    {
        Game.Start(Game.Player(1));
        // A free Android entry with only DefaultLink set. Under the default publisher, GetLink
        // still returns a fixed site; after switching to a publisher the entry lacks, it falls
        // back to DefaultLink.
        var game = new cross_game("Other", "other", false, 0) { DefaultLink = "http://default.example" };
        Assert.True(game.HavePlatform(Publisher.GoogleAndroidFree) && game.IsFree());
        Assert.Equal("http://www.garritix.com", game.GetLink());
        Game.Do("set Main.Config.Publisher SunRise");
        Assert.Equal("http://default.example", game.GetLink());
        Assert.False(game.HavePlatform(Publisher.SunRise));

        // With streamingAssetsPath aimed at a missing folder, there is no list at all and the
        // scene returns to the menu. The shared path is restored before asserting.
        var was = Application.streamingAssetsPath;
        Application.streamingAssetsPath = Path.Combine(Game.Data, "none");
        Visit();
        Application.streamingAssetsPath = was;
        Assert.Equal("mainmenu", Game.Scene);
    }
}
