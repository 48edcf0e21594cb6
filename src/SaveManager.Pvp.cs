using System;

//PVP、基地、荣誉商店
public partial class SaveManager
{
    #region PVP

    public DateTime GetForTheLastTime(EN_MODETYPE type)
    {
        return GetDate("ForTheLastTime" + (int)type);
    }

    public void SaveForTheLastTime(EN_MODETYPE type, string time)
    {
        SetString("ForTheLastTime" + (int)type, time);
    }

    public int GetDanReward(int division)
    {
        return GetInt("DanReward" + division);
    }

    public void SaveDanReward(int division, int state)
    {
        SetInt("DanReward" + division, state);
    }

    //记录已领取的日排行奖励时间戳
    public void GetDayRankReward(int timestamp)
    {
        SetInt("DayRankReward", timestamp);
    }

    public int IsGotDayRankReward()
    {
        return GetInt("DayRankReward");
    }

    public void GetWeekRankReward(int timestamp)
    {
        SetInt("WeekRankReward", timestamp);
    }

    public int IsGotWeekRankReward()
    {
        return GetInt("WeekRankReward");
    }

    //积分奖励状态 0:未达成 1:可领取 2:已领取
    public void GetScoreReward(int id, int state)
    {
        SetInt("ScoreReward" + id, state);
    }

    public int IsGotScoreReward(int id)
    {
        return GetInt("ScoreReward" + id);
    }

    public int GetTodayVictoryNum()
    {
        return GetInt("TodayVictoryNum");
    }

    public void SaveTodayVictoryNum(int num)
    {
        SetInt("TodayVictoryNum", num);
    }

    public void SavePVPParticipationNum()
    {
        AddInt("PVPParticipationNum", 1);
    }

    public int LoadEnterPVPCount()
    {
        return GetInt("EnterPVPCount");
    }

    public void SaveEnterPVPCount(int count)
    {
        AddInt("EnterPVPCount", count);
    }

    public int GetPlayerDivision()
    {
        return GetInt("PlayerDivision");
    }

    public void SavePlayerDivision(int division)
    {
        SetInt("PlayerDivision", division);
    }

    #endregion

    #region 基地和荣誉商店

    public int GetBaseLevel()
    {
        return GetInt("BaseLevel");
    }

    public void SetBaseLevel(int level)
    {
        SetInt("BaseLevel", level);
    }

    public bool IsFirstEnterBase()
    {
        return !GetBool("EnteredBase");
    }

    public void SaveFirstEnterBase()
    {
        SetBool("EnteredBase", true);
    }

    public int GetHonorShopBuyNum(int goodsId)
    {
        return GetInt("HonorShopBuyNum" + goodsId);
    }

    public void SaveHonorShopBuyNum(int goodsId, int num)
    {
        SetInt("HonorShopBuyNum" + goodsId, num);
    }

    public DateTime GetResetHonorShopBuyNum()
    {
        return GetDate("ResetHonorShopBuyNum");
    }

    public void SaveResetHonorShopBuyNum(DateTime time)
    {
        SetDate("ResetHonorShopBuyNum", time);
    }

    #endregion
}
