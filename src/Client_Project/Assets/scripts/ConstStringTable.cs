/*
 * Caches interned decimal strings for the integers -1 through 198, so repeated number-to-text
 * conversions reuse one string instead of allocating a new one.
 */
using UnityEngine;

/// <summary>
/// 常量字符串表，用于减少一些频繁字符串引用的GC
/// </summary>

public static class ConstStringTable
{
    static string[] secDict;

    static ConstStringTable()
    {
        secDict = new string[200];
        for (int i = 0; i < 200; i++)
        {
            // Slot i holds the text of i - 1, so slot 0 is "-1" and slot 199 is "198".
            secDict[i] = string.Intern((i - 1).ToString());
        }
    }

    /// <summary>
    /// 获取num对应的string字段，由于驻留机制的原因，所以相同内容的字符串并不会产生额外gc。
    /// 表中不存在num，则转成str返回
    /// </summary>
    /// <returns></returns>
    public static string GetNumIntern(int num)
    {
        // Values outside the table fall back to a fresh ToString. For num = 5, the lookup reads
        // slot 6.
        if (num < -1 || num > 198) return num.ToString();
        return secDict[num + 1];
    }
}
