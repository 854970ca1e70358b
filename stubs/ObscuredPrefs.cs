// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs, which can't be had here: the values are kept
// through the engine's PlayerPrefs as they are.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }
}
