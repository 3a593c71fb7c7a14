// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat): ObscuredPrefs stores through
// PlayerPrefs, and InjectionDetector calls back when the host reports an injection.
using UnityEngine;
using UnityEngine.Events;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}

namespace CodeStage.AntiCheat.Detectors
{
    public static class InjectionDetector
    {
        internal static UnityAction detected;

        public static void StartDetection(UnityAction callback) { detected = callback; }
    }
}
