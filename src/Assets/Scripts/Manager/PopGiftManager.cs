/*
 * Tracks server-driven game activities and their ranking boards, and wraps the HTTP calls that
 * load activity control data, query rankings, upload scores, claim rewards and fetch server time.
 * GetActiveControl must succeed first: it fills ActiveControls, and every later check reads it
 * (IsActiveOpen, IsActiveShow, the id sent with each ranking request). Per-ranking score and fight
 * counts live in ActiveQueryRank objects but are persisted through SaveManager, keyed by the
 * activity type. The control, query, upload and reward requests share one busy flag, so only one
 * of them is in flight at a time, and each stores its callback and type in fields that its
 * response handler reads back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;

public class PopGiftManager
{
    /// <summary>
    /// Lazily created singleton instance; the setter on Internals can replace it, and the next read
    /// after setting null builds a fresh manager with empty state.
    /// </summary>
    private static PopGiftManager internals = null;

    static public PopGiftManager Internals
    {
        get
        {
            if (internals == null)
            {
                internals = new PopGiftManager();
            }
            return PopGiftManager.internals;
        }

        set { PopGiftManager.internals = value; }
    }

    //存储排行活动
    private Dictionary<EnmRankType, ActiveQueryRank> m_ActiveQueryRanks_Dic = null;
    public Dictionary<EnmRankType, ActiveQueryRank> ActiveQueryRanks
    {
        get {
            if (m_ActiveQueryRanks_Dic == null)
            {
                m_ActiveQueryRanks_Dic = new Dictionary<EnmRankType, ActiveQueryRank>();
            }
            return m_ActiveQueryRanks_Dic;
        }

        set { m_ActiveQueryRanks_Dic = value; }
    }

    /// <summary>
    /// Shared fallback for rank types with no entry; its m_IsInit stays false unless some caller
    /// writes to it, so the score and fight getters below return 0 and their setters do nothing for
    /// such types.
    /// </summary>
    private ActiveQueryRank TemporaryActq = new ActiveQueryRank();
    public ActiveQueryRank GetActiveQueryRanks(EnmRankType _activeType)
    {
        if (ActiveQueryRanks.ContainsKey(_activeType))
        {
            return ActiveQueryRanks[_activeType];
        }
        else
        {
            return TemporaryActq;
        }
    }

    /// <summary>
    /// Returns 0 until a ranking query has initialized the entry; otherwise the score is reread
    /// from SaveManager on every access.
    /// </summary>
    public ObscuredInt GetTotalScore(EnmRankType _activeType)
    {
        if (GetActiveQueryRanks(_activeType).m_IsInit)
        {
            return GetActiveQueryRanks(_activeType)._TotalScore;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Adds Score to the saved running total, then uploads at once with a no-op callback. Example:
    /// saved 0, Score 30 gives saved 30 and an upload of 30; a successful upload then zeroes it.
    /// The upload is attempted even when the entry is not initialized and nothing was added.
    /// </summary>
    public void SetTotalScore(EnmRankType _activeType, ObscuredInt Score)
    {
        if (GetActiveQueryRanks(_activeType).m_IsInit)
        {
            GetActiveQueryRanks(_activeType)._TotalScore += Score;
        }
        UploadRankScore(_activeType, (ActiveNetStatus status) => { });
    }
    public ObscuredInt GetTotalFightNum(EnmRankType _activeType)
    {
        if (GetActiveQueryRanks(_activeType).m_IsInit)
        {
            return GetActiveQueryRanks(_activeType)._TotalFightNum;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Increments the fight count by one through the _TotalFightNum setter, which also persists it;
    /// no upload is made here.
    /// </summary>
    public void SetTotalFightNum(EnmRankType _activeType)
    {
        if (GetActiveQueryRanks(_activeType).m_IsInit)
        {
            GetActiveQueryRanks(_activeType)._TotalFightNum += 1;
        }
    }

    /// <summary>
    /// These three overloads only translate a game mode to its rank type; modes without a ranking
    /// map to EnmRankTypeInit, whose activity type is EnmActiveTypeInit.
    /// </summary>
    public void GetQueryRank(EN_MODETYPE _activeType, bool is_detail, Callback _demandCallback)
    {
        GetQueryRank(ModeToRank(_activeType), is_detail, _demandCallback);
    }
    public void UploadRankScore(EN_MODETYPE _activeType, Callback _Callback)
    {
        UploadRankScore(ModeToRank(_activeType), _Callback);
    }
    public void GetRankReward(EN_MODETYPE _activeType, Callback _Callback)
    {
        GetRankReward(ModeToRank(_activeType), _Callback);
    }
    
    /// <summary>
    /// Four outcomes: NetLinkFailure when control data has never loaded; Successful when state is 1
    /// and the device clock is inside the open window; Receive when state is 3 and inside the
    /// reward window; ActiveNotOpen otherwise, including unknown types, whose fallback info has
    /// state -1.
    /// </summary>
    public ActiveNetStatus IsActiveOpen(ActiveType types)
    {
        if (ActiveControls.m_IsActiveControl)
        {
            if (ActiveControls.GetActiveInfo(types).m_state == 1 && ActiveControls.GetActiveInfo(types).IsInOpen())
            {
                return ActiveNetStatus.Successful;
            }
            else if (ActiveControls.GetActiveInfo(types).m_state == 3 && ActiveControls.GetActiveInfo(types).IsInReward())
            {
                return ActiveNetStatus.Receive;
            }
            else
            {
                return ActiveNetStatus.ActiveNotOpen;
            }
        }
        else
        {
            return ActiveNetStatus.NetLinkFailure;
        }
    }

    /// <summary>
    /// Needs both control data loaded with state 1 (b1) and the type listed in the switch (b2).
    /// Unlike IsActiveOpen, no time window is checked. If control data never loaded, b1 stays false
    /// and the result is false.
    /// </summary>
    public bool IsActiveShow(ActiveType types)
    {
        bool b1 = false;
        bool b2 = false;
        if (ActiveControls.m_IsActiveControl)
        {
            if (ActiveControls.GetActiveInfo(types).m_state == 1)
            {
                b1 = true;
            }
            else
            {
                return false;
            }
        }
        // Types not listed here, such as EnmActivePvp, EnmActiveTypeChristmas,
        // EnmActiveTypeSurvivalMode and EnmActiveBossCLGRank, leave b2 false and are never shown
        // by this method.
        switch (types)
        {
            case ActiveType.EnmActiveTypeCollect:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeTurntable:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeGold:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeDiamonds:
                b2 = true;
                break;
            case ActiveType.EnmActiveBigBattle:
                b2 = true;
                break;
            case ActiveType.EnmActivePhoneRateBox:
                // Visibility for this type also depends on another manager's own open check.
                b2 = NextLuckyMag.Instances.IsOpen();
                break;
            case ActiveType.EnmActiveTypeHuaFei:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeFixLuckDraw:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeFinancial:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeRecharge:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeGunLuckDraw:
                // Visibility for this type also depends on FirearmsLotteryMag reporting something
                // available.
                b2 = FirearmsLotteryMag.Internals.Ishave();
                break;
            case ActiveType.EnmActiveTypeTurnCard:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeCheckin:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeChineseValentine:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeEmergencyNotice:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeNewCollect:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypePassThrough:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeNewYearDay:
                b2 = true;
                break;
            case ActiveType.EnmChargingPointMonthlyCard:
                b2 = true;
                break;
            case ActiveType.EnmActiveType2thAnniversary:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeRedPacket:
                b2 = true;
                break;
            case ActiveType.EnmActiveTypeMiGuVideo:
                b2 = true;
                break;
        }
        return b1 && b2;
    }

    /// <summary>
    /// Only E_Golden1 and E_Golden2 map to an activity; every other mode falls through to
    /// EnmActiveTypeInit.
    /// </summary>
    public static ActiveType ModeToAct(EN_MODETYPE _modeType)
    {
        ActiveType Type = ActiveType.EnmActiveTypeInit;
        switch (_modeType)
        {
            case EN_MODETYPE.E_Golden1:
                Type = ActiveType.EnmActiveTypeGold;
                break;
            case EN_MODETYPE.E_Golden2:
                Type = ActiveType.EnmActiveTypeDiamonds;
                break;
            case EN_MODETYPE.E_Golden3:
                break;
            case EN_MODETYPE.E_Golden4:
                break;
            case EN_MODETYPE.E_Golden5:
                break;
            case EN_MODETYPE.E_PvpAsyn:
                break;
            case EN_MODETYPE.E_Pve:
                break;
            case EN_MODETYPE.E_Pung:
                break;
            case EN_MODETYPE.E_Adventure:
                break;
            case EN_MODETYPE.E_Infinite:
                break;
        }
        return Type;
    }
    /// <summary>
    /// Covers all five rank types with values; EnmRankTypeInit and the Null entries yield
    /// EnmActiveTypeInit, whose control info is normally the fallback.
    /// </summary>
    public static ActiveType RankToAct(EnmRankType _modeType)
    {
        ActiveType Type = ActiveType.EnmActiveTypeInit;
        switch (_modeType)
        {
            case EnmRankType.EnmRankTypeInit:
                break;
            case EnmRankType.EnmRankTypeGold:
                Type = ActiveType.EnmActiveTypeGold;
                break;
            case EnmRankType.EnmRankTypeDiamonds:
                Type = ActiveType.EnmActiveTypeDiamonds;
                break;
            case EnmRankType.EnmRankTypePVP:
                Type = ActiveType.EnmActivePvp;
                break;
            case EnmRankType.EnmSurvivalModle:
                Type = ActiveType.EnmActiveTypeSurvivalMode;
                break;
            case EnmRankType.EnmBossCLG:
                Type = ActiveType.EnmActiveBossCLGRank;
                break;
        }
        return Type;
    }
    /// <summary>
    /// Maps four modes to rankings: E_Golden1 to gold, E_Golden2 to diamonds, E_Pvp to PVP and
    /// E_Pung to survival; others give EnmRankTypeInit.
    /// </summary>
    public static EnmRankType ModeToRank(EN_MODETYPE _modeType)
    {
        EnmRankType Type = EnmRankType.EnmRankTypeInit;
        switch (_modeType)
        {
            case EN_MODETYPE.E_Golden1:
                Type = EnmRankType.EnmRankTypeGold;
                break;
            case EN_MODETYPE.E_Golden2:
                Type = EnmRankType.EnmRankTypeDiamonds;
                break;
            case EN_MODETYPE.E_Golden3:
                break;
            case EN_MODETYPE.E_Golden4:
                break;
            case EN_MODETYPE.E_Golden5:
                break;
            case EN_MODETYPE.E_PvpAsyn:
                break;
            case EN_MODETYPE.E_Pve:
                break;
            case EN_MODETYPE.E_Pvp:
                Type = EnmRankType.EnmRankTypePVP;
                break;
            case EN_MODETYPE.E_Pung:
                Type = EnmRankType.EnmSurvivalModle;
                break;
            case EN_MODETYPE.E_Adventure:
                break;
            case EN_MODETYPE.E_Infinite:
                break;
        }
        return Type;
    }
    /// <summary>
    /// Only the gold and diamond activities have a ranking here; every other activity type gives
    /// EnmRankTypeInit.
    /// </summary>
    public static EnmRankType ActToRank(ActiveType _actType)
    {
        EnmRankType Type = EnmRankType.EnmRankTypeInit;
        switch (_actType)
        {
            case ActiveType.EnmActiveTypeInit:
                break;
            case ActiveType.EnmActiveTypeCollect:
                break;
            case ActiveType.EnmActiveTypeTurntable:
                break;
            case ActiveType.EnmActiveTypeGold:
                Type = EnmRankType.EnmRankTypeGold;
                break;
            case ActiveType.EnmActiveTypeDiamonds:
                Type = EnmRankType.EnmRankTypeDiamonds;
                break;
            case ActiveType.EnmActiveBigBattle:
                break;
            case ActiveType.EnmActivePhoneRateBox:
                break;
            case ActiveType.EnmActiveTypeHuaFei:
                break;
        }
        return Type;
    }

    /// <summary>
    /// Absolute difference in whole days, truncated, in either argument order. Example: 1 day 23
    /// hours apart returns 1.
    /// </summary>
    public static int DateDiffDays(DateTime saveT, DateTime nowT)
    {
        var start = new TimeSpan(saveT.Ticks);
        var end = new TimeSpan(nowT.Ticks);
        var span = start.Subtract(end).Duration();
        return span.Days;
    }
    /// <summary>
    /// Drops the time of day by formatting and reparsing each date, then returns the
    /// DateTime.CompareTo result. That is a sign, not a day count: negative when saveT's date is
    /// earlier, 0 on the same calendar day, positive when later.
    /// </summary>
    public static int DateDiffDay(DateTime saveT, DateTime nowT)
    {
        var days = Convert.ToDateTime(saveT.ToString("yyyy/MM/dd")).CompareTo(
            Convert.ToDateTime(nowT.ToString("yyyy/MM/dd")));
        return days;
    }
    //活动状态（ActiveControlInfo.m_state）：1 开启 2 关闭 3 领奖
    public static class ActiveState
    {
        /// <summary>
        /// Values of ActiveControlInfo.m_state as compared in IsActiveOpen, IsActiveShow and
        /// setInfo; eActive_On and eActive_Close are aliases of the first two.
        /// </summary>
        public const int ActStart = 1;
        public const int ActShutDown = 2;
        public const int ActNextOpen = 3;
        public const int eActive_On = ActStart;
        public const int eActive_Close = ActShutDown;
    }

    /// <summary>
    /// Result codes passed to every Callback; IntegralAnomaly is produced only by an upload whose
    /// response has a non-zero status.
    /// </summary>
    public enum ActiveNetStatus
    {
        Successful = 1,
        NetLinkFailure = 2,
        ActiveNotOpen = 3,
        IntegralAnomaly = 4,
        Receive = 5,
        EnmConditionFaild = 6,
        EnmExchangeNoNum = 7,
    }

    /// <summary>
    /// Integer values must match the server's active_type, because initActiveInfoList and setInfo
    /// cast the raw int straight to this enum.
    /// </summary>
    public enum ActiveType
    {
        EnmActiveTypeInit = 0,
        EnmActiveTypeCollect = 1,
        EnmActiveTypeTurntable = 2,
        EnmActiveTypeGold = 3,
        EnmActiveTypeDiamonds = 4,
        EnmActiveBigBattle = 5,
        EnmActivePhoneRateBox = 6,
        EnmActiveTypeHuaFei = 7,
        EnmActiveTypeFixLuckDraw = 8,
        EnmActiveTypeGunLuckDraw = 9,
        EnmActiveTypeFinancial = 10,
        EnmActivePvp = 11,
        EnmActiveTypeRecharge = 12,
        EnmActiveTypeTurnCard = 13,
        EnmActiveTypeCheckin = 14,
        EnmActiveTypeChineseValentine = 15,
        EnmActiveTypeEmergencyNotice = 16,
        EnmActiveTypeNewCollect = 17,
        EnmActiveTypePassThrough = 18,
        EnmActiveTypeNewYearDay = 19,
        EnmActiveTypeChristmas = 20,
        EnmChargingPointMonthlyCard = 21,
        EnmActiveType2thAnniversary = 22,
        EnmActiveTypeSurvivalMode = 23,
        EnmActiveTypeRedPacket = 24,
        EnmActiveTypeMiGuVideo = 25,
        EnmActiveBossCLGRank = 26,
        EnmActiveTypNull_1 = 27,
        EnmActiveTypNull_2 = 28,
        EnmActiveTypNull_3 = 29,
        EnmActiveTypNull_4 = 30,
        EnmActiveTypNull_5 = 31,
        EnmActiveTypNull_6 = 32,
    }
    public delegate void Callback(ActiveNetStatus NetStatus);

    /// <summary>
    /// Created on first access; control data is empty until OnGetActiveControl fills it.
    /// </summary>
    public ActiveControl ActiveControls
    {
        get {
            if (m_activeControl == null) {
                m_activeControl = new ActiveControl();
            }
            return m_activeControl;
        }
        set
        {
            m_activeControl = value;
        }
    }
    private ActiveControl m_activeControl;
    public class ActiveControl
    {
        private Dictionary<ActiveType, ActiveControlInfo> m_active_info_Dic;
        /// <summary>
        /// Set to true only by a successful control response and not cleared by a failed one, so
        /// after one success a later failure makes IsActiveOpen report ActiveNotOpen instead of
        /// NetLinkFailure.
        /// </summary>
        public ObscuredBool m_IsActiveControl = false;
        public Dictionary<ActiveType, ActiveControlInfo> Active_info_Dic
        {
            get {
                if (m_active_info_Dic == null) {
                    m_active_info_Dic = new Dictionary<ActiveType, ActiveControlInfo>();
                }
                return m_active_info_Dic;
            }
            set { m_active_info_Dic = value; }
        }
        /// <summary>
        /// Replaces the whole dictionary rather than merging. When the server lists one type twice,
        /// the later entry wins. An empty list leaves every lookup on the fallback.
        /// </summary>
        public void initActiveInfoList(List<pvp.CSGetActiveControlRes.ActiveControlInfo> serverInfo)
        {
            Active_info_Dic = new Dictionary<ActiveType, ActiveControlInfo>();
            ActiveControlInfo temporaryAct = null;
            for (int i = 0; i < serverInfo.Count; i++)
            {
                temporaryAct = new ActiveControlInfo();
                temporaryAct.setInfo(serverInfo[i]);
                if (m_active_info_Dic.ContainsKey((ActiveType)(int)temporaryAct.m_active_type)) {
                    m_active_info_Dic[(ActiveType)(int)temporaryAct.m_active_type] = temporaryAct;
                } else {
                    m_active_info_Dic.Add((ActiveType)(int)temporaryAct.m_active_type, temporaryAct);
                }
            }
        }
        /// <summary>
        /// Fallback for unknown types: m_active_type and m_state stay -1 and m_IsInit is false, so
        /// IsInOpen and IsInReward return false; GetQueryRank tests m_active_type == -1 to detect
        /// this case.
        /// </summary>
        private ActiveControlInfo TemporaryActc = new ActiveControlInfo();
        public ActiveControlInfo GetActiveInfo(ActiveType serverInfo)
        {
            if (Active_info_Dic.ContainsKey(serverInfo))
            {
                return Active_info_Dic[serverInfo];
            }
            else
            {
                return TemporaryActc;
            }
        }

        public class ActiveControlInfo
        {
            public ObscuredInt m_active_type = -1;         //活动类型
            public ObscuredInt m_active_id = -1;           //活动ID
            public string m_active_name = string.Empty;   //活动名称
            public string m_rule = string.Empty;           //活动规则
            public string m_reward_rule = string.Empty;    //排名规则
            public ObscuredInt m_state = -1;               //活动状态
            public DateTime m_strart_time;                //活动开始时间
            public DateTime m_end_time;                 //活动结束时间
            public DateTime m_reward_str_time;          //奖励发放开始
            public DateTime m_reward_end_time;          //奖励发放结束
            /// <summary>
            /// Set by setInfo; the time-window checks below return false while it is false.
            /// </summary>
            public bool m_IsInit = false;
            /// <summary>
            /// Cached copy of a per-activity flag stored through SaveManager; setInfo writes 1 in
            /// the reward state unless the saved value is already 2, and writes 0 when the activity
            /// is closed.
            /// </summary>
            private ObscuredInt m_GetMobilephone = -1;
            private pvp.TurntableRewardInfo m_RewardInfo = new pvp.TurntableRewardInfo();

            public List <string> extra_string_data;       //额外的字符串数据


            public pvp.TurntableRewardInfo RewardInfo
            {
                get { return m_RewardInfo; }
                set { m_RewardInfo = value; }
            }


            private ObscuredInt GetMobilephone
            {
                get { return m_GetMobilephone; }
                set { m_GetMobilephone = value; }
            }
            /// <summary>
            /// Updates the cached field and persists the value under this activity's type.
            /// </summary>
            public void SaveMobilephone(ObscuredInt type)
            {
                GetMobilephone = type;
                SaveManager.Instance.SaveActiveMobilephoneID((ActiveType)(int)m_active_type, type);
            }
            /// <summary>
            /// Always reloads from SaveManager rather than trusting the cached field, then returns
            /// the loaded value.
            /// </summary>
            public int GetMobilephones()
            {
                GetMobilephone = SaveManager.Instance.LoadActiveMobilephoneID((ActiveType)(int)m_active_type);
                return GetMobilephone;
            }
            /// <summary>
            /// Strict comparison against the device clock DateTime.Now: true only when now is after
            /// m_reward_str_time and before m_reward_end_time.
            /// </summary>
            public bool IsInReward() {
                if (m_IsInit && DateTime.Compare(DateTime.Now, m_reward_str_time) > 0 && DateTime.Compare(m_reward_end_time, DateTime.Now) > 0) {
                    return true;
                } else {
                    return false;
                }
            }
            /// <summary>
            /// Same strict check against the open window from m_strart_time to m_end_time.
            /// </summary>
            public bool IsInOpen() {

                if (m_IsInit && DateTime.Compare(DateTime.Now, m_strart_time) > 0 && DateTime.Compare(m_end_time, DateTime.Now) > 0) {
                    return true;
                } else {
                    return false;
                }
            }

            /// <summary>
            /// Copies one server record, converting each timestamp through
            /// HttpUtility.StrToDateTime after turning it into a string, then updates persisted
            /// state based on m_state and the activity id.
            /// </summary>
            public void setInfo(pvp.CSGetActiveControlRes.ActiveControlInfo serverInfo)
            {
                m_IsInit = true;
                m_active_type = serverInfo.active_type;
                m_active_id = serverInfo.active_id;
                m_state = serverInfo.state;
                m_strart_time = HttpUtility.StrToDateTime(serverInfo.start_timestamp.ToString());
                m_end_time = HttpUtility.StrToDateTime(serverInfo.end_timestamp.ToString());
                m_reward_str_time = HttpUtility.StrToDateTime(serverInfo.reward_start_timestamp.ToString());
                m_reward_end_time = HttpUtility.StrToDateTime(serverInfo.reward_end_timestamp.ToString());
                m_active_name = serverInfo.active_name;
                m_rule = serverInfo.rule;
                m_reward_rule = serverInfo.reward_rule;
                extra_string_data = serverInfo.extra_string_data;
                // State 3 sets the saved flag to 1 unless it is already 2; state 2 sets it to 0;
                // state 1 and other values leave it untouched.
                if (m_state == 3)
                {
                    if (GetMobilephones() == 2)
                    {

                    }
                    else
                    {
                        SaveMobilephone(1);
                    }
                }
                else if (m_state == 2)
                {
                    SaveMobilephone(0);
                }
                // A new activity id for this type starts a fresh round: the saved id is replaced
                // and the saved score and fight count are reset to 0 before type-specific handling
                // runs.
                if (serverInfo.active_id != SaveManager.Instance.LoadActiveID((ActiveType)serverInfo.active_type))
                {
                    SaveManager.Instance.SaveActiveID((ActiveType)serverInfo.active_type, serverInfo.active_id);
                    SaveManager.Instance.SaveActiveScore((ActiveType)serverInfo.active_type, 0);
                    SaveManager.Instance.SaveActiveFightNum((ActiveType)serverInfo.active_type, 0);
                    ActivityChanges((ActiveType)serverInfo.active_type);
                }
            }

            //活动更新，不同处理
            private void ActivityChanges(ActiveType type)
            {
                // Only the check-in activity needs extra work: its sign-in data is reinitialized.
                if (type == ActiveType.EnmActiveTypeCheckin)
                {
                    SaveManager.Instance.SignInSystemInitData();
                }
            }
        }
    }

    /// <summary>
    /// 排行活动
    /// </summary>
    public enum EnmRankType
    {
        /// <summary>
        /// The first five carry explicit server values; the Null members after 600 take 601 through
        /// 605 by implicit numbering.
        /// </summary>
        EnmRankTypeInit = 0,

        EnmRankTypeGold = 200,              //金币场排行
        EnmRankTypeDiamonds = 300,          //钻石场排行
        EnmRankTypePVP = 400,               //PVP排行
        EnmSurvivalModle = 500,             //生存模式
        EnmBossCLG = 600,                   //BossCLG排行
        EnmRankTypeNull_2,
        EnmRankTypeNull_3,
        EnmRankTypeNull_4,
        EnmRankTypeNull_5,
        EnmRankTypeNull_6,
    }

    /// <summary>
    /// One busy flag shared by the control, query, upload and reward requests; a call made while it
    /// is set returns without invoking its callback, and each handler clears it before calling back
    /// so the callback may start another request.
    /// </summary>
    private ObscuredBool m_isGetActiveProcess = false;
    private Callback m_CurControlCallback;
    /// <summary>
    /// Ignored while any shared request is pending; otherwise stores the callback and sends command
    /// 100076 with an empty request body.
    /// </summary>
    public void GetActiveControl(Callback _Callback)
	{
		if (m_isGetActiveProcess) {return;}

        m_isGetActiveProcess = true;
        m_CurControlCallback = _Callback;


		uint cmd = 100076u;
        pvp.CSGetActiveControlReq httpContnent = new pvp.CSGetActiveControlReq();

        HttpUtility.Instance.HttpRequest(2, false, true, cmd, httpContnent, OnGetActiveControl);
    }
    /// <summary>
    /// On success marks control data as loaded and rebuilds the activity dictionary; on a null or
    /// failed response clears the dictionary, so every activity falls back to the default info.
    /// </summary>
    void OnGetActiveControl(uint _cmd, byte[] _content)
    {
        var res = Network.PackCodec.Deserialize<pvp.CSGetActiveControlRes>(_content);
        if (res != null && res.status == 0)
        {
            ActiveControls.m_IsActiveControl = true;
            ActiveControls.initActiveInfoList(res.active_info_list);
            m_isGetActiveProcess = false;
            m_CurControlCallback(ActiveNetStatus.Successful);
        }
        else
        {
            m_isGetActiveProcess = false;
            ActiveControls.initActiveInfoList(new List<pvp.CSGetActiveControlRes.ActiveControlInfo>());
            m_CurControlCallback(ActiveNetStatus.NetLinkFailure);
        }
    }


    /// <summary>
    /// 请求活动排行
    /// </summary>
    private EnmRankType m_CurQueryActiveType;
    private Callback m_CurQueryCallback;
    /// <summary>
    /// Fails fast with ActiveNotOpen when control data has no entry for the matching activity, and
    /// sends that activity's id as rank_id. The request covers positions 1 through 20.
    /// </summary>
    public void GetQueryRank(EnmRankType _activeType, bool is_detail, Callback _Callback)
    {
        if (m_isGetActiveProcess) { return; }
        if (ActiveControls.GetActiveInfo(RankToAct(_activeType)).m_active_type == -1)
        {
            _Callback(ActiveNetStatus.ActiveNotOpen);
            return;
        }

        m_isGetActiveProcess = true;
        m_CurQueryActiveType = _activeType;
        m_CurQueryCallback = _Callback;


        uint cmd = 100078u;
        pvp.CSQueryRankReq httpContnent = new pvp.CSQueryRankReq();
        httpContnent.rank_id = ActiveControls.GetActiveInfo(RankToAct(_activeType)).m_active_id;
        httpContnent.start = 1;
        httpContnent.end = 20;
        httpContnent.is_detail = is_detail;

        HttpUtility.Instance.HttpRequest(2, false, true, cmd, httpContnent, OnGetQueryRank);
    }
    /// <summary>
    /// Updates the existing entry in place when it is initialized; otherwise builds a new one and
    /// adds it. SetInfo sets m_IsInit whenever the response is non-null, so an entry added here
    /// counts as initialized afterwards.
    /// </summary>
    void OnGetQueryRank(uint _cmd, byte[] _content)
    {
        var res = Network.PackCodec.Deserialize<pvp.CSQueryRankRes>(_content);
        if (res != null && res.status == 0)
        {
            if (GetActiveQueryRanks(m_CurQueryActiveType).m_IsInit){
                GetActiveQueryRanks(m_CurQueryActiveType).SetInfo(res, m_CurQueryActiveType);
            } else {
                ActiveQueryRank RanksManager = new ActiveQueryRank();
                RanksManager.SetInfo(res, m_CurQueryActiveType);
                ActiveQueryRanks.Add(m_CurQueryActiveType, RanksManager);
            }

            m_isGetActiveProcess = false;
            m_CurQueryCallback(ActiveNetStatus.Successful);
        }
        else
        {
            m_isGetActiveProcess = false;
            m_CurQueryCallback(ActiveNetStatus.NetLinkFailure);
        }
    }

    public class ActiveQueryRank
    {
        private List<RankInfo> m_query_rank_list;
        public List<RankInfo> Query_rank_list
        {
            get {
                if (m_query_rank_list == null) {
                    m_query_rank_list = new List<RankInfo>();
                }
                return m_query_rank_list;
            }
            set { m_query_rank_list = value; }
        }
        private List<GameDefine.ObjectInfo> m_goods_info_list;
        public List<GameDefine.ObjectInfo> Goods_info_list
        {
            get {
                if (m_goods_info_list == null) {
                    m_goods_info_list = new List<GameDefine.ObjectInfo>();
                }
                return m_goods_info_list;
            }
            set { m_goods_info_list = value; }
        }
        private RankDetailInfo m_rankDetailInfo;
        /// <summary>
        /// -1 marks the fight count as not yet loaded; m_TotalScore is only a cache, because its
        /// getter reloads every time.
        /// </summary>
        private ObscuredInt m_TotalScore = -1;
        private ObscuredInt m_TotalFightNum = -1;
        private RankInfo my_rank;
        /// <summary>
        /// Persistence key for the score and fight count; SetInfo and InItGoods_info_list set it
        /// from the rank type before use.
        /// </summary>
        public PopGiftManager.ActiveType m_ActiveType;
        public ObscuredBool m_IsInit = false;

        /// <summary>
        /// Every read goes to SaveManager, so changes saved elsewhere (such as the reset in setInfo
        /// on a new activity id) show up at once; every write saves immediately.
        /// </summary>
        public ObscuredInt _TotalScore
        {
            get {
                m_TotalScore = SaveManager.Instance.LoadActiveScore(m_ActiveType);
                return m_TotalScore;
            }

            set {
                m_TotalScore = value;
                SaveManager.Instance.SaveActiveScore(m_ActiveType, m_TotalScore);
            }
        }

        /// <summary>
        /// Loads from SaveManager only while the cached value is -1; later reads use the cache, so
        /// a reset saved elsewhere does not reach an entry that has already loaded its count.
        /// </summary>
        public ObscuredInt _TotalFightNum
        {
            get {
                if (m_TotalFightNum == -1)
                {
                    m_TotalFightNum = SaveManager.Instance.LoadActiveFightNum(m_ActiveType);
                }
                return m_TotalFightNum;
            }
            set {
                m_TotalFightNum = value;
                SaveManager.Instance.SaveActiveFightNum(m_ActiveType, m_TotalFightNum);
            }
        }

        public RankInfo My_rank
        {
            get {
                if (my_rank == null) {
                    my_rank = new RankInfo();
                }
                return my_rank;
            }
            set { my_rank = value; }
        }
        public RankDetailInfo RankDetailInfos
        {
            get {
                if (m_rankDetailInfo == null) {
                    m_rankDetailInfo = new RankDetailInfo();
                }
                return m_rankDetailInfo;
            }
            set { m_rankDetailInfo = value; }
        }

        /// <summary>
        /// Rebuilds the list from scratch and skips null records, so positions in the list may not
        /// line up with the server list.
        /// </summary>
        private void InItQuery_rank_list(List<pvp.RankInfo> serverInfo)
        {
            Query_rank_list = new List<RankInfo>();
            RankInfo temporary = null;
            for (int i = 0; i < serverInfo.Count; i++)
            {
                temporary = new RankInfo();
                if (serverInfo[i] != null)
                {
                    temporary.setInfo(serverInfo[i]);
                    Query_rank_list.Add(temporary);
                }
            }
        }
        /// <summary>
        /// Replaces the reward goods list; a null server list leaves it empty and null items are
        /// skipped. Each goods type is cast directly to GameDefine.EN_ObjectType.
        /// </summary>
        public void InItGoods_info_list(List<pvp.GoodsInfo> serverInfo, PopGiftManager.EnmRankType types)
        {
            m_ActiveType = RankToAct(types);
            Goods_info_list = new List<GameDefine.ObjectInfo>();
            if (serverInfo != null)
            {
                GameDefine.ObjectInfo temporary = new GameDefine.ObjectInfo();
                for (int i = 0; i < serverInfo.Count; i++)
                {
                    if (serverInfo[i] != null)
                    {
                        temporary = new GameDefine.ObjectInfo();
                        temporary.objectId = serverInfo[i].id;
                        temporary.objectType = (GameDefine.EN_ObjectType)serverInfo[i].type;
                        temporary.objectNum = serverInfo[i].num;
                        Goods_info_list.Add(temporary);
                    }
                }
            }
        }
        /// <summary>
        /// Sets m_ActiveType first so later score and fight reads use the right persistence key. An
        /// empty or missing rank list keeps the previous list, and a null response leaves m_IsInit
        /// unchanged.
        /// </summary>
        public void SetInfo(pvp.CSQueryRankRes serverInfo, PopGiftManager.EnmRankType types)
        {
            m_ActiveType = RankToAct(types);
            if (serverInfo != null)
            {
                if (serverInfo.query_rank_list != null && serverInfo.query_rank_list.Count > 0)
                {
                    InItQuery_rank_list(serverInfo.query_rank_list);
                }
                if (serverInfo.rank_detail != null)
                {
                    RankDetailInfos.setInfo(serverInfo.rank_detail);
                }
                if (serverInfo.my_rank != null)
                {
                    My_rank.setInfo(serverInfo.my_rank);
                }
                m_IsInit = true;
            }
        }

        /// <summary>
        /// Rank, name and score are kept as strings for display; numbers are converted with
        /// ToString.
        /// </summary>
        public class RankInfo
        {
            public ObscuredString m_ranking = string.Empty;
            public ObscuredString m_nanel = string.Empty;
            public ObscuredString m_score = string.Empty;

            public void setInfo(pvp.RankInfo serverInfo)
            {
                if (serverInfo != null)
                {
                    m_ranking = serverInfo.rank.ToString();
                    m_nanel = serverInfo.name;
                    m_score = serverInfo.score.ToString();
                }
            }
            /// <summary>
            /// Used after an upload: replaces rank and score but keeps the name from the last
            /// query.
            /// </summary>
            public void setInfo(int score, int rank)
            {
                m_ranking = rank.ToString();
                m_score = score.ToString();
            }
        }


        public class RankDetailInfo
        {
            public ObscuredString rank_name = string.Empty;
            public ObscuredString rule = string.Empty;
            public ObscuredString reward_rule = string.Empty;
            /// <summary>
            /// Raw server timestamps, copied without conversion, unlike the DateTime fields in
            /// ActiveControlInfo.
            /// </summary>
            public ObscuredInt start_timestamp = 0;
            public ObscuredInt end_timestamp = 0;
            public void setInfo(pvp.RankDetailInfo serverInfo)
            {
                if (serverInfo != null)
                {
                    rank_name = serverInfo.rank_name;
                    rule = serverInfo.rule;
                    reward_rule = serverInfo.reward_rule;
                    start_timestamp = serverInfo.start_timestamp;
                    end_timestamp = serverInfo.end_timestamp;
                }
            }
        }
    }

    /// <summary>
    /// 分数上传
    /// </summary>
    private EnmRankType m_CurUploadActiveType;
    private Callback m_CurUploadCallback;
    /// <summary>
    /// Allowed only while the matching activity is in its open phase; any other status, including
    /// Receive, goes straight to the callback. Sends the saved score total and the saved fight
    /// count under command 100080.
    /// </summary>
    public void UploadRankScore(EnmRankType _activeType, Callback _Callback)
    {
        ActiveNetStatus NetStatus = IsActiveOpen(RankToAct(_activeType));
        if (NetStatus != ActiveNetStatus.Successful)
        {
            _Callback(NetStatus);
            return;
        }
        // The busy flag blocks this upload only when the stored score is positive; with a score of
        // zero or less the request is sent even while another request is pending, and the stored
        // callback and type are replaced.
        if (m_isGetActiveProcess && GetActiveQueryRanks(_activeType)._TotalScore > 0) { return; }


        m_isGetActiveProcess = true;
        m_CurUploadActiveType = _activeType;
        m_CurUploadCallback = _Callback;


        uint cmd = 100080u;
        pvp.CSUploadRankScoreReq httpContnent = new pvp.CSUploadRankScoreReq();
        httpContnent.rank_id = ActiveControls.GetActiveInfo(RankToAct(_activeType)).m_active_id;
        httpContnent.total_score = GetActiveQueryRanks(_activeType)._TotalScore;
        httpContnent.total_fight_num = SaveManager.Instance.LoadActiveFightNum(RankToAct(_activeType));
		
        HttpUtility.Instance.HttpRequest(2, false, true, cmd, httpContnent, OnUploadRankScore);
    }
    /// <summary>
    /// On a status-0 reply, stores the returned rank and score in My_rank and calls back before
    /// zeroing the saved score, so the callback still sees the uploaded total. A non-zero status
    /// also zeroes it but reports IntegralAnomaly; a null reply keeps the score for the next
    /// upload.
    /// </summary>
    public void OnUploadRankScore(uint _cmd, byte[] _content)
    {
        var res = Network.PackCodec.Deserialize<pvp.CSUploadRankScoreRes>(_content);
        if (res != null)
        {
            if (res.status == 0)
            {
                GetActiveQueryRanks(m_CurUploadActiveType).My_rank.setInfo(res.newest_score, res.newest_rank);
                m_isGetActiveProcess = false;
                m_CurUploadCallback(ActiveNetStatus.Successful);
                GetActiveQueryRanks(m_CurUploadActiveType)._TotalScore = 0;
            }
            else
            {
                m_isGetActiveProcess = false;
                m_CurUploadCallback(ActiveNetStatus.IntegralAnomaly);
                GetActiveQueryRanks(m_CurUploadActiveType)._TotalScore = 0;
            }
        }
        else
        {
            m_isGetActiveProcess = false;
            m_CurUploadCallback(ActiveNetStatus.NetLinkFailure);
        }
    }

    /// <summary>
    /// 领取活动奖励
    /// </summary>
    private EnmRankType m_CurRankRewardActiveType;
    private Callback m_CurRankRewardCallback;
    /// <summary>
    /// Permitted in both the open phase and the reward phase; other statuses are returned through
    /// the callback without a request. Command 100082 carries the activity id.
    /// </summary>
    public void GetRankReward(EnmRankType _activeType, Callback _Callback)
    {
        ActiveNetStatus NetStatus = IsActiveOpen(RankToAct(_activeType));

        switch (NetStatus) {
            case ActiveNetStatus.Successful:
            case ActiveNetStatus.Receive: {
                    if (m_isGetActiveProcess) { return; }


                    m_isGetActiveProcess = true;
                    m_CurRankRewardActiveType = _activeType;
                    m_CurRankRewardCallback = _Callback;


                    uint cmd = 100082u;
                    pvp.CSGetRankRewardReq httpContnent = new pvp.CSGetRankRewardReq();
					httpContnent.rank_id = ActiveControls.GetActiveInfo(RankToAct(_activeType)).m_active_id;
                    

                    HttpUtility.Instance.HttpRequest(2, false, true, cmd, httpContnent, OnGetRankReward);
                }
                break;
            default:
                _Callback(NetStatus);
                break;
        }
    }
    /// <summary>
    /// Stores the returned goods on the entry that GetActiveQueryRanks gives for the stored type,
    /// which is the shared fallback when no ranking has been fetched for it.
    /// </summary>
    public void OnGetRankReward(uint _cmd, byte[] _content)
    {
        var res = Network.PackCodec.Deserialize<pvp.CSGetRankRewardRes>(_content);
        if (res != null && res.status == 0)
        {
            GetActiveQueryRanks(m_CurRankRewardActiveType).InItGoods_info_list(res.goods_info_list,m_CurRankRewardActiveType);
            m_isGetActiveProcess = false;
            m_CurRankRewardCallback(ActiveNetStatus.Successful);
        }
        else
        {
            m_isGetActiveProcess = false;
            m_CurRankRewardCallback(ActiveNetStatus.NetLinkFailure);
        }
    }

    /// <summary>
    /// 获取服务器时间
    /// </summary>
    private Callback m_CurTimeBack;
    /// <summary>
    /// Separate from the shared busy flag, so a time request can run alongside a ranking request.
    /// </summary>
    private bool m_isGetTime = false;
    public void GetTime(Callback _Callback)
    {
        if (m_isGetTime) { return; }

        
        m_isGetTime = true;
        m_CurTimeBack = _Callback;
        // Passes an empty parameter array; the reply arrives in OnGetTime as a string or null.
        HttpUtility.Instance.HttpRequestTime(2, false, true, OnGetTime, new KeyValuePair<string, object>[0]);
    }
    /// <summary>
    /// Non-null replies set GlobalData.CurrentTime and mark it valid; null marks it invalid. The
    /// flag is cleared only after the callback returns, so a GetTime call made from inside that
    /// callback is ignored.
    /// </summary>
    public void OnGetTime(object obj)
    {
        if (obj != null)
        {
            GlobalData.isCurrentTime = true;
            GlobalData.CurrentTime = HttpUtility.StrToDateTime((String)obj);
            m_CurTimeBack(ActiveNetStatus.Successful);
        }
        else
        {
            GlobalData.isCurrentTime = false;
            m_CurTimeBack(ActiveNetStatus.NetLinkFailure);
        }
        m_isGetTime = false;
    }
}
