// Stand-in for CodeStage Anti-Cheat Toolkit (ObscuredPrefs): stores through the engine's PlayerPrefs, unencrypted.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static int GetInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}

// Namespaces that some of the game's files import; nothing in them is called.
namespace CodeStage.AntiCheat.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace CodeStage.AntiCheat.Storage
{
    internal static class NamespaceMarker
    {
    }
}
