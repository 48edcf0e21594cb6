// Stand-in for the DataEye analytics SDK (DCAgent, DCAccount, DCEvent, ...): plain replacement, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public enum DCAccountType
{
}

public enum DCGender
{
}

public enum DCTaskType
{
}

public class DCAgent
{
    static readonly DCAgent s_instance = new DCAgent();

    public static DCAgent getInstance()
    {
        return s_instance;
    }

    public static void setDebugMode(bool mode)
    {
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
    }
}

public static class DCAccount
{
    static string s_accountId = string.Empty;

    public static void login(string accountId)
    {
        s_accountId = accountId ?? string.Empty;
    }

    public static void login(string accountId, string gameServer)
    {
        login(accountId);
    }

    public static void logout()
    {
        s_accountId = string.Empty;
    }

    public static string getAccountId()
    {
        return s_accountId;
    }

    public static void setAccountType(DCAccountType type) { }
    public static void setLevel(int level) { }
    public static void setGender(DCGender gender) { }
    public static void setAge(int age) { }
    public static void setGameServer(string server) { }
    public static void addTag(string tag, string subTag) { }
    public static void removeTag(string tag, string subTag) { }
}

public static class DCEvent
{
    public static void onEventBeforeLogin(string eventId, Dictionary<string, string> map, long duration) { }
    public static void onEventCount(string eventId, int count) { }
    public static void onEvent(string eventId) { }
    public static void onEvent(string eventId, string label) { }
    public static void onEvent(string eventId, Dictionary<string, string> map) { }
    public static void onEventDuration(string eventId, long duration) { }
    public static void onEventDuration(string eventId, string label, long duration) { }
    public static void onEventDuration(string eventId, Dictionary<string, string> map, long duration) { }
    public static void onEventBegin(string eventId) { }
    public static void onEventBegin(string eventId, Dictionary<string, string> map) { }
    public static void onEventBegin(string eventId, Dictionary<string, string> map, string flag) { }
    public static void onEventEnd(string eventId) { }
    public static void onEventEnd(string eventId, string flag) { }

    public static AndroidJavaObject dicToMap(Dictionary<string, string> map)
    {
        return null;
    }
}

public static class DCLevels
{
    public static void begin(string levelId) { }
    public static void complete(string levelId) { }
    public static void fail(string levelId, string failPoint) { }
}

public static class DCTask
{
    public static void begin(string taskId, DCTaskType type) { }
    public static void complete(string taskId) { }
    public static void fail(string taskId, string reason) { }
}

public static class DCItem
{
    public static void consume(string itemId, string itemType, int count, string reason) { }
    public static void get(string itemId, string itemType, int count, string reason) { }
    public static void buy(string itemId, string itemType, int count, double virtualCurrency, string currencyType, string consumePoint) { }
}

public static class DCCoin
{
    public static void setCoinNum(long total, string coinType) { }
    public static void lost(string reason, string coinType, long lost, long left) { }
    public static void gain(string reason, string coinType, long gain, long left) { }
}

public static class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType) { }
}

public static class DCCardsGame
{
    public static void play(string roomId, string roomType, string coinType, long lostOrGainCoin, long tax, long left) { }
    public static void lost(string roomId, string roomType, string coinType, long lost, long left) { }
    public static void gain(string roomId, string roomType, string coinType, long gain, long left) { }
}
