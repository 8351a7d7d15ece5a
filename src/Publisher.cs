/// <summary>
/// The store or site a build is published on. Saved lists (the cross-promotion games.txt) hold
/// these as numbers, so new values go at the end.
/// </summary>
public enum Publisher {
    GoogleAndroidFree,
    GoogleAndroidFull,
    AmazonAndroidFree,
    AmazonAndroidFull,
    iOSFree,
    iOSFull,
    WindowsStore,
    MacAppStore,
    GarriTix,
    PellaRa,
    PellaNo,
    SAD,
    IXVIREN,
    Dalvetra,
    Rennetra,
    Valdefen,
    Zallelio,
    SunRise,
    Dordero
}
