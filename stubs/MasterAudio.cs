// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio): prints what it would play or fade.
// Not Master Audio's code: written from the game's calls.
using System;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null,
            double? timeToSchedulePlay = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
        {
            Console.WriteLine("[Audio] play " + sType + (variationName != null ? "/" + variationName : ""));
        }

        public static void FadeAllPlaylistsToVolume(float targetVolume, float fadeTime) { Console.WriteLine("[Audio] music to " + targetVolume + " over " + fadeTime + " s"); }
        public static void SetGroupVolume(string sType, float volumeLevel) { Console.WriteLine("[Audio] " + sType + " volume " + volumeLevel); }
        public static void FadeOutAllOfSound(string sType, float fadeTime) { Console.WriteLine("[Audio] fade out " + sType + " over " + fadeTime + " s"); }
    }
}
