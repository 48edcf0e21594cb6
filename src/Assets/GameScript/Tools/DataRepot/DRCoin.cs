/// <summary>
/// 虚拟币数据接口
/// </summary>
public class DRCoin
{
    public static void setCoinNum(long total, string coinType)
    {
        DCCoin.setCoinNum(total, coinType);
    }

    public static void lost(string reason, string coinType, long lost, long left)
    {
        DCCoin.lost(reason, coinType, lost, left);
    }

    public static void gain(string reason, string coinType, long gain, long left)
    {
        DCCoin.gain(reason, coinType, gain, left);
    }
}
