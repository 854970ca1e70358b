// Stand-in for the Master Audio plug-in, which can't be had here. There is no audio device: it
// prints what it would play and which bus it mutes or unmutes.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
        public static void PlaySoundAndForget(string sType, float volumePercentage, float? pitch, float delaySoundTime, string variationName)
        {
            Debug.Log("Audio: play " + sType + "/" + variationName);
        }

        public static void PlaySound(string sType)
        {
            Debug.Log("Audio: play " + sType);
        }

        public static void MuteBus(string busName)
        {
            Debug.Log("Audio: mute bus " + busName);
        }

        public static void UnmuteBus(string busName)
        {
            Debug.Log("Audio: unmute bus " + busName);
        }
    }
}
