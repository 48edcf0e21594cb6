/// <summary>
/// 棋牌类游戏电子资金流动接口。
/// 棋牌类游戏的特点，使用标准的DCEvent的相关API是无法完整记录的，因此建议使用棋牌类游戏专用数据收集接口来统计相关的游戏数据。
/// 游戏过程中，特殊玩法带来的电子资金变化均属于电子资金流动的范畴，特殊玩法的举例，如棋牌游戏中发生的吃、碰、抢庄、开杠、打赏、搓牌等行为；捕鱼类游戏中的跳转盘、鱼潮、拆弹、彩蛋等行为。
/// 实际处理时此类为单例模式。
/// 在调用DRSDK.Init()之前调用下面的方法无效。
/// </summary>
public class DRCardsGame
{
    /// <summary>
    /// 上报玩家的游戏结果，确切表示为在某场牌局中盈亏情况。以盈利10个金币为例，传入参数时的调用方式为onResult(roomId, roomType, coinType, 10, tax, left)
    /// </summary>
    /// <param name="roomId">游戏房间ID</param>
    /// <param name="roomType">游戏房间类型</param>
    /// <param name="coinType">资金类型</param>
    /// <param name="lostOrGainCoin">玩家在该局输赢了多少</param>
    /// <param name="tax">游戏税</param>
    /// <param name="left">玩家当前房间还有多少资金</param>
    public static void play(string roomId, string roomType, string coinType, long lostOrGainCoin, long tax, long left)
    {
        DCCardsGame.play(roomId, roomType, coinType, lostOrGainCoin, tax, left);
    }

    /// <summary>
    /// 上报玩家的游戏输掉的资金总额，如十个金币
    /// onLoseResult(roomId, roomType, coinType, 10, tax, left)
    /// </summary>
    /// <param name="roomId">游戏房间ID</param>
    /// <param name="roomType">游戏房间类型</param>
    /// <param name="coinType">资金类型</param>
    /// <param name="lost">玩家赌局输掉多少</param>
    /// <param name="left">玩家现在还有多少资金</param>
    public static void lost(string roomId, string roomType, string coinType, long lost, long left)
    {
        DCCardsGame.lost(roomId, roomType, coinType, lost, left);
    }

    /// <summary>
    /// 上报玩家的游戏赢取的资金总额，如十个金币
    /// onWinResult(roomId, roomType, coinType, 10, tax, left)
    /// </summary>
    /// <param name="roomId">游戏房间ID</param>
    /// <param name="roomType">游戏房间类型</param>
    /// <param name="coinType">资金类型</param>
    /// <param name="gain">赢取的资金总数</param>
    /// <param name="left">玩家现在还有多少资金</param>
    public static void gain(string roomId, string roomType, string coinType, long gain, long left)
    {
        DCCardsGame.gain(roomId, roomType, coinType, gain, left);
    }
}
