/*
 * Holds serializable records of other games to list, each with per-publisher platform entries.
 * GetLink and IsFree scan those entries for the publisher set in Main.main.Config and fall back to
 * defaults when none matches.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO.Compression;

[System.Serializable]
public class cross_game_platform
{
    public Publisher GamePlatform = Publisher.GoogleAndroidFree;
    public string Link = "http://www.garritix.com";
    public bool Free = true;
}

[System.Serializable]
public class cross_game
{
    public string Name;
    public string AvatarImageName;
    public string BannerImageName;
    public string DefaultLink = "http://www.garritix.com";
    public bool New;
    public List<cross_game_platform> Platforms = new List<cross_game_platform>();
    public int DiscountPorcentage;

    public cross_game(string gamename, string avatarimagename, bool _new, int discountporcentage)
    {
        Name = gamename;
        AvatarImageName = avatarimagename;
        New = _new;
        DiscountPorcentage = discountporcentage;
        // Every constructed game starts with one platform entry holding the cross_game_platform
        // defaults; BannerImageName is left unset.
        Platforms.Add(new cross_game_platform());
    }

    public string GetLink()
    {
        foreach (cross_game_platform cg in Platforms)
        {
            // The first entry matching the configured publisher wins, so later duplicates for that
            // publisher are ignored.
            if (cg.GamePlatform == Main.main.Config.Publisher)
            {
                return cg.Link;
            }
        }
        return DefaultLink;
    }

    public bool IsFree()
    {
        foreach (cross_game_platform cg in Platforms)
        {
            if (cg.GamePlatform == Main.main.Config.Publisher)
            {
                return cg.Free;
            }
        }
        // A game with no entry for the configured publisher counts as free.
        return true;
    }

    public bool HavePlatform(Publisher _platform)
    {
        foreach (cross_game_platform cg in Platforms)
        {
            if (cg.GamePlatform == _platform)
            {
                return true;
            }
        }
        return false;
    }
}

[System.Serializable]
public class cross_games
{
    public List<cross_game> Games = new List<cross_game>();
    public void Add(cross_game _game)
    {
        Games.Add(_game);
    }
}
