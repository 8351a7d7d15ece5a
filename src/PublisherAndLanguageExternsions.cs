/*
 * Static lists of selectable languages and publishers, plus an extension that turns a GameLanguage
 * into the name kept in save data and passed to the localization. LanguageButton compares and
 * stores that name.
 */
using System.Collections.Generic;

public static class PublisherAndLanguageExternsions
{
	public static List<GameLanguage> ListLanguages;

	public static List<Publisher> SitePublishers;

	/// <summary>
	/// The static constructor runs before the first use of the class, so both lists are filled
	/// before any reader sees them.
	/// </summary>
	static PublisherAndLanguageExternsions()
	{
		ListLanguages = new List<GameLanguage>{
			GameLanguage.AutoDetect,
			GameLanguage.English,
			GameLanguage.French,
			GameLanguage.German,
			GameLanguage.Spanish,
			GameLanguage.Dutch,
			GameLanguage.Italian,
			GameLanguage.Portuguese
		};
		SitePublishers = new List<Publisher>{
			Publisher.GarriTix,
			Publisher.PellaRa,
			Publisher.PellaNo,
			Publisher.SAD,
			Publisher.IXVIREN,
			Publisher.Dalvetra,
			Publisher.Rennetra,
			Publisher.Valdefen,
			Publisher.Zallelio,
			Publisher.SunRise,
			Publisher.Dordero
		};
	}

	/// <summary>
	/// The localization's name for the language; AutoDetect names none, so the localization picks.
	/// </summary>
	public static string AsLanguageName(this GameLanguage language)
	{
		return language == GameLanguage.AutoDetect ? "" : language.ToString();
	}
}
