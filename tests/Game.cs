using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game through the example host on a data folder of its own, and reads what it printed.</summary>
public static class Game
{
    public static string Data;

    /// <summary>A save with one player, Ann; dialogs are the story tags already seen, quoted.</summary>
    public static string Player(int level, int coins = 0, string dialogs = "", string bought = "")
    {
        return ("{'Players':[{'Name':'Ann','SaveData':{'UnlockedLevel':" + level + ",'CurrentLevel':" + level + ",'Coins':" + coins
            + ",'AquariumDialogs':[" + dialogs + "],'BoughtAquariumItems':[" + bought + "]}}]}").Replace('\'', '"');
    }

    /// <summary>Starts on a new data folder, with a save if given, the terms already accepted unless said.</summary>
    public static string Start(string save = null, bool terms = true)
    {
        Data = Path.Combine(Path.GetTempPath(), "aquarium-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Data);
        if (save != null) File.WriteAllText(Path.Combine(Data, "save.json"), save);
        if (terms) File.WriteAllText(Path.Combine(Data, "PlayerPrefs.json"), "{\"TermsPrivacyAccepted\":\"1\"}");
        return Restart(false);
    }

    /// <summary>Quits (preferences saved, as Unity does) and starts again on the same folder.</summary>
    public static string Restart(bool quit = true)
    {
        if (quit) PlayerPrefs.Save();
        LoadingScreen.LoadingNow = false;
        return Output(() => Host.Start(Data));
    }

    public static string Do(params string[] commands) { return Output(() => { foreach (var c in commands) Host.Do(c); }); }

    public static string Output(Action action)
    {
        var old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { action(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    public static T Get<T>() where T : Component { return (T)Host.Find(typeof(T)); }
    public static GameObject Find(string name) { return Host.FindObject(name, true); }
    public static bool Shown(string name) { return Find(name).activeInHierarchy; }
    public static PlayerSaveData Save { get { return Main.main.Player.SaveData; } }
    public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }
    public static string SavedFile { get { return File.ReadAllText(Path.Combine(Data, "save.json")); } }
}
