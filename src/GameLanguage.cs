/// <summary>
/// The languages the options dialog offers. AutoDetect leaves the choice to the localization.
/// </summary>
public enum GameLanguage {
    AutoDetect,
    English,
    French,
    German,
    Spanish,
    Dutch,
    Italian,
    Portuguese
}
