// Stand-in for Master Audio: prints each sound it would play, and nothing while muted.
using System;
using System.Globalization;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        static bool muted;

        public static void PlaySound(string sound)
        {
            if (!muted) Console.WriteLine("sound " + sound);
        }

        public static void ChangeVariationPitch(string sound, bool changeAllVariations, string variation, float pitch)
        {
            if (!muted) Console.WriteLine("pitch " + sound + " " + pitch.ToString("0.##", CultureInfo.InvariantCulture));
        }

        public static void MuteEverything() { muted = true; }
        public static void UnmuteEverything() { muted = false; }
    }
}
