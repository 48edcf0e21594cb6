/*
 * Holds the Mid-Autumn collect activity state as a lazily created singleton. GetActAccumulative
 * asks the server for the activity. Its reply flows through SetAccumulativeinfoMidAutumn, which
 * resets locally saved draw data when the collect id changes, saves the new id, and rebuilds two
 * client lists from the server's exchange entries: moon cake items and shop exchanges.
 * AutumunExchange sends an exchange request and keeps the goods granted on success for
 * GetExchangeList. Each request keeps a busy flag so a second call is dropped until the reply
 * arrives, and each reply reports its outcome through the caller's Callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;
public class MidAutumnMag : PopGiftManager
{
    static MidAutumnMag internals = null;

    /// <summary>
    /// Created on first read. The setter lets callers replace or clear the shared instance; after
    /// it is set to null, the next read makes a fresh one.
    /// </summary>
    public static MidAutumnMag Internals
    {
        get
        {
            if (internals == null)
            {
                internals = new MidAutumnMag();
            }

            return internals;
        }
        set { internals = value; }
    }

    /// <summary>
    /// Handles a server activity reply. NewActCollect must run before SaveNewCollectDropId, because
    /// it compares the stored id with the incoming one; saving first would make them always equal
    /// and skip the reset. Example: stored 5, reply 6 → moon cake time and count are reset, then 6
    /// is saved, and a later reply with 6 resets nothing. OnMoonCakeActive runs last because it
    /// reads m_newCollectActiveInfo, which is set at the top.
    /// </summary>
    private void SetAccumulativeinfoMidAutumn(NewCollectActiveInfo info)
    {
        if (info != null)
        {
            //设置新collectinfo
            m_newCollectActiveInfo = info;
            //检测是否有新活动
            NewActCollect(m_newCollectActiveInfo);
            //保存摇奖id 版本
            SaveNewCollectDropId(m_newCollectActiveInfo.collect_goods_id);
            //根据协议设置大奖预览id
            CollectionManager.Instance.DropIDRangeJudge(m_newCollectActiveInfo.all_goods_id);

            OnMoonCakeActive();
        }
        else if (UnityEngine.Debug.isDebugBuild || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
        {
            UnityEngine.Debug.Log("pvp.NewCollectActiveInfo is Null!");
        }
    }

    //解析活动信息
    private void OnMoonCakeActive()
    {
        // Both client lists are rebuilt from scratch on each reply, so entries from an earlier
        // reply do not linger.
        m_ClientExchangePropList = new List<MidAutumnInfo>();
        /*********************月饼商品列表********************************************************************/
        m_Exchange_prop_InfoList = new List<NewCollectActiveInfo.ExchangeInfo>();
        // The loop reads the server's list directly. Each entry becomes a MidAutumnInfo whose id
        // is cast to E_MoonCakeType; only ids 1 and 2 have names, and MoonCakeBoard shows just
        // those two.
        m_Exchange_prop_InfoList = m_newCollectActiveInfo.exchange_prop_info_list;
        for (int i = 0; i < m_Exchange_prop_InfoList.Count; i++)
        {
            m_actMidAutumnStruct = new MidAutumnInfo();
            m_actMidAutumnStruct.Good_list = new List<GameDefine.ObjectInfo>();
            m_actMidAutumnStruct.Cost_list = new List<GameDefine.ObjectInfo>();
            m_actMidAutumnStruct.moonCakeType = (E_MoonCakeType)m_Exchange_prop_InfoList[i].id;
            m_good_objectInfoStruct = new GameDefine.ObjectInfo();
            // Only the first goods entry is read, so each server entry must carry at least one
            // good, and any further goods are not copied.
            m_good_objectInfoStruct.objectId = m_Exchange_prop_InfoList[i].goods_list[0].id;
            m_good_objectInfoStruct.objectNum = m_Exchange_prop_InfoList[i].goods_list[0].num;
            m_good_objectInfoStruct.objectType =
                (GameDefine.EN_ObjectType)m_Exchange_prop_InfoList[i].goods_list[0].type;
            m_actMidAutumnStruct.Good_list.Add(m_good_objectInfoStruct);
            // Every cost element is copied, in server order, into Cost_list.
            for (int j = 0; j < m_Exchange_prop_InfoList[i].cost_element_list.Count; j++)
            {
                m_cost_objectInfoStruct = new GameDefine.ObjectInfo();
                m_cost_objectInfoStruct.objectId = m_Exchange_prop_InfoList[i].cost_element_list[j].id;
                m_cost_objectInfoStruct.objectNum = m_Exchange_prop_InfoList[i].cost_element_list[j].num;
                m_cost_objectInfoStruct.objectType =
                    (GameDefine.EN_ObjectType)m_Exchange_prop_InfoList[i].cost_element_list[j].type;
                m_actMidAutumnStruct.Cost_list.Add(m_cost_objectInfoStruct);
            }
            m_ClientExchangePropList.Add(m_actMidAutumnStruct);
        }
        /*********************月饼兑换列表********************************************************************/
        m_ClientExchangeList = new List<MidAutumnInfo>();
        m_ExchangeInfoList = new List<NewCollectActiveInfo.ExchangeInfo>();
        // Shop entries carry shopID and the remaining and total exchange counts. Their
        // moonCakeType keeps the struct default of 0, which matches no named moon cake type.
        m_ExchangeInfoList = m_newCollectActiveInfo.exchange_info_list;
        for (int i = 0; i < m_ExchangeInfoList.Count; i++)
        {
            m_actMidAutumnStruct = new MidAutumnInfo();
            m_actMidAutumnStruct.Good_list = new List<GameDefine.ObjectInfo>();
            m_actMidAutumnStruct.Cost_list = new List<GameDefine.ObjectInfo>();
            m_actMidAutumnStruct.shopID = m_ExchangeInfoList[i].id;
            m_actMidAutumnStruct.remindExchangeNum = m_ExchangeInfoList[i].rest_exchange_num;
            m_actMidAutumnStruct.totalexchangeNum = m_ExchangeInfoList[i].total_exchange_num;
            m_good_objectInfoStruct = new GameDefine.ObjectInfo();
            m_good_objectInfoStruct.objectId = m_ExchangeInfoList[i].goods_list[0].id;
            m_good_objectInfoStruct.objectNum = m_ExchangeInfoList[i].goods_list[0].num;
            m_good_objectInfoStruct.objectType = (GameDefine.EN_ObjectType)m_ExchangeInfoList[i].goods_list[0].type;
            m_actMidAutumnStruct.Good_list.Add(m_good_objectInfoStruct);
            var cost_list = m_ExchangeInfoList[i].cost_element_list;
            for (int j = 0; j < cost_list.Count; j++)
            {
                m_cost_objectInfoStruct = new GameDefine.ObjectInfo();
                m_cost_objectInfoStruct.objectId = cost_list[j].id;
                m_cost_objectInfoStruct.objectNum = cost_list[j].num;
                m_cost_objectInfoStruct.objectType = (GameDefine.EN_ObjectType)cost_list[j].type;
                m_actMidAutumnStruct.Cost_list.Add(m_cost_objectInfoStruct);
            }
            m_ClientExchangeList.Add(m_actMidAutumnStruct);
        }
    }

    private void OnExchangeActive()
    {
    }

    /// <summary>
    /// 获取兑换成功物品表
    /// </summary>
    public List<GameDefine.ObjectInfo> GetExchangeList()
    {
        // Returns a new list on each call, built from the goods saved by the last successful
        // exchange reply. It is empty until such a reply arrives, and a failed reply leaves the
        // previous goods in place.
        m_successExchangeList = new List<GameDefine.ObjectInfo>();
        for (int i = 0; i < m_exchange_goods_list.Count; i++)
        {
            m_successExchangeObject.objectId = m_exchange_goods_list[i].id;
            m_successExchangeObject.objectNum = m_exchange_goods_list[i].num;
            m_successExchangeObject.objectType = (GameDefine.EN_ObjectType)m_exchange_goods_list[i].type;
            m_successExchangeList.Add(m_successExchangeObject);
        }
        return m_successExchangeList;
    }

    /// <summary>
    /// Resets the saved moon cake time and draw count only when the incoming collect id differs
    /// from the one last saved.
    /// </summary>
    public void NewActCollect(NewCollectActiveInfo _info)
    {
        if (GetNewCollectDropId() != _info.collect_goods_id)
        {
            //非活动的时候，都是取的服务器的月饼抽奖的次数
            SaveManager.Instance.ResetMoonCakeTime();
            SaveManager.Instance.ResetMoonNum();
        }
    }

    /// <summary>
    /// Item ids for the three moon cake grades; MidAutnmnHintTip and MoonCakeBoard read the
    /// player's counts for these ids from ItemManager.
    /// </summary>
    public int m_CommonMoonCakeId = 8033;
    public int m_MiddleMoonCakeId = 8034;
    public int m_AdvanceMoonCakeId = 8035;
    public int m_specialGunId = 1210;

    /// <summary>
    /// 获取月饼信息列表
    /// </summary>
    public List<MidAutumnInfo> GetMoonCakeList()
    {
        return m_ClientExchangePropList;
    }

    /// <summary>
    /// 获取兑换列表
    /// </summary>
    public List<MidAutumnInfo> GetShopList()
    {
        return m_ClientExchangeList;
    }

    public void SaveNewCollectDropId(ObscuredInt _iD)
    {
        SaveManager.Instance.SaveCollectDropID(_iD);
    }

    public int GetNewCollectDropId()
    {
        return SaveManager.Instance.GetCollectDropID();
    }

    /// <summary>
    /// Builds a reward record with grid id 0 and stores it on the activity info for _activeType,
    /// replacing whatever reward it held.
    /// </summary>
    public void GetAwardGirdId(ObscuredInt _ID, GameDefine.EN_ObjectType _objectType, ActiveType _activeType)
    {
        TurntableRewardInfo turnReward = new TurntableRewardInfo();
        turnReward.grid_id = 0;
        turnReward.goods_id = _ID;
        turnReward.goods_type = (int)_objectType;
        PopGiftManager.Internals.ActiveControls.GetActiveInfo(_activeType).RewardInfo = turnReward;
    }

    /// <summary>
    /// （奖品预览）
    /// 获取第几个大奖的奖品信息
    /// </summary>
    public GameDefine.GetTruthRewardInfo GetTruthReward(ObscuredInt _iD, ActiveType _activeType,
                                                        GameDefine.PHONE_CHANNEL _phoneChannel)
    {
        // Only the sprite and the name are looked up by _iD; the activity type and channel are
        // copied through unchanged.
        GameDefine.GetTruthRewardInfo truthReward = new GameDefine.GetTruthRewardInfo();
        truthReward.pic_id = IconManager.Instance.GetSpriteOfTruthAwardID(_iD);
        truthReward.goods_name = IconManager.Instance.GetNameOfTruthAward(_iD);
        truthReward.activeType = _activeType;
        truthReward.phone_Channel = _phoneChannel;

        return truthReward;
    }

    /// <summary>
    /// 是否有本地兑换记录
    /// </summary>
    public bool isHaveExchange(int id)
    {
        if (SaveManager.Instance.GetMidAutunm(id))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 保存本地兑换记录
    /// </summary>
    public void SaveExchange(ObscuredInt id)
    {
        SaveManager.Instance.SetMidAutunm(id);
    }

    /// <summary>
    /// 是否到提示时段
    /// </summary>
    public bool MidAutnmnHintTip()
    {
        // True as soon as the player holds at least one item of any of the three moon cake grades;
        // all three counts at zero give false.
        if (ItemManager.instance.getItemNumById(m_CommonMoonCakeId) > 0
            || ItemManager.instance.getItemNumById(m_MiddleMoonCakeId) > 0
            || ItemManager.instance.getItemNumById(m_AdvanceMoonCakeId) > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 保存本地服务器月饼抽奖次数
    /// </summary>
    public void SaveMoonCakeNum(ObscuredInt i)
    {
        SaveManager.Instance.SaveMoonNum(i);
    }

    /// <summary>
    /// 获取服务器返回来的月饼抽奖剩余次数；保存在本地，当不在活动时间显示的值
    /// 当在活动期间次数会跟着服务器返回的num走
    /// </summary>
    public ObscuredInt GetMoonCakeNum()
    {
        return SaveManager.Instance.GetMoonNum();
    }

    public void ResetMoonCakeNum()
    {
        int num = SaveManager.Instance.GetMoonNum();
        SaveManager.Instance.SaveMoonNum(-num);
    }

    /// <summary>
    /// True when DateDiffDay reports at least one day between curTime and the saved moon cake time;
    /// a zero or negative difference gives false.
    /// </summary>
    public bool IsSetMoonCake(DateTime curTime)
    {
        DateTime saveTime = SaveManager.Instance.GetMoonCakeTime();
        int days = DateDiffDay(curTime, saveTime);
        if (days >= 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Busy flag for GetActAccumulative. It is set before the request and cleared in
    /// OnActAccumulativeMoonCake after the callback runs.
    /// </summary>
    ObscuredBool m_isAccumulative = false;
    private Callback m_CurAccumulCallback = null;

    /// <summary>
    /// 请求当前领取积累送信息
    /// </summary>
    public void GetActAccumulative(Callback _callback)
    {
        // A call made while a request is outstanding returns at once, and its callback is never
        // invoked.
        if (m_isAccumulative)
        {
            return;
        }
        m_isAccumulative = true;
        m_CurAccumulCallback = _callback;
        NetUtil.Instance.GetActivityState(OnActAccumulativeMoonCake, 17, 2, true);
    }

    //积累送活动信息返回
    private void OnActAccumulativeMoonCake(uint _cmd, byte[] _content)
    {
        //获取协议数据
        var res = Network.PackCodec.Deserialize<GetActiveInfoRes>(_content);
        //数据异常
        if (res != null)
        {
            //是否开始
            if (res.new_collect_info != null)
            {
                // The lists are rebuilt before the callback runs, so the caller can read
                // GetMoonCakeList and GetShopList right away.
                SetAccumulativeinfoMidAutumn(res.new_collect_info);
                m_CurAccumulCallback(ActiveNetStatus.Successful);
            }
            else
            {
                // A reply without new_collect_info means the activity is not open, and the cached
                // lists are left untouched.
                m_CurAccumulCallback(ActiveNetStatus.ActiveNotOpen);
            }
        }
        else
        {
            m_CurAccumulCallback(ActiveNetStatus.NetLinkFailure);
        }
        // Cleared only after the callback returns, so a new request started from inside the
        // callback is ignored.
        m_isAccumulative = false;
    }

    /// <summary>
    /// Value type, so copies share the same Good_list and Cost_list instances, and editing a list
    /// through one copy shows in all. Moon cake entries fill moonCakeType; shop entries fill shopID
    /// and the two exchange counts.
    /// </summary>
    public struct MidAutumnInfo
    {
        private List<GameDefine.ObjectInfo> good_list;

        public List<GameDefine.ObjectInfo> Good_list
        {
            set { good_list = value; }
            get { return good_list; }
        }

        private List<GameDefine.ObjectInfo> cost_list;

        public List<GameDefine.ObjectInfo> Cost_list
        {
            set { cost_list = value; }
            get { return cost_list; }
        }

        public int totalexchangeNum;
        public int remindExchangeNum;
        public int shopID;
        //月饼类型
        public E_MoonCakeType moonCakeType;
    }

    /// <summary>
    /// Values match the server entry ids that OnMoonCakeActive casts to this type.
    /// </summary>
    public enum E_MoonCakeType
    {
        EnmCommonMoonCake = 1, //初级月饼
        EnmMiddleMoonCake = 2, //中级月饼
    }

    /// <summary>
    /// Goods granted by the last successful exchange. Replaced on each status-0 reply and read by
    /// GetExchangeList.
    /// </summary>
    private List<GoodsInfo> m_exchange_goods_list = new List<GoodsInfo>();
    public bool NetisOk = false;
    /// <summary>
    /// MoonCakeBoard.Awake assigns its count-refresh and item-refresh methods to these two actions.
    /// </summary>
    public Action m_moonCakeTextReset;
    public Action m_moonCakeReset;
    /// <summary>
    /// Scratch fields reused while OnMoonCakeActive builds entries.
    /// </summary>
    MidAutumnInfo m_actMidAutumnStruct;
    GameDefine.ObjectInfo m_good_objectInfoStruct;
    GameDefine.ObjectInfo m_cost_objectInfoStruct;

    List<MidAutumnInfo> m_ClientExchangePropList;
    List<MidAutumnInfo> m_ClientExchangeList;
    List<NewCollectActiveInfo.ExchangeInfo> m_Exchange_prop_InfoList;
    List<NewCollectActiveInfo.ExchangeInfo> m_ExchangeInfoList;

    /// <summary>
    /// Busy flag for AutumunExchange, cleared in OnAutumnExchange after the callback runs.
    /// </summary>
    bool m_isGetAutumnExchange = false;
    Callback m_CurAutumnExchangeBack = null;

    List<GameDefine.ObjectInfo> m_successExchangeList;
    GameDefine.ObjectInfo m_successExchangeObject;

    NewCollectActiveInfo m_newCollectActiveInfo;

    public bool IsInit = false;

    /// <summary>
    /// Sends an exchange request for the activity of _activeType. The active id comes from the
    /// shared activity controls, and every entry of _goodsInfoList is copied into the request. A
    /// call is ignored while a previous exchange is still pending.
    /// </summary>
    public void AutumunExchange(Callback _Callback, ObscuredInt _exchangeType, ObscuredInt _ExchangeId, List<GoodsInfo> _goodsInfoList,
                                ActiveType _activeType)
    {
        if (m_isGetAutumnExchange)
        {
            return;
        }
        m_isGetAutumnExchange = true;
        m_CurAutumnExchangeBack = _Callback;

        uint cmd = 100096u;
        CSNewCollectExchangeReq req = new CSNewCollectExchangeReq();
        req.active_id = (int)PopGiftManager.Internals.ActiveControls.GetActiveInfo(_activeType).m_active_id;
        req.active_type = (int)_activeType;
        req.exchange_type = _exchangeType;
        req.reward_id = _ExchangeId;
        for (int i = 0; i < _goodsInfoList.Count; ++i)
        {
            req.owned_goods_list.Add(_goodsInfoList[i]);
        }

        HttpUtility.Instance.HttpRequest(2, false, true, cmd, req,
                                         OnAutumnExchange);
    }

    //兑换返回
    private void OnAutumnExchange(uint _cmd, byte[] _content)
    {
        CSNewCollectExchangeRes response = Network.PackCodec.Deserialize<CSNewCollectExchangeRes>(_content);

        if (response != null)
        {
            // Status 0 is success, 11 maps to EnmExchangeNoNum, and any other status to
            // EnmConditionFaild. A null response is reported as a network failure.
            if (response.status == 0)
            {
                // Clearing first means GetExchangeList reflects only this reply.
                m_exchange_goods_list.Clear();

                for (int i = 0; i < response.exchange_goods_list.Count; ++i)
                {
                    m_exchange_goods_list.Add(response.exchange_goods_list[i]);
                }
                m_CurAutumnExchangeBack(ActiveNetStatus.Successful);
            }
            else if (response.status == 11)
            {
                m_CurAutumnExchangeBack(ActiveNetStatus.EnmExchangeNoNum);
            }
            else
            {
                m_CurAutumnExchangeBack(ActiveNetStatus.EnmConditionFaild);
            }
        }
        else
        {
            m_CurAutumnExchangeBack(ActiveNetStatus.NetLinkFailure);
        }
        m_isGetAutumnExchange = false;
    }
}
