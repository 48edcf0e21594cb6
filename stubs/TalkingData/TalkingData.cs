// Stand-in for the TalkingData game analytics SDK (TalkingDataAgent, TDGA*): plain replacement, nothing is sent.
public class TDGAAccount
{
    public int Level { get; private set; }
    public string GameServer { get; private set; } = string.Empty;

    public void SetLevel(int level)
    {
        Level = level;
    }

    public void SetGameServer(string gameServer)
    {
        GameServer = gameServer ?? string.Empty;
    }
}

public class TalkingDataAgent
{
    static readonly TalkingDataAgent s_instance = new TalkingDataAgent();

    public TDGAAccount Account { get; } = new TDGAAccount();

    public static TalkingDataAgent getInstance()
    {
        return s_instance;
    }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) { }
    public static void OnCompleted(string missionId) { }
    public static void OnFailed(string missionId, string cause) { }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { }
    public static void OnUse(string item, int itemNumber) { }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) { }
    public static void OnChargeSuccess(string orderId) { }
    public static void OnReward(double virtualCurrencyAmount, string reason) { }
}
