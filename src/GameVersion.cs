/*
 * Serializable version number shown as text. A Build of 0 or less is dropped, so 1.2.0 gives
 * "1.2", and a Major of 0 or less adds " Beta", so 0.1.3 gives "0.1.3 Beta".
 */
using System;
using UnityEngine;

[Serializable]
public class GameVersion
{
	public int Major;

	public int Minor = 1;

	public int Build;

	public string GameVersionAsText {
		get
		{
			if (Build <= 0)
			{
				return Major + "." + Minor;
			}
			return string.Format("{0}.{1}.{2}", Major, Minor, Build);
		}
	}

	public string GameVersionAsTextWithBetaLabel {
		get
		{
            if (Major <= 0)
			{
				return GameVersionAsText + " Beta";
			}
			return GameVersionAsText;
		}
	}
}
