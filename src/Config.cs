using System;

/// <summary>
/// The build's settings, set on Main in the boot scene.
/// </summary>
[Serializable]
public class Config {
    public bool Demo;
    public Publisher Publisher = Publisher.GoogleAndroidFree;
    public bool LevelEditor;
    public GameVersion GameVersion = new GameVersion();
    public string iOSAppIDFree = "";
    public string iOSAppIDFull = "";
}
