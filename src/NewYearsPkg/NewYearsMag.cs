/*
 * Holds the New Year activity state behind a lazily created static instance and fetches it from
 * the server. GetActAccumulative turns the board map into NewYearsItemInfo entries and the collect
 * data into shop entries. It also resets saved dice and draw progress when the collect item
 * changes. NewYearsDraw and NewYearsExchange send draw and exchange requests. Each request method
 * keeps a busy flag so that only one request of its kind is in flight, stores the caller's
 * callback, and reports an ActiveNetStatus to it before clearing the flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pvp;
using Network;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewYearsMag : PopGiftManager {
    #region 枚举
    public enum E_PrizeType{
        EnmDrawPrizeType=1,
        EnmSorePrizeType=2,
        EnmRandomEvent=3, 
        EnmStart = 4,
    }

    /// <summary>
    /// 骰子事件类型
    /// </summary>
    public enum E_EventType
    {
        EnmForwardEvent = 1,      //前进
        EnmTransferEvent = 2,     //传送
    }
    #endregion
    #region 结构体
    public struct NewYearsItemInfo{
        public int m_gridid;
        public ObscuredInt m_gridtype;
        public GameDefine.EN_ObjectType m_Objecttype;
        public ObscuredInt m_goodsId;
        public ObscuredInt m_num;
        public ObscuredInt m_eventtype;
        public ObscuredString m_name;
    }
    public struct NewYearsTrunReward
    {
        public GameDefine.ObjectInfo objct_info;
        public string good_name;
        public string turns;
    }
    public struct NewYearsPrizeInfo
    {
        public GameDefine.ObjectInfo objectInfo;
        public ObscuredInt grid_Id;
    }

    public struct NewYearsShopInfo
    {
        public ObscuredInt remindNum;
        public ObscuredInt costNum;
        public GameDefine.ObjectInfo rewardObj;
        public ObscuredString rewardDescribe;
        public ObscuredInt Id;
    }
    #endregion
    /// <summary>
    /// Set to true by NewYearsInternet after the activity data loads; this class never sets it back
    /// to false.
    /// </summary>
    public static bool NetOk = false;
    /// <summary>
    /// Jackpot from the latest successful draw; GetDrawAward reads from it.
    /// </summary>
    private JackpotGoodsInfo m_Jockpot;

    public Transform m_TurnsAwardParent;

    private ObscuredInt m_TotalGrid = 33;
    /// <summary>
    /// Number of turn reward rows GetTrunsPrize reads from the table, with ids 1 to 4.
    /// </summary>
    private ObscuredInt m_TotalTrunsP = 4;

    private List<NewYearsTrunReward> m_NewsYearsTurnList = new List<NewYearsTrunReward>();

    private List<NewYearsItemInfo> m_NewYearsItemList = new List<NewYearsItemInfo>();

    private CollectActiveInfo m_CollectActiveInfo;
    public ObscuredInt m_CollectId = 8037;
    public ObscuredInt m_unLockTime = 12;
    public ObscuredInt m_resetTime = 5;

    private List<CollectRewardInfo> m_rewardInfo = new List<CollectRewardInfo>();
    private NewYearsShopInfo m_NewYearsShopStruct;
    private List<NewYearsShopInfo> m_NewYearsShopList = new List<NewYearsShopInfo>();
 
    public ObscuredInt m_iphone7Plus_Id = 1020;
    public ObscuredInt m_iphone7_Id = 1021;
    public ObscuredInt m_iphone6s_Id = 1022;
    public ObscuredInt m_jinliS9_Id = 1024;
    

    /// <summary>
    /// Hook that NewYearsInternet invokes after a successful load to redraw the activity UI.
    /// </summary>
    public System.Action mResetNewYearsUI = null;

    public DateTime m_endTime;

    private static NewYearsMag internals = null;

    public bool IsInit;

    public static NewYearsMag Internals
    {
        get
        {
            // Creates an instance on the first read if none was assigned; the setter lets another
            // instance replace it.
            if (internals == null)
            {
                internals = new NewYearsMag();
            }
            return internals;
        }
        set
        {
            internals = value;
        }
    }

    //-------------------------------------活动转盘-------------------------------

    public void ShowNewYearsTurnTable(FlightGameMap _fxqmap)
    {
        // Rebuilds the board from scratch, with one entry per grad_list element in the server's
        // order and goods_type cast to EN_ObjectType.
        m_NewYearsItemList.Clear();
        for (int i = 0; i < _fxqmap.grad_list.Count; i++)
        {
            NewYearsItemInfo newItemInfo = new NewYearsItemInfo();
            newItemInfo.m_gridid = _fxqmap.grad_list[i].grad_id;
            newItemInfo.m_gridtype = _fxqmap.grad_list[i].grad_type;
            newItemInfo.m_Objecttype = (GameDefine.EN_ObjectType)_fxqmap.grad_list[i].goods_type;
            newItemInfo.m_goodsId = _fxqmap.grad_list[i].goods_id;
            newItemInfo.m_num = _fxqmap.grad_list[i].goods_num;
            newItemInfo.m_name = _fxqmap.grad_list[i].goods_name;
            newItemInfo.m_eventtype = _fxqmap.grad_list[i].event_type;
            m_NewYearsItemList.Add(newItemInfo);
        }

    }

    public List<NewYearsItemInfo> ShowServerNewYearsTurn() {
        // Returns the live list, so later loads change what earlier callers hold.
        return m_NewYearsItemList;
    }

    //--------------------------------
    public List<NewYearsTrunReward> GetTrunsPrize() {
        // The same list instance is cleared and refilled on each call, so the results of earlier
        // calls change too.
        m_NewsYearsTurnList.Clear();
        for (int i = 1; i <= m_TotalTrunsP; i++) {
           NewYearsTrunReward trunReward = new NewYearsTrunReward();
            // Rows are looked up by the loop index as a string: i = 1 reads row "1" for its
            // num_turns, goods and name columns.
            trunReward.turns = trp.Instance().getById(i.ToString(),"num_turns");
            trunReward.objct_info.objectType = (GameDefine.EN_ObjectType)trp.Instance().getIntById(i.ToString(),"goods_type");
            trunReward.objct_info.objectNum = trp.Instance().getIntById(i.ToString(),"goods_num");
            trunReward.objct_info.objectId = trp.Instance().getIntById(i.ToString(),"goods_id");
            trunReward.good_name = trp.Instance().getById(i.ToString(),"goods_name");
            m_NewsYearsTurnList.Add(trunReward);
        }

        return m_NewsYearsTurnList;
    }


    //在一更新进来时进行是否隔天请求,是 : 重置骰子
    public void IsRestDraw(DateTime curTime) {
        DateTime time = SaveManager.Instance.GetNYLastDrawTime();
        // When DateDiffDay reports at least one day between now and the saved last draw time, both
        // draw counters are reset. For example, a last draw one day back gives 1 and triggers the
        // reset.
        int num = PopGiftManager.DateDiffDay(curTime,time);
        if (num >= 1) {//隔天 
            SaveManager.Instance.ResetDrawButtonDiamond();
            SaveManager.Instance.ResetDrawButtonTotal();
        }
    }

    public NewYearsPrizeInfo GetDrawAward() {
        NewYearsPrizeInfo awardInfo = new NewYearsPrizeInfo();
        // Only the goods id, count and grid id are taken from the stored jackpot.
        awardInfo.objectInfo.objectId = m_Jockpot.goods_id;
        awardInfo.objectInfo.objectNum = m_Jockpot.goods_num;
        awardInfo.grid_Id = m_Jockpot.grid_id;
        return awardInfo; 
    }
    //-------------------------------------活动转盘结束-------------------------------

    //-------------------------------------月饼兑换-------------------------------
   
    private void SetNewYearsShopinfo(CollectActiveInfo _info)
    {
        if (_info != null)
        {
            m_CollectActiveInfo = _info;
            // NewActCollect must run before SaveCollectID. It compares the saved collect ID with
            // the new one, and saving first would make them always equal, so progress would never
            // reset.
            NewActCollect(m_CollectActiveInfo);
            SaveManager.Instance.SaveCollectID(m_CollectActiveInfo.collect_goods_id);

            OnNewYearsShopActive();
        }
        else
        {
            // Logs only in debug builds or in the Windows editor.
            if (UnityEngine.Debug.isDebugBuild || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
                Debug.Log("pvp.NewYearsCollectActiveInfo is Null!");
        }
    }

    private void OnNewYearsShopActive()
    {
        m_NewYearsShopList.Clear();
        // Each reward_info entry becomes one shop entry in the same order. Only rewards[0] is
        // read, so every entry needs at least one reward.
        m_rewardInfo = m_CollectActiveInfo.reward_info;
        for (int i = 0; i < m_rewardInfo.Count; i++)
        {
            m_NewYearsShopStruct = new NewYearsShopInfo();
            m_NewYearsShopStruct.Id = m_rewardInfo[i].reward_level;
            m_NewYearsShopStruct.remindNum = m_rewardInfo[i].surplus_award_people;
            m_NewYearsShopStruct.costNum = m_rewardInfo[i].consume_collect_num;
            m_NewYearsShopStruct.rewardDescribe = m_rewardInfo[i].reward_descripe2;
            m_NewYearsShopStruct.rewardObj.objectId = m_rewardInfo[i].rewards[0].id;
            m_NewYearsShopStruct.rewardObj.objectNum = m_rewardInfo[i].rewards[0].num;
            m_NewYearsShopStruct.rewardObj.objectType = (GameDefine.EN_ObjectType)m_rewardInfo[i].rewards[0].type;
            
            // NewYearsShopInfo is a struct, so Add stores a copy, and reusing the field for the
            // next entry leaves earlier entries unchanged.
            m_NewYearsShopList.Add(m_NewYearsShopStruct);
        }
    }

    public List<NewYearsShopInfo> GetShopList() {
        return m_NewYearsShopList;
    }

    void NewActCollect(CollectActiveInfo info) {
        // When the saved collect item ID differs from the server's, the draw counters, both dice
        // positions and the out flag are reset.
        if (SaveManager.Instance.GetCollectID() != info.collect_goods_id)
        {
            SaveManager.Instance.ResetDrawButtonDiamond();
            SaveManager.Instance.ResetDrawButtonTotal();
            SaveManager.Instance.ResetInDicPos();
            SaveManager.Instance.ResetOutDicePos();
            SaveManager.Instance.ResetGetisOut();
        }
    }

    //-------------------------------------月饼兑换结束-------------------------------

    #region
    Callback m_CurAccumuCallback;
    ObscuredBool m_isAccumulative = false;
    public void GetActAccumulative(Callback _callback)
    {
        // While a fetch is pending, further calls return at once, and their callbacks are never
        // called.
        if (m_isAccumulative)
        {
            return;
        }
        m_isAccumulative = true;
        m_CurAccumuCallback = _callback;

        // The response arrives in OnActAccumulativeNewYears, which clears the busy flag.
        NetUtil.Instance.GetActivityState(OnActAccumulativeNewYears, 19, 2,true);
    }

    void OnActAccumulativeNewYears(uint _cmd, byte[] _content)
    {
        // A null response gives NetLinkFailure, and a response missing collect or map data gives
        // ActiveNotOpen. Otherwise both lists are rebuilt before Successful is reported, so the
        // callback sees the new data.
        GetActiveInfoRes info = PackCodec.Deserialize<GetActiveInfoRes>(_content);
        if (info != null)
        {
            if (info.collect_info != null && info.flight_game_map != null)
            {
                ShowNewYearsTurnTable(info.flight_game_map);
                SetNewYearsShopinfo(info.collect_info);
				m_CurAccumuCallback(ActiveNetStatus.Successful);
            }
            else
            {
                m_CurAccumuCallback(ActiveNetStatus.ActiveNotOpen);
            }
            
        }
        else
        {
            m_CurAccumuCallback(ActiveNetStatus.NetLinkFailure);
        }
        // Cleared only after the callback has run, so a GetActAccumulative call made from inside
        // the callback still returns early.
        m_isAccumulative = false;
    }
    #endregion

    bool m_isGetNewYearsDraw = false;
    Callback m_CurNewYearsDrawback;
    public void NewYearsDraw(Callback _Callback)
    {
        // Same single-request guard as in GetActAccumulative.
        if (m_isGetNewYearsDraw)
        {
            return;
        }
        m_isGetNewYearsDraw = true;
        m_CurNewYearsDrawback = _Callback;

        uint cmd = 100068u;
        CSLuckDrawReq request = new CSLuckDrawReq();
        request.machine_code = FunctionSwitch.UID;
        // The active id comes from the NewYearDay active info held by PopGiftManager.
        request.active_id = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeNewYearDay).m_active_id;
        request.active_type = EnmActiveType.EnmActiveTypeNewYearDay;
        HttpUtility.Instance.HttpRequest(2, false, true, cmd, request, OnNewYearsDraw);
    }

    private void OnNewYearsDraw(uint _cmd, byte[] _content)
    {
        CSLuckRrawRes response = PackCodec.Deserialize<CSLuckRrawRes>(_content);
        if (response != null)
        {
            // Status 0 stores the jackpot for GetDrawAward before reporting success. Any other
            // status reports IntegralAnomaly and keeps the previous jackpot.
            if (response.status == 0)
            {
                m_Jockpot = response.jockpot;
                m_CurNewYearsDrawback(ActiveNetStatus.Successful);
            }
            else
            {
                m_CurNewYearsDrawback(ActiveNetStatus.IntegralAnomaly);
            }
        }
        else {
            m_CurNewYearsDrawback(ActiveNetStatus.NetLinkFailure);
        }
        m_isGetNewYearsDraw = false;
    }


    /// <summary>
    /// 活动兑换
    /// </summary>

    bool m_isGetNewYearsExchange = false;
    Callback m_NewYearsBack;
    public void NewYearsExchange(Callback _Callback,ObscuredInt _exchangeType,ObscuredInt _ExchangeId)
    {
        if (m_isGetNewYearsExchange)
        {
            return;
        }
        m_isGetNewYearsExchange = true;
        m_NewYearsBack = _Callback;

        uint cmd = 100048u;
        CollectExchangeReq request = new CollectExchangeReq();
        request.machine_code = FunctionSwitch.UID;
        // Sends the player's current count of the saved collect item and the diamond total, along
        // with the chosen reward level.
        request.cur_collect_num = ItemManager.instance.getItemNumById(SaveManager.Instance.GetCollectID());
        request.reward_level = _ExchangeId;
        request.diamond_num = PlayerDataManager.GetInstance().Diamonds;
        request.active_id = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeNewYearDay).m_active_id;
        HttpUtility.Instance.HttpRequest(2, false, true, cmd, request, OnNewYearsExchange);
    }

    private void OnNewYearsExchange(uint _cmd, byte[] _content)
    {
        CollectExchangeRes response = PackCodec.Deserialize<CollectExchangeRes>(_content);
        if (response != null)
        {
            // Status 0 is success, 11 maps to EnmExchangeNoNum and any other status maps to
            // EnmConditionFaild. A response that cannot be decoded gives NetLinkFailure.
            if (response.status == 0)
            {
                m_NewYearsBack(ActiveNetStatus.Successful);
            }
            else if (response.status == 11)
            {
                m_NewYearsBack(ActiveNetStatus.EnmExchangeNoNum);
            }
            else
            {
                m_NewYearsBack(ActiveNetStatus.EnmConditionFaild);
            }
        }
        else {
            m_NewYearsBack(ActiveNetStatus.NetLinkFailure);
        }
        m_isGetNewYearsExchange = false;
    }
}
