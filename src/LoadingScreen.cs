using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene in the background on Main, which outlives the load. LoadingNow holds until the
/// scene is in; NeedBackTo names a scene to return to, "" for none.
/// </summary>
public static class LoadingScreen {
    public static bool LoadingNow;
    public static string NeedBackTo = "";

    public static void LoadLevel(string name) {
        LoadingNow = true;
        Main.main.StartCoroutine(Load(name));
    }

    private static IEnumerator Load(string name) {
        yield return SceneManager.LoadSceneAsync(name);
        LoadingNow = false;
    }
}
