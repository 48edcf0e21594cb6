using System;
using UnityEngine;

// 数组存档: 以逗号分隔的字符串存进 PlayerPrefs
public static class SaveUtilty
{
    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }

    public static int[] GetIntArray(string key)
    {
        return Array.ConvertAll(Split(key), int.Parse);
    }

    public static void SetBoolArray(string key, bool[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, v => v ? "1" : "0")));
    }

    public static bool[] GetBoolArray(string key)
    {
        return Array.ConvertAll(Split(key), s => s == "1");
    }

    private static string[] Split(string key)
    {
        string value = PlayerPrefs.GetString(key, string.Empty);
        return value.Length == 0 ? new string[0] : value.Split(',');
    }
}
