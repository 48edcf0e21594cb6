/*
 * Keeps the summer event's state behind a lazily created static Internals instance. It fetches
 * check-in and turntable activity data from the server and flattens them into ObjectInfo reward
 * lists for the UI. Signed days and turntable cards are tracked through SaveManager, and each
 * sign-in raises the saved day count, stamps the time and adds one turn card. LuckDraw asks the
 * server for a jackpot, which GetAward turns into the prize to show, while GetAwardGridId and
 * GetTruthReward package that jackpot for other parts of the game. The getTest methods build fixed
 * reward lists without the server.
 */
using System;
using System.Security.Cryptography;
using pvp;
using System.Collections.Generic;
using BestHTTP;
using ProtoBuf;
using Network;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class SummerhappyMag : PopGiftManager
{

    private static SummerhappyMag internals;
    private pvp.CheckinInfo checkinInfo;

    /// <summary>
    /// This lazy getter, like the two below it, creates an empty object on first read, so callers
    /// never get null before data arrives.
    /// </summary>
    public pvp.CheckinInfo CheckinInfo
    {
        get
        {
            if (checkinInfo == null)
            {
                checkinInfo = new pvp.CheckinInfo();
            }
            return checkinInfo;
        }
        set { checkinInfo = value; }
    }

    private pvp.TurntableActiveInfo turntableActiveInfo;

    public pvp.TurntableActiveInfo TurntableActiveInfo
    {
        get
        {
            if (turntableActiveInfo == null)
            {
                turntableActiveInfo = new pvp.TurntableActiveInfo();
            }
            return turntableActiveInfo;
        }
        set { turntableActiveInfo = value; }
    }

    private pvp.JackpotGoodsInfo jockpot;

    public pvp.JackpotGoodsInfo Jockpot
    {
        get
        {
            if (jockpot == null)
            {
                jockpot = new pvp.JackpotGoodsInfo();
            }
            return jockpot;
        }
        set { jockpot = value; }
    }

    private GameDefine.GetTruthRewardInfo getTruthRewardstruct;


    /// <summary>
    /// Holds one entry per check-in day, in server order; its Count caps the signed-day number and
    /// decides whether signing is still possible.
    /// </summary>
    private List<GameDefine.ObjectInfo> SummerhappyInfo = new List<GameDefine.ObjectInfo>();
   
    private List<GameDefine.ObjectInfo> LuckTurnInfo = new List<GameDefine.ObjectInfo>();

    public GameObject m_Cavs;
    public Text m_RuleText;

    /// <summary>
    /// The ObscuredInt and ObscuredBool types from the anti-cheat library keep their values masked
    /// in memory but behave like int and bool. _signDay caches the last value read from or written
    /// to the save, and IsSetlastSign relies on that cache.
    /// </summary>
    ObscuredInt _signDay = 0;
    public ObscuredInt _isSignDay = 0;
    ObscuredBool m_isAccumulative = false;
    ObscuredInt _TurnChange = 0;

    List<int> m_lastLogininList;

    public bool IsInit;

    /// <summary>
    /// Lazily creates one shared instance; the setter allows it to be replaced.
    /// </summary>
    public static SummerhappyMag Internals
    {
        get
        {
            if (internals == null)
            {
                internals = new SummerhappyMag();
            }
            return internals;
        }
        set { internals = value; }
    }

    /// <summary>
    /// 测试用例
    /// </summary>
    /// <returns></returns>
    public List<GameDefine.ObjectInfo> getTestActSummerhappy()
    {
        SummerhappyInfo = new List<GameDefine.ObjectInfo>();
       
        // Test data: seven days of a fixed item with counts i+1, except index 4, which is a single
        // weapon.
        for (int i = 0; i < 7; i++)
        {
            int id;
            int num;
            GameDefine.EN_ObjectType type;
            if (i==4)
            {
                id = 1105;
                num = 1;
                type = GameDefine.EN_ObjectType.ObjectWeapen;
            }else
            {
                id = 8003;
                num = 1 * (i+1);
                type = GameDefine.EN_ObjectType.ObjectItem;
            }
            GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
            info.objectId = id;
            info.objectType = type;
            info.objectNum = num;
            SummerhappyInfo.Add(info);
        }
        return SummerhappyInfo;
    }
    public List<GameDefine.ObjectInfo> getTestActLuckTurn()
    {
        LuckTurnInfo = new List<GameDefine.ObjectInfo>();
        // Test data: eight turntable slots of gold with counts i+1, except index 4, which is a
        // single weapon.
        for (int i = 0; i < 8; i++)
        {
            int id;
            int num;
            GameDefine.EN_ObjectType type;
            if (i == 4)
            {
                id = 1105;
                num = 1;
                type = GameDefine.EN_ObjectType.ObjectWeapen;
            }
            else
            {
                id = 9999;
                num = 1 * (i + 1);
                type = GameDefine.EN_ObjectType.ObjectGold;
            }
            GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
            info.objectId = id;
            info.objectType = type;
            info.objectNum = num;
            LuckTurnInfo.Add(info);
        }
        return LuckTurnInfo;
    }

    /// <summary>
    /// 转盘卡加一张
    /// </summary>
    public void AddTurnChange()
    {
        // Each change is written straight to the save, so the count persists.
        _TurnChange++;
        SaveManager.Instance.saveTurnChange(_TurnChange);
    }
    /// <summary>
    /// 转盘卡减一张
    /// </summary>
    public void ReduceTurnChange()
    {
        _TurnChange--;
        // Clamped so that spending with no cards never saves a negative count.
        if (_TurnChange < 0)
        {
            _TurnChange = 0;
        }
        SaveManager.Instance.saveTurnChange(_TurnChange);
    }
    /// <summary>
    /// 读取转盘卡
    /// </summary>
    /// <returns></returns>
    public ObscuredInt LoadTurnChange()
    {
        ObscuredInt num = SaveManager.Instance.loadTurnChange();
        return num;
    }

    /// <summary>
    /// 读取签到天数
    /// </summary>
    /// <returns></returns>
    public ObscuredInt GetlastSignNum()
    {
        // Re-reads the saved count and clamps it to the number of reward days once the list is
        // loaded; for example, a saved 9 with 7 rewards returns 7, while an empty list leaves 9
        // unchanged.
        _signDay = SaveManager.Instance.GetSignInSystem();
        if (SummerhappyInfo.Count>0)
        {
            if (_signDay >= SummerhappyInfo.Count)
                _signDay = SummerhappyInfo.Count;
        }
       
        return _signDay;
    }

    public void SetlastSignNum(DateTime curTime)
    {
        // Reads from the save rather than the cache, increments the count, then saves both the new
        // count and curTime as text, and grants one turn card per sign-in.
        _signDay = SaveManager.Instance.GetSignInSystem();
        _signDay++;
        SaveManager.Instance.SaveSignInSystem(_signDay);
        SaveManager.Instance.SaveSignInSystemTime(curTime.ToString());
        AddTurnChange();
    }

    public bool IsSetlastSign(DateTime curTime)
    {
        
        DateTime lastTime = SaveManager.Instance.GetSignInSystemTime();
        int day = DateDiffDay(curTime, lastTime);
        // Uses the cached _signDay, so the result reflects the last GetlastSignNum or
        // SetlastSignNum call; it is true only if at least one day separates curTime from the
        // saved time and days remain to sign.
        if (day >= 1&& _signDay < SummerhappyInfo.Count)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Works like IsSetlastSign but ignores how many days are left, so the hint can still show
    /// after the last day.
    /// </summary>
    public bool IsHintlastSign(DateTime curTime)
    {
        DateTime lastTime = SaveManager.Instance.GetSignInSystemTime();
        int day = DateDiffDay(curTime, lastTime);
        if (day >= 1)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 判断转盘卡还在不在
    /// </summary>
    /// <returns></returns>
    public bool IsLoadTurnChange()
    {
        if (LoadTurnChange()>0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 夏日登陆的提示
    /// </summary>
    /// <returns></returns>
    public bool SummerhappyHint()
    {
        // Hint check for the event entry: it is true when a day has passed since the last sign-in
        // or when a turn card is held.
        if (IsHintlastSign((GlobalData.CurrentTime))|| IsLoadTurnChange())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A null response only logs, and only in debug builds or the Windows editor; the previous data
    /// is kept.
    /// </summary>
    void SetAccumulativeInfoCheckin(pvp.CheckinInfo info)
    {
        if (info != null)
        {
            CheckinInfo = info;
            OnSummerHappyActive();
        }
        else
        {
            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
                Debug.Log("pvp.CheckinInfo is Null!");
        }
    }
    void SetAccumulativeInfoTurnCard(pvp.TurntableActiveInfo info)
    {
        if (info != null)
        {
            TurntableActiveInfo = info;
            OnLuckTurnActive();
        }
        else
        {
            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
                Debug.Log("pvp.TurntableActiveInfo is Null!");
        }
    }
    private void OnSummerHappyActive()
    {
        // Only the first goods entry of each day is used as that day's reward.
        GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
        SummerhappyInfo.Clear();
        for (int i = 0; i < CheckinInfo.checkin_goods_info_list.Count; i++)
        {
            info.objectType = (GameDefine.EN_ObjectType)CheckinInfo.checkin_goods_info_list[i].goods_info_list[0].goods_type;
            info.objectId = CheckinInfo.checkin_goods_info_list[i].goods_info_list[0].goods_id;
            info.objectNum = CheckinInfo.checkin_goods_info_list[i].goods_info_list[0].goods_num;
            SummerhappyInfo.Add(info);
        }
    }

    private void OnLuckTurnActive()
    {
        GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
        LuckTurnInfo.Clear();

        // Adds one entry per jackpot slot, in server order.
        for (int i = 0; i < TurntableActiveInfo.jockpots.Count; i++)
        {
            info.objectId = TurntableActiveInfo.jockpots[i].goods_id;
            info.objectNum = TurntableActiveInfo.jockpots[i].goods_num;
            info.objectType = (GameDefine.EN_ObjectType)TurntableActiveInfo.jockpots[i].goods_type;
            LuckTurnInfo.Add(info);
        }
    }

    /// <summary>
    /// 获取夏天天奖励详细信息
    /// </summary>
    /// <returns></returns>
    public List<GameDefine.ObjectInfo> GetSummerHappyList()
    {
        return SummerhappyInfo;
    }
    /// <summary>
    /// 获取转盘信息
    /// </summary>
    /// <returns></returns>
    public List<GameDefine.ObjectInfo> GetLuckStructList()
    {
        return LuckTurnInfo;
    }

    public GameDefine.ObjectInfo GetAward()
    {
        
        GameDefine.ObjectInfo _AwardInfo = new GameDefine.ObjectInfo();
        _AwardInfo.objectId = Jockpot.goods_id;
        _AwardInfo.objectNum = Jockpot.goods_num;
        _AwardInfo.objectType = (GameDefine.EN_ObjectType)Jockpot.goods_type;
        // If the drawn prize is a weapon the player already owns (GetSameGun > 0), the repeated_*
        // fields replace it as the awarded prize.
        if (_AwardInfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen && GunDataManager.Instance.GetSameGun(_AwardInfo.objectId) > 0)
        {
            _AwardInfo.objectId = Jockpot.repeated_id;
            _AwardInfo.objectNum = Jockpot.repeated_num;
            _AwardInfo.objectType = (GameDefine.EN_ObjectType)Jockpot.repeated_type;
        }
        return _AwardInfo;
    }
    /// <summary>
    /// 测试传ID和typeID
    /// </summary>
    /// <param name="_InterimAward"></param>
    public void GetAwardGridId(GameDefine.ObjectInfo _InterimAward)
    {
        // Combines the last jackpot's grid id with the given award's id and type, and stores the
        // result as the turntable activity's RewardInfo.
        ObscuredInt id =  jockpot.grid_id;
        pvp.TurntableRewardInfo _award = new TurntableRewardInfo();
        _award.grid_id = id;
        _award.goods_id = _InterimAward.objectId;
        _award.goods_type = (int)_InterimAward.objectType;
        PopGiftManager.Internals.ActiveControls.GetActiveInfo(ActiveType.EnmActiveTypeTurnCard).RewardInfo = _award;
    }

    /// <summary>
    /// Builds the physical-prize notice from the last jackpot's picture and name, tagged with the
    /// turntable activity and its phone channel, for TruthRewardBoard.
    /// </summary>
    public GameDefine.GetTruthRewardInfo GetTruthReward()
    {
        getTruthRewardstruct = new GameDefine.GetTruthRewardInfo();
        getTruthRewardstruct.pic_id = jockpot.pic_id;
        getTruthRewardstruct.goods_name = jockpot.goods_name;
        getTruthRewardstruct.activeType = ActiveType.EnmActiveTypeTurnCard;
        getTruthRewardstruct.phone_Channel = GameDefine.PHONE_CHANNEL.p_SummerHappyLuckTurn;
        return getTruthRewardstruct;
    }


    public void GetActAccumulative(Callback _callback)
    {
        // The flag stops a second load from starting while one is in flight; each load chains two
        // requests, check-in first and then turntable.
        if (m_isAccumulative)
            return;
        m_isAccumulative = true;
        m_CurAccumulCallback = _callback;
        NetUtil.Instance.GetActivityState(this.OnActAccumulativeCheckin, 14, 2, true);
    }

    Callback m_CurAccumulCallback;
    void OnActAccumulativeCheckin(uint _cmd, byte[] _content)
    {
        // An undecodable reply reports NetLinkFailure and missing check-in info reports
        // ActiveNotOpen; only when check-in info is present does the code go on to request the
        // turntable data.
        pvp.GetActiveInfoRes info = Network.PackCodec.Deserialize<pvp.GetActiveInfoRes>(_content);
        if (info != null)
        {
            if (info.checkin_info != null)
            {
                SetAccumulativeInfoCheckin(info.checkin_info);
                NetUtil.Instance.GetActivityState(this.OnActAccumulativeTurnCard, 13, 2, true);
            }
            else
                m_CurAccumulCallback(ActiveNetStatus.ActiveNotOpen);
        }
        else
        {
            m_CurAccumulCallback(ActiveNetStatus.NetLinkFailure);
        }
        // Clears the busy flag whatever the outcome of this step.
        m_isAccumulative = false;
    }
    void OnActAccumulativeTurnCard(uint _cmd, byte[] _content)
    {
        pvp.GetActiveInfoRes info = Network.PackCodec.Deserialize<pvp.GetActiveInfoRes>(_content);
        if (info != null)
        {
            if (info.turntable_info != null)
            {
                // Successful is reported only after both parts are stored, so the caller sees
                // check-in and turntable data together.
                SetAccumulativeInfoTurnCard(info.turntable_info);
                m_CurAccumulCallback(ActiveNetStatus.Successful);
            }
            else
                m_CurAccumulCallback(ActiveNetStatus.ActiveNotOpen);
        }
        else
        {
            m_CurAccumulCallback(ActiveNetStatus.NetLinkFailure);
        }

        m_isAccumulative = false;
    }

    bool m_isGetLuckDrawProcess = false;

    Callback m_CurLuckDrawback;
    public void LuckDraw(Callback _Callback)
    {
        // Draws are ignored while one is pending; OnLuckDraw clears the flag.
        if (m_isGetLuckDrawProcess)
            return;
        m_isGetLuckDrawProcess = true;
        m_CurLuckDrawback = _Callback;

        uint cmd = 100068;
        pvp.CSLuckDrawReq info = new pvp.CSLuckDrawReq();
        info.machine_code = FunctionSwitch.UID;
        // The request carries the device id and the turntable activity's id from PopGiftManager.
        info.active_id = (int)PopGiftManager.Internals.ActiveControls.GetActiveInfo(ActiveType.EnmActiveTypeTurnCard).m_active_id;
        info.active_type = EnmActiveType.EnmActiveTypeTurnCard;
        HttpUtility.Instance.HttpRequest(2, false, true, cmd, info,OnLuckDraw);
    }

    public void OnLuckDraw(uint _cmd, byte[] _content)
    {
        pvp.CSLuckRrawRes info = Network.PackCodec.Deserialize<pvp.CSLuckRrawRes>(_content);
        // Status 0 stores the jackpot for GetAward and reports Successful; a null reply or a
        // non-zero status reports NetLinkFailure.
        if (info != null && info.status == 0)
        {
            if (info.status == 0)
            {
                Jockpot = info.jockpot;
                m_CurLuckDrawback(ActiveNetStatus.Successful);
            }
            else
                m_CurLuckDrawback(ActiveNetStatus.IntegralAnomaly);
        }
        else
            m_CurLuckDrawback(ActiveNetStatus.NetLinkFailure);

        m_isGetLuckDrawProcess = false;
    }
}
