using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 自有统计：自定义事件和支付
/// </summary>
public static class ZennebexDataAnalyse
{
    public static int IsTest = 0;

    public static void custom(string eventId, Dictionary<string, string> dictionary)
    {
        if (IsTest == 1)
        {
            ShowDebug(eventId, dictionary);
        }
    }

    public static void pay(string id, string price, string result, string returnCode, string payMethod)
    {
        Debug.Log(string.Format("Zennebex pay {0} {1} {2} {3} {4}", id, price, result, returnCode, payMethod));
    }

    public static void ShowDebug(string eventId, Dictionary<string, string> dictionary)
    {
        string args = dictionary == null ? string.Empty : string.Join(",", dictionary.Select(p => p.Key + "=" + p.Value).ToArray());
        Debug.Log(string.Format("Zennebex event {0} {1}", eventId, args));
    }
}
