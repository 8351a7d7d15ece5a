using UnityEngine;

public class MainBase : MonoBehaviour {
    /// <summary>
    /// The game's version text, labelled Beta below 1.0.
    /// </summary>
    public static string Version {
        get {
            return Main.main.Config.GameVersion.GameVersionAsTextWithBetaLabel;
        }
    }
}
