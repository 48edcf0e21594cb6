using System;
using System.Collections.Generic;
using UnityEngine;

//签到、在线奖励、运营活动
public partial class SaveManager
{
    //转盘活动每天的免费次数
    private const int TURN_ACT_DAILY = 1;

    //在线奖励需要的在线秒数
    public int[] m_onlineCondition = { 300, 600, 1200, 1800, 3600 };

    //在线奖励状态 1:计时中 2:可领取 3:已领取
    private int[] m_onlineStates;
    private float m_onlineSaved;
    private float m_onlineMark;

    #region 在线奖励

    public int[] OnlineStates
    {
        get
        {
            if (m_onlineStates == null)
            {
                LoadOnlineData();
            }
            RefreshOnlineStates();
            return m_onlineStates;
        }
    }

    public float OnlineTime
    {
        get
        {
            if (m_onlineStates == null)
            {
                LoadOnlineData();
            }
            return m_onlineSaved + Time.time - m_onlineMark;
        }
    }

    public void LoadOnlineData()
    {
        m_onlineStates = new int[m_onlineCondition.Length];
        m_onlineSaved = 0f;
        m_onlineMark = Time.time;
        if (GetDate("OnlineDate").Date == DateTime.Now.Date)
        {
            int[] states = GetInts("OnlineStates");
            Array.Copy(states, m_onlineStates, Math.Min(states.Length, m_onlineStates.Length));
            m_onlineSaved = GetFloat("OnlineTime");
        }
        for (int i = 0; i < m_onlineStates.Length; i++)
        {
            m_onlineStates[i] = Math.Max(1, m_onlineStates[i]);
        }
    }

    public void SaveOnlineData()
    {
        SetInts("OnlineStates", OnlineStates);
        SetDate("OnlineDate", DateTime.Now);
        SetFloat("OnlineTime", OnlineTime);
    }

    public void SetOnlineStates(int index, int state)
    {
        OnlineStates[index] = state;
        SaveOnlineData();
    }

    private void RefreshOnlineStates()
    {
        for (int i = 0; i < m_onlineStates.Length; i++)
        {
            if (m_onlineStates[i] == 1 && OnlineTime >= m_onlineCondition[i])
            {
                m_onlineStates[i] = 2;
            }
        }
    }

    #endregion

    #region 签到

    public int GetAttendanceMonthDay()
    {
        return GetInt("attendanceMonthDays");
    }

    public void SaveAttMonthDay()
    {
        SetInt("attendanceMonthDays", GetAttendanceMonthDay());
    }

    public void AttendanceMonthDayClear()
    {
        SetInt("attendanceMonthDays", 0);
    }

    public int GetLastDays()
    {
        return GetInt("lastDay");
    }

    public void SetLastDays(int day)
    {
        SetInt("lastDay", day);
    }

    public int GetLastMonth()
    {
        return GetInt("lastMonth");
    }

    public void SetLastMonth(int month)
    {
        SetInt("lastMonth", month);
    }

    public int GetLastYear()
    {
        return GetInt("lastYear");
    }

    public void SetLastYear(int year)
    {
        SetInt("lastYear", year);
    }

    //今天已经月签到
    public bool IsAttToday()
    {
        DateTime now = DateTime.Now;
        return GetLastYear() == now.Year && GetLastMonth() == now.Month && GetLastDays() == now.Day;
    }

    //七日签到进度: 签到天数、当天是否已领、上次签到日期、第2/7天武器和第3天角色是否已换成替代奖励
    public void loadSignInDate()
    {
        int[] v = new int[8];
        int[] saved = GetInts("SignIn");
        Array.Copy(saved, v, Math.Min(saved.Length, v.Length));
        SignInManager.m_signDay = v[0];
        SignInManager.m_isSignDay = v[1];
        SignInManager.m_lastYear = v[2];
        SignInManager.m_lastMonth = v[3];
        SignInManager.m_lastDay = v[4];
        SignInManager.m_isDay2HaveWpn = v[5];
        SignInManager.m_isDay7HaveWpn = v[6];
        SignInManager.m_isDay3HaveModel = v[7];
    }

    public void saveSignInDate()
    {
        SetInts("SignIn", new int[] { SignInManager.m_signDay, SignInManager.m_isSignDay, SignInManager.m_lastYear,
            SignInManager.m_lastMonth, SignInManager.m_lastDay, SignInManager.m_isDay2HaveWpn,
            SignInManager.m_isDay7HaveWpn, SignInManager.m_isDay3HaveModel });
    }

    //今天已领取签到奖励
    public void SetSignInToday()
    {
        SetDate("SignInDate", DateTime.Now);
    }

    public bool GetSignInToday()
    {
        return GetDate("SignInDate").Date == DateTime.Now.Date;
    }

    //清空签到进度, 从第一天重新签到
    public void ClearSignInDate()
    {
        Delete("SignIn");
        Delete("SignInDate");
        loadSignInDate();
    }

    public void SignInSystemInitData()
    {
        SetInt("SignInSystem", 0);
        Delete("SignInSystemTime");
    }

    public int GetSignInSystem()
    {
        return GetInt("SignInSystem");
    }

    public void SaveSignInSystem(int day)
    {
        SetInt("SignInSystem", day);
    }

    public DateTime GetSignInSystemTime()
    {
        return GetDate("SignInSystemTime");
    }

    public void SaveSignInSystemTime(string time)
    {
        SetString("SignInSystemTime", time);
    }

    public int loadTurnChange()
    {
        return GetInt("TurnChange");
    }

    public void saveTurnChange(int num)
    {
        SetInt("TurnChange", num);
    }

    public DateTime GetLastLogin1AwardDate()
    {
        return GetDate("LastLogin1AwardDate");
    }

    public void SaveLastLogin1AwardDate(DateTime date)
    {
        SetDate("LastLogin1AwardDate", date);
    }

    public DateTime getLastGetVipAwardDate()
    {
        return GetDate("LastGetVipAwardDate");
    }

    public void saveLastGetVipAwardDate(DateTime date)
    {
        SetDate("LastGetVipAwardDate", date);
    }

    #endregion

    #region 活动通用

    public int GetActiveId()
    {
        return GetInt("ActiveId");
    }

    public void SaveActiveId(int id)
    {
        SetInt("ActiveId", id);
    }

    public int LoadActiveID(PopGiftManager.ActiveType type)
    {
        return GetInt("ActiveID" + (int)type);
    }

    public void SaveActiveID(PopGiftManager.ActiveType type, int id)
    {
        SetInt("ActiveID" + (int)type, id);
    }

    public int LoadActiveFightNum(PopGiftManager.ActiveType type)
    {
        return GetInt("ActiveFightNum" + (int)type);
    }

    public void SaveActiveFightNum(PopGiftManager.ActiveType type, int num)
    {
        SetInt("ActiveFightNum" + (int)type, num);
    }

    public int LoadActiveScore(PopGiftManager.ActiveType type)
    {
        return GetInt("ActiveScore" + (int)type);
    }

    public void SaveActiveScore(PopGiftManager.ActiveType type, int score)
    {
        SetInt("ActiveScore" + (int)type, score);
    }

    //没有选过手机时为-1
    public int LoadActiveMobilephoneID(PopGiftManager.ActiveType type)
    {
        return PlayerPrefs.GetInt("ActiveMobilephone" + (int)type, -1);
    }

    public void SaveActiveMobilephoneID(PopGiftManager.ActiveType type, int phone)
    {
        SetInt("ActiveMobilephone" + (int)type, phone);
    }

    public int GetAccumulativeID()
    {
        return GetInt("AccumulativeID");
    }

    public void SaveAccumulativeID(int id)
    {
        SetInt("AccumulativeID", id);
    }

    public float GetAccumulativeMoney()
    {
        return GetFloat("AccumulativeMoney");
    }

    public void SaveAccumulativeMoney(float money)
    {
        SetFloat("AccumulativeMoney", money);
    }

    //该档位的累充奖励已领取
    public bool GetAccumulativePrize(int money)
    {
        return GetBool("AccumulativePrize" + money);
    }

    public void SaveAccumulativePrize(int money)
    {
        SetBool("AccumulativePrize" + money, true);
    }

    public void InitAccumulativePrize(int money)
    {
        SetBool("AccumulativePrize" + money, false);
    }

    public int GetCollectActID()
    {
        return GetInt("CollectActID");
    }

    public void SaveCollectActID(int id)
    {
        SetInt("CollectActID", id);
    }

    public int GetCollectID()
    {
        return GetInt("CollectID");
    }

    public void SaveCollectID(int id)
    {
        SetInt("CollectID", id);
    }

    public int GetCollectDropID()
    {
        return GetInt("CollectDropID");
    }

    public void SaveCollectDropID(int id)
    {
        SetInt("CollectDropID", id);
    }

    public string GetCollectDropIDRange()
    {
        return GetString("CollectDropIDRange");
    }

    public void SaveCollectDropIDRange(string range)
    {
        SetString("CollectDropIDRange", range);
    }

    public List<int> GetCollectDropIDRangeList()
    {
        return new List<int>(GetInts("CollectDropIDRange"));
    }

    public int GetLuckyValue(int type)
    {
        return GetInt("LuckyValue" + type);
    }

    public void SaveLuckyValue(int type, int value)
    {
        AddInt("LuckyValue" + type, value);
    }

    public void ResetLuckValue(int type)
    {
        SetInt("LuckyValue" + type, 0);
    }

    public int LoadNextLuckyStart()
    {
        return GetInt("NextLuckyStart");
    }

    public void SaveNextLuckyStart(int value)
    {
        SetInt("NextLuckyStart", value);
    }

    public DateTime LoadNextLuckyTime()
    {
        return GetDate("NextLuckyTime");
    }

    public void SaveNextLuckyTime(DateTime time)
    {
        SetDate("NextLuckyTime", time);
    }

    public bool LoadNextLuckyTimeState()
    {
        return GetBool("NextLuckyTimeState");
    }

    public void SaveNextLuckyTimeState()
    {
        SetBool("NextLuckyTimeState", true);
    }

    public int GetTurnActID()
    {
        return GetInt("TurnActID");
    }

    public void SaveTurnActID(int id)
    {
        SetInt("TurnActID", id);
    }

    public int GetTurnActCount()
    {
        return GetInt("TurnActCount");
    }

    public void DeductTurnActCount()
    {
        AddInt("TurnActCount", -1);
    }

    public DateTime GetTurnActCurDay()
    {
        return GetDate("TurnActCurDay");
    }

    //新的一天: 恢复免费次数
    public void ResetTurnActDay()
    {
        SetDate("TurnActCurDay", DateTime.Now);
        SetInt("TurnActCount", TURN_ACT_DAILY);
    }

    #endregion

    #region 月卡

    public int GetCommonCmcc()
    {
        return GetInt("CommonCmcc");
    }

    public void SaveCommonCmcc(int value)
    {
        SetInt("CommonCmcc", value);
    }

    public int GetSupremacyCmcc()
    {
        return GetInt("SupremacyCmcc");
    }

    public void SaveSupremacyCmcc(int value)
    {
        SetInt("SupremacyCmcc", value);
    }

    public int GetSaveCtcc()
    {
        return GetInt("Ctcc");
    }

    public void SaveCtcc(int value)
    {
        SetInt("Ctcc", value);
    }

    public int GetCucc()
    {
        return GetInt("Cucc");
    }

    public void SaveCucc(int value)
    {
        SetInt("Cucc", value);
    }

    public DateTime GetCommonCmccReceive()
    {
        return GetDate("CommonCmccReceive");
    }

    public void SaveCommoncmccReceive(string time)
    {
        SetString("CommonCmccReceive", time);
    }

    public DateTime GetSupremacyCmccR()
    {
        return GetDate("SupremacyCmccReceive");
    }

    public void SaveSupremacycmccR(string time)
    {
        SetString("SupremacyCmccReceive", time);
    }

    public DateTime GetCtccR()
    {
        return GetDate("CtccReceive");
    }

    public void SaveCtccR(string time)
    {
        SetString("CtccReceive", time);
    }

    public DateTime GetCuccR()
    {
        return GetDate("CuccReceive");
    }

    public void SaveCuccR(string time)
    {
        SetString("CuccReceive", time);
    }

    #endregion

    #region 节日活动

    public int GetCatDogScore()
    {
        return GetInt("CatDogScore");
    }

    public void SaveCatDogScore(int score)
    {
        AddInt("CatDogScore", score);
    }

    public void ResetCatDogScore()
    {
        SetInt("CatDogScore", 0);
    }

    public void SaveCatDogPhone(string phone)
    {
        SetString("CatDogPhone", phone);
    }

    public bool GetChristmasExchange(int id)
    {
        return !GetBool("ChristmasExchange" + id);
    }

    public void SetChristmasExchange(int id)
    {
        SetBool("ChristmasExchange" + id, true);
    }

    public bool GetChristmasIphone()
    {
        return GetBool("ChristmasIphone");
    }

    public void SetChristmasIphone()
    {
        SetBool("ChristmasIphone", true);
    }

    public bool GetNewYearShopExchange(int id)
    {
        return !GetBool("NewYearShopExchange" + id);
    }

    public void SetNewYearShopExchange(int id)
    {
        SetBool("NewYearShopExchange" + id, true);
    }

    public bool GetNewYearsIphone()
    {
        return GetBool("NewYearsIphone");
    }

    public void SetNewYearsIphone()
    {
        SetBool("NewYearsIphone", true);
    }

    public int GetDrawButtonTotal()
    {
        return GetInt("DrawButtonTotal");
    }

    public void SaveDrawButtonTotal(int num)
    {
        AddInt("DrawButtonTotal", num);
    }

    public void ResetDrawButtonTotal()
    {
        SetInt("DrawButtonTotal", 0);
    }

    public void SaveDrawButtonDiamond()
    {
        AddInt("DrawButtonDiamond", 1);
    }

    public void ResetDrawButtonDiamond()
    {
        SetInt("DrawButtonDiamond", 0);
    }

    public int GetInDicPos()
    {
        return GetInt("InDicPos");
    }

    public void SaveInDicPos(int pos)
    {
        SetInt("InDicPos", pos);
    }

    public void ResetInDicPos()
    {
        SetInt("InDicPos", 0);
    }

    public int GetOutDicePos()
    {
        return GetInt("OutDicePos");
    }

    public void SaveOutDicePos(int pos)
    {
        SetInt("OutDicePos", pos);
    }

    public void ResetOutDicePos()
    {
        SetInt("OutDicePos", 0);
    }

    public bool GetIsOut()
    {
        return GetBool("IsOut");
    }

    public void SaveIsOut(int isOut)
    {
        SetInt("IsOut", isOut);
    }

    public void ResetGetisOut()
    {
        SetInt("IsOut", 0);
    }

    public bool GetTrunsReward(int id)
    {
        return GetBool("TrunsReward" + id);
    }

    public void SaveTrunsReward(bool got, int id)
    {
        SetBool("TrunsReward" + id, got);
    }

    public DateTime GetNYLastDrawTime()
    {
        return GetDate("NYDrawTime");
    }

    public void SaveNYDrawTime(string time)
    {
        SetString("NYDrawTime", time);
    }

    public bool GetMidAutunm(int id)
    {
        return !GetBool("MidAutunm" + id);
    }

    public void SetMidAutunm(int id)
    {
        SetBool("MidAutunm" + id, true);
    }

    public DateTime GetMoonCakeTime()
    {
        return GetDate("MoonCakeTime");
    }

    public void SaveMoonCakeTime(string time)
    {
        SetString("MoonCakeTime", time);
    }

    public void ResetMoonCakeTime()
    {
        Delete("MoonCakeTime");
    }

    public int GetMoonNum()
    {
        return GetInt("MoonNum");
    }

    public void SaveMoonNum(int num)
    {
        AddInt("MoonNum", num);
    }

    public void ResetMoonNum()
    {
        SetInt("MoonNum", 0);
    }

    public int GetPassThroughNum()
    {
        return GetInt("PassThroughNum");
    }

    public void SavePassThroughNum(int num)
    {
        AddInt("PassThroughNum", num);
    }

    public int GetPassThroughTotal()
    {
        return GetInt("PassThroughTotal");
    }

    public void SavePassThroughTotal(int num)
    {
        AddInt("PassThroughTotal", num);
    }

    public int GetMaxChapter()
    {
        return GetInt("MaxChapter");
    }

    public void SaveMaxChapter(int chapter)
    {
        SetInt("MaxChapter", chapter);
    }

    public DateTime GetNewPassThroughTime()
    {
        return GetDate("NewPassThroughTime");
    }

    public void SetNewPassThroughTime(string time)
    {
        SetString("NewPassThroughTime", time);
    }

    public bool GetReadMaxLevel()
    {
        return GetBool("ReadMaxLevel");
    }

    public void SaveReadMaxLevel(bool read)
    {
        SetBool("ReadMaxLevel", read);
    }

    public int GetSecondAReward()
    {
        return GetInt("SecondAReward");
    }

    public void SaveSecondAReward(int num)
    {
        AddInt("SecondAReward", num);
    }

    public int GetSecondResetTime()
    {
        return GetInt("SecondResetTime");
    }

    public void SaveSecondAResetTime(int value)
    {
        SetInt("SecondResetTime", value);
    }

    public bool GetSecondAnniversaryReadTimeBool()
    {
        return GetBool("SecondReadTime");
    }

    public void SaveSecondAnniversaryReadTimeBool(int value)
    {
        SetInt("SecondReadTime", value);
    }

    public DateTime GetSecondCountDownTime()
    {
        return GetDate("SecondCountDownTime");
    }

    public void SaveSecondCountDownTime(string time)
    {
        SetString("SecondCountDownTime", time);
    }

    public bool GetSecondTimeOutBool()
    {
        return GetBool("SecondTimeOut");
    }

    public void SaveSecondTimeOutBool(int value)
    {
        SetInt("SecondTimeOut", value);
    }

    public DateTime GetSeventhTime()
    {
        return GetDate("SeventhTime");
    }

    public void SaveSeventhTime(string time)
    {
        SetString("SeventhTime", time);
    }

    public DateTime GetSingleSeventheveningTime()
    {
        return GetDate("SeventhSingleDogTime");
    }

    public void SaveSeventheveningSingleDogTime(string time)
    {
        SetString("SeventhSingleDogTime", time);
    }

    public DateTime GetallLifeSeventheveningTime()
    {
        return GetDate("SeventhAllLifeTime");
    }

    public void SaveSeventheveningallLifeTime(string time)
    {
        SetString("SeventhAllLifeTime", time);
    }

    #endregion

    #region 红包和渠道活动

    public int GetDiamondRedPocket()
    {
        return GetInt("DiamondRedPocket");
    }

    public void SetDiamondRedPocket(int num)
    {
        SetInt("DiamondRedPocket", num);
    }

    public int GetFreeRedPocket()
    {
        return GetInt("FreeRedPocket");
    }

    public void SetFreeRedPocket(int num)
    {
        SetInt("FreeRedPocket", num);
    }

    public bool GetRedPocketIsOnce()
    {
        return GetBool("RedPocketIsOnce");
    }

    public void SetRedPocketIsOnce(int value)
    {
        SetInt("RedPocketIsOnce", value);
    }

    public bool GetRedPocketIsOpenFree()
    {
        return GetBool("RedPocketIsOpenFree");
    }

    public void SetRedPocketIsOpenFree(int value)
    {
        SetInt("RedPocketIsOpenFree", value);
    }

    public DateTime GetRedPocketTime()
    {
        return GetDate("RedPocketTime");
    }

    public void SaveRedPocketTime(string time)
    {
        SetString("RedPocketTime", time);
    }

    public string GetQQtTime()
    {
        return GetString("QQTime");
    }

    public void SaveQQTime(string time)
    {
        SetString("QQTime", time);
    }

    public bool IsQQExchanged()
    {
        return GetBool("QQExchanged");
    }

    public void SaveQQ(int value)
    {
        SetInt("QQExchanged", value);
    }

    public bool IsXuanWuDrew()
    {
        return GetBool("XuanWuDraw");
    }

    public void SaveXuanWuDraw()
    {
        SetBool("XuanWuDraw", true);
    }

    public bool IsAdventureDrew()
    {
        return GetBool("AdventureDraw");
    }

    public void SaveAdventureDraw()
    {
        SetBool("AdventureDraw", true);
    }

    public bool GetGuMiVideo()
    {
        return GetBool("GuMiVideo");
    }

    public void SetGuMiVideo(bool downLoad)
    {
        SetBool("GuMiVideo", downLoad);
    }

    public bool GetIsGetReward()
    {
        return GetBool("GuMiReward");
    }

    public void SetIsGetReward(bool got)
    {
        SetBool("GuMiReward", got);
    }

    #endregion
}
