using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// EventStatistic
/// </summary>
public class DREvent
{
    public static void onEventBeforeLogin(string eventId, Dictionary<string, string> dictionary, long duration)
    {
        DCEvent.onEventBeforeLogin(eventId, dictionary, duration);
    }

    /// <summary>
    /// 自定义事件 计数.
    /// onEventCount
    /// </summary>
    public static void onEventCount(string eventId, int count)
    {
        DCEvent.onEventCount(eventId, count);
    }

    /// <summary>
    /// 自定义事件.
    /// </summary>
    public static void onEvent(string eventId)
    {
        DCEvent.onEvent(eventId);
    }

    /// <summary>
    /// 自定义事件.
    /// </summary>
    public static void onEvent(string eventId, string label)
    {
        DCEvent.onEvent(eventId, label);
    }

    /// <summary>
    /// 自定义事件.
    /// </summary>
    public static void onEvent(string eventId, Dictionary<string, string> dictionary)
    {
        DCEvent.onEvent(eventId, dictionary);
        ZennebexDataAnalyse.custom(eventId, dictionary);
    }
    /// <summary>
    /// 自定义事件.
    /// </summary>
    public static void onEventDuration(string eventId, long duration)
    {
        DCEvent.onEventDuration(eventId, duration);
    }

    /// <summary>
    /// 自定义事件.
    /// </summary>
    public static void onEventDuration(string eventId, string label, long duration)
    {
        DCEvent.onEventDuration(eventId, label, duration);
    }

    /// <summary>
    /// 自定义事件.
    /// </summary>
    public static void onEventDuration(string eventId, Dictionary<string, string> dictionary, long duration)
    {
        DCEvent.onEventDuration(eventId, dictionary, duration);
    }

    /// <summary>
    /// 自定义事件 开始计时 (不建议设置上次为该方式),使用该方式需要同时设置开始和结束时间.
    /// onEventBegin
    /// </summary>
    public static void onEventBegin(string eventId)
    {
        DCEvent.onEventBegin(eventId);
    }

    /// <summary>
    /// 自定义事件 开始计时 (不建议设置上次为该方式),使用该方式需要同时设置开始和结束时间.
    /// onEventBegin
    /// </summary>
    public static void onEventBegin(string eventId, Dictionary<string, string> dictionary)
    {
        DCEvent.onEventBegin(eventId, dictionary);
    }

    /// <summary>
    /// 自定义事件 结束计时.
    /// onEventEnd
    /// </summary>
    public static void onEventEnd(string eventId)
    {
        DCEvent.onEventEnd(eventId);
    }

    /// <summary>
    /// 自定义事件 开始计时 (不建议设置上次为该方式),使用该方式需要同时设置开始和结束时间.
    /// onEventBegin
    /// </summary>
    public static void onEventBegin(string eventId, Dictionary<string, string> dictionary, string flag)
    {
        DCEvent.onEventBegin(eventId, dictionary, flag);
    }

    /// <summary>
    /// 自定义事件 结束计时.
    /// onEventEnd
    /// </summary>
    public static void onEventEnd(string eventId, string flag)
    {
        DCEvent.onEventEnd(eventId, flag);
    }
}
