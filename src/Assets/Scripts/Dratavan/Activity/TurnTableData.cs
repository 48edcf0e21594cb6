using System.Collections.Generic;

public class TurnTableData
{
    public int Type;
    public string NickName;
    public List<LotteryData> Lotteries = new List<LotteryData>();
    public List<LuckBoxData> LuckBoxs = new List<LuckBoxData>();
    public GameDefine.ObjectInfo[] NeedObjs;
}
