/*
 * Fetches activity data from the server, turns the server messages into client-side structs and
 * hands them to the UI through getter methods. GetActAccumulative sends one request, and
 * OnActAccumulativeActive uses the stored listType to fill one of three sets: the collect reward
 * list, the new-collect exchange lists or the turntable grid list. It then invokes the caller's
 * callback with a status. The draw, server-box and exchange calls follow the same pattern: a busy
 * flag drops repeat calls until the response handler clears it, and the handler stores the server
 * result in a field and reports a status. A matching getter (GetDrawAward, GetServerOpenBox,
 * GetExchangeList) converts that stored result, so it should be read only after a Successful
 * callback, and ownGoodsList must run before CostItemExchange, which reuses the list it builds.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;
/// <summary>
/// 这个脚本主要是通过获取活动类型，调取相应的脚本，获取对应活动的数据存储到sturct结构体中，然后根据结构体提供的接口，返回
/// 对应的数据，提供给界面去使用。
/// </summary>

public class PopUiInternetDataMag : PopGiftManager
{

	#region Private---------------------------------
	/// <summary>
	/// Backing field for the lazily created shared instance returned by Internals.
	/// </summary>
	private static PopUiInternetDataMag internals;
	/// <summary>
	/// 收集豪礼
	/// </summary>
	private CollectActiveInfo m_CollectActiveInfo;

	/// <summary>
	/// Activity type of the latest GetActAccumulative call; NewActCollect saves it as the active
	/// id.
	/// </summary>
	private PopGiftManager.ActiveType m_activeType;

	/// <summary>
	/// 获取累积活动的类型,0表示收集豪礼
    /// 1表示新的收集豪礼
    /// 2表示转盘
	/// </summary>
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt listType;
    /// <summary>
    /// Busy flag for ActiveDraw: set when a draw request is sent and cleared in OnActiveDraw; while
    /// it is set, further draw calls return without doing anything.
    /// </summary>
    private bool m_isGetDraw = false;
    private Callback m_CurDrawBack;
    /// <summary>
    /// Jackpot from the last draw response with status 0, read by GetDrawAward.
    /// </summary>
    private JackpotGoodsInfo m_Jockpot;
    /// <summary>
    /// 新收集豪礼
    /// </summary>
    private NewCollectActiveInfo m_newCollectActiveInfo;
    /// <summary>
    /// Scratch values rebuilt for each server entry in OnNewCollectActiveData; NewCollectInfo is a
    /// struct, so each Add stores a copy, and each iteration gets its own new Good_list and
    /// Cost_list.
    /// </summary>
    private NewCollectInfo m_actNewCollectStruct;
    private GameDefine.ObjectInfo m_goodObj_Struct;
    private GameDefine.ObjectInfo m_costObj_Struct;
    /// <summary>
    /// Client-side conversions of the server's exchange_prop_info_list and exchange_info_list,
    /// rebuilt on each new-collect response and returned by GetNewCollectPropList and
    /// GetNewCollectInfoList.
    /// </summary>
    private List<NewCollectInfo> m_client_exchange_Prop_List;
    private List<NewCollectInfo> m_client_exchange_info_List;
    private List<NewCollectActiveInfo.ExchangeInfo> m_server_exchange_Prop_List;
    private List<NewCollectActiveInfo.ExchangeInfo> m_server_exchange_info_List;
    /// <summary>
    /// Goods granted by the last successful new-collect exchange; cleared and refilled in
    /// OnNewCollectExchange and converted by GetExchangeList. Starts as an empty list, never null.
    /// </summary>
    private List<GoodsInfo> m_exchange_goods_list = new List<GoodsInfo>();

	/// <summary>
	/// 限时转盘
	/// </summary>
	private TurntableInfo m_TurntableStruct;
	/// <summary>
	/// Turntable section of the last activity response, read by OnTurnTableData.
	/// </summary>
	private TurntableActiveInfo m_TurntableInfo;
    //存储转到的物品
	private List<TurntableInfo> m_turnTableObjectList;
    //开启服务器的物品
    private GameDefine.ObjectInfo m_ServerOpenStruct;
    /// <summary>
    /// Reward from the last OnServerOpenBox with status 0, converted by GetServerOpenBox.
    /// </summary>
    private GoodsInfo m_ServerRewardGoodsInfo;
    /// <summary>
    /// Busy flag for ServerOpenBox, cleared at the end of OnServerOpenBox.
    /// </summary>
    private bool m_isServerOpen = false;
    private Callback m_CurServerOpenBack;

    /// <summary>
    /// Busy flag for GetActAccumulative; reset at the end of OnActAccumulativeActive whatever the
    /// status.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool m_isAccumulative = false;
    /// <summary>
    /// 请求获得累积活动信息
    /// </summary>
    Callback m_CurAccumuCallback;

    /// <summary>
    /// Busy flag for CollectExchange, cleared at the end of OnCollectExchange.
    /// </summary>
    bool m_isGetCollectExchange = false;

    Callback m_collectExchangeBack;

    /// <summary>
    /// Busy flag for NewCollectExchange, cleared at the end of OnNewCollectExchange.
    /// </summary>
    bool m_isGetNewCollectExchange = false;
    Callback m_CurNewCollectExchangeBack;
    GameDefine.ObjectInfo m_successExchangeObject;
    List<GameDefine.ObjectInfo> m_successExchangeList;
    /// <summary>
    /// List built by the last ownGoodsList call; CostItemExchange indexes it in step with
    /// Cost_list.
    /// </summary>
    List<GoodsInfo> m_owngoodsList;
    GoodsInfo m_ownGoodStruct;

    /// <summary>
    /// Values follow declaration order 0 to 4. OnCollectActiveData casts server_package_id straight
    /// into this enum, so id 2 becomes EnmSecondAnniversarythree, and ServerOpenBox sends the
    /// number back as server_package_id. An id outside 0 to 4 still casts, to an unnamed value.
    /// </summary>
    public enum E_PackageType//两周年的各个礼盒的服务器Id
    {
        EnmSecondAnniversaryone,
        EnmSecondAnniversarytwo,
        EnmSecondAnniversarythree,
        EnmSecondAnniversaryforth,
        EnmSecondAnniversaryfive,
    }
	#endregion

	#region Public----------------------------------
	/// <summary>
	/// Creates the instance on first read; the setter lets another instance replace it.
	/// </summary>
	public static PopUiInternetDataMag Internals
	{
		get
		{
			if (internals == null)
			{
				internals = new PopUiInternetDataMag();
			}
			return internals;
		}
		set { internals = value; }
	}
    public bool isInit;
    /// <summary>
    /// Stores the collect data, saves the activity id and rebuilds the reward list; a null info
    /// changes nothing and only logs in debug builds or the Windows editor.
    /// </summary>
    void SetAccumulativeCollect(pvp.CollectActiveInfo info)
    {
        if (info != null)
        {
            m_CollectActiveInfo = info;
            NewActCollect();
            OnCollectActiveData();
        }
        else
        {
            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
                Debug.Log("pvp.collect_info is Null!!!");
        }
    }
    /// <summary>
    /// Writes the current activity type as the saved active id only when it differs from the stored
    /// one; the collect and new-collect paths call this, the turntable path does not.
    /// </summary>
    void NewActCollect()
    {
        //保存新活动Id
        if (SaveManager.Instance.GetActiveId() != (int)m_activeType)
        {
            SaveManager.Instance.SaveActiveId((int)m_activeType);
        }
    }
    List<CollectRewardInfo> m_collectRewardInfoList = new List<CollectRewardInfo>();
    /// <summary>
    /// Rebuilds m_collectRewardInfoList from m_CollectActiveInfo, with one CollectRewardInfo per
    /// reward_info entry holding its package type, required collect count and reward objects. The
    /// list is cleared first, so an empty reward_info leaves it empty.
    /// </summary>
    void OnCollectActiveData() {
        m_collectRewardInfoList.Clear();
        for (int i = 0; i < m_CollectActiveInfo.reward_info.Count; i++)
        {
            CollectRewardInfo structCollect = new CollectRewardInfo();
            structCollect.packageType = (E_PackageType)(m_CollectActiveInfo.reward_info[i].server_package_id);//礼包Id
            structCollect.consume_CollectNum = m_CollectActiveInfo.reward_info[i].consume_collect_num;//兑换所需炸药数量
            structCollect.ObjectinfoList = new List<GameDefine.ObjectInfo>();
            structCollect.ObjectinfoList.Clear();
            GameDefine.ObjectInfo ObjInfo = new GameDefine.ObjectInfo();
            for (int j = 0; j < m_CollectActiveInfo.reward_info[i].rewards.Count; j++)
            {
                ObjInfo.objectId = m_CollectActiveInfo.reward_info[i].rewards[j].id;
                ObjInfo.objectType = (GameDefine.EN_ObjectType)m_CollectActiveInfo.reward_info[i].rewards[j].type;
                ObjInfo.objectNum = m_CollectActiveInfo.reward_info[i].rewards[j].num;
                structCollect.ObjectinfoList.Add(ObjInfo);
            }
            m_collectRewardInfoList.Add(structCollect);
        }
    }
    /// <summary>
    /// Client view of one collect reward tier: which package it is, which objects it grants and how
    /// many collected items it costs.
    /// </summary>
    public struct CollectRewardInfo
    {
        public E_PackageType packageType;
        public List<GameDefine.ObjectInfo> ObjectinfoList;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt consume_CollectNum;
    }
    /// <summary>
    /// Returns the held list itself, not a copy; the next collect response clears and refills it.
    /// </summary>
    public List<CollectRewardInfo> GetCollectrewardList() {
        return m_collectRewardInfoList;
    }

    /// <summary>
    /// Same flow as SetAccumulativeCollect for the new-collect data; a null info only logs in debug
    /// builds or the Windows editor.
    /// </summary>
    void SetAccumulativeNewCollect(pvp.NewCollectActiveInfo info)
    {
        if (info != null)
        {
            m_newCollectActiveInfo = info;
            NewActCollect();
            OnNewCollectActiveData();
        }
        else
        {
            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
                Debug.Log("pvp.new_collect_info is Null!");
        }

    }
    /// <summary>
    /// Converts the two server lists of m_newCollectActiveInfo into NewCollectInfo lists. Each
    /// entry keeps only the first element of goods_list as its single Good_list item, so it expects
    /// at least one good per entry, and copies every cost element into Cost_list. Only
    /// exchange_info_list entries carry shopId and the remaining and total exchange counts; prop
    /// entries leave them at 0.
    /// </summary>
    void OnNewCollectActiveData()
    {
        m_client_exchange_Prop_List = new List<NewCollectInfo>();
        m_server_exchange_Prop_List = new List<NewCollectActiveInfo.ExchangeInfo>();
        m_server_exchange_Prop_List = m_newCollectActiveInfo.exchange_prop_info_list;
        for (int i = 0; i < m_server_exchange_Prop_List.Count; i++)
        {
            m_actNewCollectStruct = new NewCollectInfo();
            m_actNewCollectStruct.Good_list = new List<GameDefine.ObjectInfo>();
            m_actNewCollectStruct.Cost_list = new List<GameDefine.ObjectInfo>();
            m_goodObj_Struct = new GameDefine.ObjectInfo();
            m_goodObj_Struct.objectId = m_server_exchange_Prop_List[i].goods_list[0].id;
            m_goodObj_Struct.objectNum = m_server_exchange_Prop_List[i].goods_list[0].num;
            m_goodObj_Struct.objectType = (GameDefine.EN_ObjectType)m_server_exchange_Prop_List[i].goods_list[0].type;
            m_actNewCollectStruct.Good_list.Add(m_goodObj_Struct);
            for (int j = 0; j < m_server_exchange_Prop_List[i].cost_element_list.Count; j++)
            {
                m_costObj_Struct = new GameDefine.ObjectInfo();
                m_costObj_Struct.objectId = m_server_exchange_Prop_List[i].cost_element_list[j].id;
                m_costObj_Struct.objectNum = m_server_exchange_Prop_List[i].cost_element_list[j].num;
                m_costObj_Struct.objectType = (GameDefine.EN_ObjectType)m_server_exchange_Prop_List[i].cost_element_list[j].type;
                m_actNewCollectStruct.Cost_list.Add(m_costObj_Struct);
            }
            m_client_exchange_Prop_List.Add(m_actNewCollectStruct);
        }
        m_client_exchange_info_List = new List<NewCollectInfo>();
        m_server_exchange_info_List = new List<NewCollectActiveInfo.ExchangeInfo>();
        m_server_exchange_info_List = m_newCollectActiveInfo.exchange_info_list;
        for (int i = 0; i < m_server_exchange_info_List.Count; i++)
        {
            {
                m_actNewCollectStruct = new NewCollectInfo();
                m_actNewCollectStruct.Good_list = new List<GameDefine.ObjectInfo>();
                m_actNewCollectStruct.Cost_list = new List<GameDefine.ObjectInfo>();
                m_actNewCollectStruct.shopId = m_server_exchange_info_List[i].id;//激活该条兑换（ShopId）
                m_actNewCollectStruct.remindexchangeNum = m_server_exchange_info_List[i].rest_exchange_num;//该条兑换剩余兑换次数（RemindexchangeNum）
                m_actNewCollectStruct.totalchangeNum = m_server_exchange_info_List[i].total_exchange_num;//兑换总共的次数（totalchangeNum）
                m_goodObj_Struct = new GameDefine.ObjectInfo();
                m_goodObj_Struct.objectId = m_server_exchange_info_List[i].goods_list[0].id;
                m_goodObj_Struct.objectNum = m_server_exchange_info_List[i].goods_list[0].num;
                m_goodObj_Struct.objectType = (GameDefine.EN_ObjectType)m_server_exchange_info_List[i].goods_list[0].type;
                m_actNewCollectStruct.Good_list.Add(m_goodObj_Struct);//兑换获得的物品（Good）
                List<GoodsInfo> _CostInfolist = m_server_exchange_info_List[i].cost_element_list;
                for (int j = 0; j < _CostInfolist.Count; j++)
                {
                    m_costObj_Struct = new GameDefine.ObjectInfo();
                    m_costObj_Struct.objectId = _CostInfolist[j].id;
                    m_costObj_Struct.objectNum = _CostInfolist[j].num;
                    m_costObj_Struct.objectType = (GameDefine.EN_ObjectType)_CostInfolist[j].type;
                    m_actNewCollectStruct.Cost_list.Add(m_costObj_Struct);//兑换所图案（Cost_list）
                }
            }
            m_client_exchange_info_List.Add(m_actNewCollectStruct);
        }
    }
    /// <summary>
    /// Both getters return the lists held here, which are replaced on each new-collect response and
    /// are null before the first one.
    /// </summary>
    public List<NewCollectInfo> GetNewCollectPropList() {
        return m_client_exchange_Prop_List;
    }
    public List<NewCollectInfo> GetNewCollectInfoList() {
        return m_client_exchange_info_List;
    }
    /// <summary>
    /// One exchange row: what it yields (Good_list) and what it costs (Cost_list). A default
    /// instance has null lists, so ownGoodsList and CostItemExchange would throw on it.
    /// </summary>
    public struct NewCollectInfo
    {
        public int totalchangeNum;
        public int remindexchangeNum;
        public int shopId;
        List<GameDefine.ObjectInfo> good_list;
        List<GameDefine.ObjectInfo> cost_list;
        public List<GameDefine.ObjectInfo> Good_list
        {
            get
            {
                return good_list;
            }
            set
            {
                good_list = value;
            }
        }
        public List<GameDefine.ObjectInfo> Cost_list
        {
            get
            {
                return cost_list;
            }
            set
            {
                cost_list = value;
            }
        }
    }

    /// <summary>
    /// Stores the turntable data and rebuilds the grid list; a null info only logs in debug builds
    /// or the Windows editor.
    /// </summary>
    void SetAccumulativeTurnTable(pvp.TurntableActiveInfo info)
    {
        if (info != null)
        {
            m_TurntableInfo = info;
            OnTurnTableData();
        }
        else
        {

            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
                Debug.Log("pvp.TurntableInfo is Null!");
        }

    }
    /// <summary>
    /// Creates a new m_turnTableObjectList with one TurntableInfo per jackpot, copying grid id,
    /// goods id, count, type, name and picture id. The previous list object is replaced rather than
    /// cleared, so callers holding it keep the old contents.
    /// </summary>
    void OnTurnTableData() {
       m_turnTableObjectList = new List<TurntableInfo>();
       m_turnTableObjectList.Clear();
        for (int i = 0; i < m_TurntableInfo.jockpots.Count; i++)
        {
            m_TurntableStruct = new TurntableInfo();
            JackpotGoodsInfo infos = m_TurntableInfo.jockpots[i];
            m_TurntableStruct.gridId = infos.grid_id;
            m_TurntableStruct.objectInfo.objectId = infos.goods_id;
            m_TurntableStruct.objectInfo.objectNum = infos.goods_num;
            m_TurntableStruct.objectInfo.objectType = (GameDefine.EN_ObjectType)infos.goods_type;
            m_TurntableStruct.goodName = infos.goods_name;
            m_TurntableStruct.goodPic_Id = infos.pic_id;
            m_turnTableObjectList.Add(m_TurntableStruct);
        }
    }
    /// <summary>
    /// Null until the first turntable response arrives.
    /// </summary>
    public List<TurntableInfo> GetTurntableObjectList() {
        return m_turnTableObjectList;
    }
    /// <summary>
    /// 限时转盘的格子信息
    /// </summary>
    public struct TurntableInfo
    {
        public GameDefine.ObjectInfo objectInfo;
        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt gridId;
        public string goodName;
        public string goodPic_Id;
    }
	/// <summary>
	/// 限时转盘信息点击抽奖按钮后的返回结果，（包含抽到的物品和抽到的物品的girdId）结构体
	/// </summary>
    public struct DrawPrizeInfo
	{
		public GameDefine.ObjectInfo objectInfo;

		/// <summary>
		/// Grid the draw landed on, copied from the jackpot's grid_id.
		/// </summary>
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt girdId;
    }
    /// <summary>
    /// Builds the result of the last draw from m_Jockpot, which OnActiveDraw stores on status 0;
    /// call it only after ActiveDraw reported Successful.
    /// </summary>
    public DrawPrizeInfo GetDrawAward()
    {
        DrawPrizeInfo structDrawPrize = new DrawPrizeInfo();
        structDrawPrize.objectInfo.objectId = m_Jockpot.goods_id;
        structDrawPrize.objectInfo.objectNum = m_Jockpot.goods_num;
        structDrawPrize.girdId = m_Jockpot.grid_id;
        structDrawPrize.objectInfo.objectType = (GameDefine.EN_ObjectType)m_Jockpot.goods_type;
        return structDrawPrize;
    }

	/// <summary>
	/// 打开服务器记录物品包
	/// </summary>
	public GameDefine.ObjectInfo GetServerOpenBox()
	{
        
        // Converts the reward stored by the last successful OnServerOpenBox into an ObjectInfo;
        // read it only after ServerOpenBox reported Successful.
        m_ServerOpenStruct = new GameDefine.ObjectInfo();
        m_ServerOpenStruct.objectId = m_ServerRewardGoodsInfo.id;
        m_ServerOpenStruct.objectNum = m_ServerRewardGoodsInfo.num;
        m_ServerOpenStruct.objectType = (GameDefine.EN_ObjectType)m_ServerRewardGoodsInfo.type;
        return m_ServerOpenStruct;
	}
    /// <summary>
    /// Returns a new list on each call, converted from m_exchange_goods_list; it is empty until a
    /// new-collect exchange succeeds.
    /// </summary>
    public List<GameDefine.ObjectInfo> GetExchangeList() {
        m_successExchangeList = new List<GameDefine.ObjectInfo>();
        for (int i = 0; i < m_exchange_goods_list.Count; i++) {
            m_successExchangeObject = new GameDefine.ObjectInfo();
            m_successExchangeObject.objectId = m_exchange_goods_list[i].id;
            m_successExchangeObject.objectNum = m_exchange_goods_list[i].num;
            m_successExchangeObject.objectType = (GameDefine.EN_ObjectType)m_exchange_goods_list[i].type;
            m_successExchangeList.Add(m_successExchangeObject);
        }
        return m_successExchangeList;
    }
    /// <summary>
    /// For each cost of the row, reports how many the player owns: diamonds and gold come from
    /// PlayerDataManager cast to int, and any other type from the item count by id. The result
    /// keeps Cost_list order and is also stored in m_owngoodsList for CostItemExchange. Example: a
    /// cost in gold with 250 gold owned gives an entry with the gold type and num 250.
    /// </summary>
    public List<GoodsInfo> ownGoodsList(NewCollectInfo _infoStruct) {
        m_owngoodsList = new List<GoodsInfo>();
        for (int i = 0; i < _infoStruct.Cost_list.Count; i++) {
            m_ownGoodStruct = new GoodsInfo();
            m_ownGoodStruct.id = _infoStruct.Cost_list[i].objectId;
            m_ownGoodStruct.type = (int)_infoStruct.Cost_list[i].objectType;
            if (_infoStruct.Cost_list[i].objectType == GameDefine.EN_ObjectType.ObjectDiamond)
            {
                m_ownGoodStruct.num = (int)PlayerDataManager.GetInstance().Diamonds;
            }
            else if (_infoStruct.Cost_list[i].objectType == GameDefine.EN_ObjectType.ObjectGold)
            {
                m_ownGoodStruct.num = (int)PlayerDataManager.GetInstance().GoldMoney;
            }
            else
            {
                m_ownGoodStruct.num =  ItemManager.instance.getItemNumById(_infoStruct.Cost_list[i].objectId);
            }
            m_owngoodsList.Add(m_ownGoodStruct);
        }
        return m_owngoodsList;
    }
    /// <summary>
    /// Deducts each cost locally, indexing m_owngoodsList in step with Cost_list, so call
    /// ownGoodsList with the same row first; otherwise the list is null or shorter and indexing
    /// throws. Type 1 is taken from diamonds, type 2 through MoneyChange and any other type from
    /// the item stock; a cost of 30 becomes a change of -30.
    /// </summary>
    public void CostItemExchange(NewCollectInfo _infoStruct) {
        for (int i = 0; i < _infoStruct.Cost_list.Count; i++) {
            if (m_owngoodsList[i].type == 1)
            {
                PlayerDataManager.GetInstance().DiamondsChange(-(int)_infoStruct.Cost_list[i].objectNum);
            }
            else if (m_owngoodsList[i].type == 2)
            {
                PlayerDataManager.GetInstance().MoneyChange(-(int)_infoStruct.Cost_list[i].objectNum);
            }
            else
            {
                ItemManager.instance.AddItem(_infoStruct.Cost_list[i].objectId, -(int)_infoStruct.Cost_list[i].objectNum);
            }
        }
    }
    /// <summary>
    /// Asks MidAutumnMag for the real-prize result and for the grid of the won object, then opens
    /// the phone UI with that result.
    /// </summary>
    public void GetTruthPrize(ObscuredInt _objectId, GameDefine.EN_ObjectType _objectType, ActiveType _activeType,GameDefine.PHONE_CHANNEL _phoneChannel)
    {
        GameDefine.GetTruthRewardInfo _getTruthRewardInfo = new GameDefine.GetTruthRewardInfo();
        _getTruthRewardInfo = MidAutumnMag.Internals.GetTruthReward(_objectId,_activeType,_phoneChannel);//获取中奖结果
        MidAutumnMag.Internals.GetAwardGirdId(_objectId, _objectType, _activeType);//获取对应的girdId
        PopUiManager.GetInstance().ShowPhoneUI(_getTruthRewardInfo);
    }
    /// <summary>
    /// Starts the activity-info request. _type picks how OnActAccumulativeActive reads the answer:
    /// 0 for collect, 1 for new collect, 2 for turntable. While a request is pending, later calls
    /// return at once and their callback is never invoked.
    /// </summary>
    public void GetActAccumulative(Callback _callback,ActiveType _activeType,int _type)
    {
        if (m_isAccumulative)
            return;
        m_isAccumulative = true;
        listType = _type;
        m_activeType = _activeType;
        m_CurAccumuCallback = _callback;
        NetUtil.Instance.GetActivityState(OnActAccumulativeActive, (int)_activeType, 2, true);
    }
    /// <summary>
    /// Dispatches on listType. For the chosen type, a present section is stored and converted and
    /// the callback gets Successful, while a missing section gives ActiveNotOpen; a response that
    /// fails to deserialize gives NetLinkFailure. A listType other than 0 to 2 invokes no callback,
    /// and the busy flag is cleared last in every case.
    /// </summary>
    void OnActAccumulativeActive(uint _cmd, byte[] _content)
    {
        GetActiveInfoRes res = PackCodec.Deserialize<GetActiveInfoRes>(_content);
        if (res != null)
        {
            switch ((int)listType)
            {
                case 0:
                    if (res.collect_info != null)
                    {
                        SetAccumulativeCollect(res.collect_info);
                        // Saves a non-zero collect goods id; CollectExchange later reads it to
                        // count how many collect items the player holds.
                        if (res.collect_info.collect_goods_id != 0)
                        {
                            SaveManager.Instance.SaveCollectID(res.collect_info.collect_goods_id);
                        }
                        m_CurAccumuCallback(ActiveNetStatus.Successful);
                    }
                    else
                    {
                        m_CurAccumuCallback(ActiveNetStatus.ActiveNotOpen);
                    }
                    break;
                case 1:
                    if (res.new_collect_info != null)
                    {
                        SetAccumulativeNewCollect(res.new_collect_info);
                        m_CurAccumuCallback(ActiveNetStatus.Successful);
                    }
                    else
                    {
                        m_CurAccumuCallback(ActiveNetStatus.ActiveNotOpen);
                    }
                    break;
                case 2:
                    if (res.turntable_info != null)
                    {
                        SetAccumulativeTurnTable(res.turntable_info);
                        m_CurAccumuCallback(ActiveNetStatus.Successful);
                    }
                    else 
                    {
                        m_CurAccumuCallback(ActiveNetStatus.ActiveNotOpen);
                    }
                    break;
                default:
                    
                    break;
            }

        }
        else
        {
            m_CurAccumuCallback(ActiveNetStatus.NetLinkFailure);
        }
        m_isAccumulative = false;
    }


	/// <summary>
	/// 限时转盘
	/// </summary>
    /// <param name="_activeType">活动类型。</param>
    /// <param name="_callBack">抽奖后的回调</param>
    public void ActiveDraw(Callback _callBack, ActiveType _activeType,pvp.EnmActiveType _enmactiveType)
    {
        // Sends a lottery draw for the activity's id; a second call before OnActiveDraw runs is
        // ignored.
        if (m_isGetDraw)
            return;
        m_isGetDraw = true;
        m_CurDrawBack = _callBack;
        uint CmdId = 100068;//获取抽奖信息
        CSLuckDrawReq req = new CSLuckDrawReq();
        req.machine_code = FunctionSwitch.UID;
        req.active_id = PopGiftManager.Internals.ActiveControls.GetActiveInfo(_activeType).m_active_id;
        req.active_type = _enmactiveType;
        HttpUtility.Instance.HttpRequest(2, false, true, CmdId, req, OnActiveDraw);

    }
    /// <summary>
    /// Status 0 stores the jackpot for GetDrawAward and reports Successful. Any other status
    /// reports IntegralAnomaly and keeps the previous jackpot, and a null response reports
    /// NetLinkFailure.
    /// </summary>
    void OnActiveDraw(uint _cmd, byte[] _content)
    {
        CSLuckRrawRes _res = PackCodec.Deserialize<CSLuckRrawRes>(_content);
        if (_res != null)
        {
            if (_res.status == 0)
            {
                m_Jockpot = _res.jockpot;

                m_CurDrawBack(ActiveNetStatus.Successful);
            }
            else
            {
                m_CurDrawBack(ActiveNetStatus.IntegralAnomaly);
            }
        }
        else
        {
            m_CurDrawBack(ActiveNetStatus.NetLinkFailure);
        }

        m_isGetDraw = false;
    }
    /// <summary>
    /// 打开记录物品包
    /// </summary>
    /// <param name="_callBack"></param>
    /// <param name="_PackageType"></param>
    public void ServerOpenBox(Callback _callBack, E_PackageType _PackageType)
    {
        // Requests opening of the recorded package, sending the enum's numeric value as
        // server_package_id; repeat calls while one is pending are ignored.
        if (m_isServerOpen)
            return;
        m_isServerOpen = true;
        m_CurServerOpenBack = _callBack;
        uint cmdId = 100094;//发送打开服务器记录物品包的请求
        CSOpenServerPackageReq req = new CSOpenServerPackageReq();
        req.package_id = 111111;
        req.package_type = 15;
        req.server_package_id = (int)_PackageType;
        HttpUtility.Instance.HttpRequest(2, false, true, cmdId, req, OnServerOpenBox);
    }
    /// <summary>
    /// Status 0 stores the reward for GetServerOpenBox before reporting Successful. Other statuses
    /// report IntegralAnomaly, and a null response reports NetLinkFailure.
    /// </summary>
    public void OnServerOpenBox(uint _cmd, byte[] _content)
    {
        CSOpenServerPackageRes res = PackCodec.Deserialize<CSOpenServerPackageRes>(_content);
        if (res != null)
        {
            if (res.status == 0)
            {
                m_ServerRewardGoodsInfo = res.reward;

                m_CurServerOpenBack(ActiveNetStatus.Successful);
            }
            else
            {
                m_CurServerOpenBack(ActiveNetStatus.IntegralAnomaly);
            }
        }
        else
        {
            m_CurServerOpenBack(ActiveNetStatus.NetLinkFailure);
        }
        m_isServerOpen = false;
    }
    /// <summary>
    /// 收集豪礼领取物品界面
    /// </summary>
    /// <param name="_callBack">接受服务器的返回结果</param>
    /// <param name="_activeType">将活动对象的Type传入该方法中（为了获取活动Id）</param>
    /// <param name="_exchangeId">兑换的物品id</param>
    public void CollectExchange(Callback _callBack, ObscuredInt _exchangeId, ActiveType _activeType)
    {

        // Ignores calls while a collect exchange is pending. The request carries the player's
        // current count of the item whose id was saved from collect_info, the chosen reward level
        // and the diamond count.
        if (m_isGetCollectExchange)
            return;

        m_isGetCollectExchange = true;
        m_collectExchangeBack = _callBack;
        uint cmdId = 100048;//领取物品
        CollectExchangeReq req = new CollectExchangeReq();
        req.machine_code = FunctionSwitch.UID;
        req.cur_collect_num =  ItemManager.instance.getItemNumById(SaveManager.Instance.GetCollectID());
        req.reward_level = _exchangeId;
        req.diamond_num = (int)PlayerDataManager.GetInstance().Diamonds;
        req.active_id = PopGiftManager.Internals.ActiveControls.GetActiveInfo(_activeType).m_active_id;
        HttpUtility.Instance.HttpRequest(2, false, true, cmdId, req, OnCollectExchange);
    }
    /// <summary>
    /// A non-zero status is reported as EnmConditionFaild; nothing from the response is stored.
    /// </summary>
    void OnCollectExchange(uint _cmd, byte[] _content)
    {
        CollectExchangeRes res = PackCodec.Deserialize<CollectExchangeRes>(_content);
        if (res != null)
        {
            if (res.status == 0)
            {
                m_collectExchangeBack(ActiveNetStatus.Successful);
            }
            else
            {
                m_collectExchangeBack(ActiveNetStatus.EnmConditionFaild);//条件不符
            }
        }
        else
        {
            m_collectExchangeBack(ActiveNetStatus.NetLinkFailure);
        }
        m_isGetCollectExchange = false;
    }
    /// <summary>
    /// 新的收集豪礼兑换.
    /// </summary>
    /// <param name="_exchangeType">兑换的类型(1,道具，2，兑换)</param>
    /// <param name="_ExchangeId">兑换id</param>
    public void NewCollectExchange(Callback _Callback,ObscuredInt _exchangeType,ObscuredInt _ExchangeId,List<GoodsInfo> _goodsInfoList,ActiveType _activeType)
    {
        // Ignores calls while one is pending. _goodsInfoList is copied entry by entry into
        // owned_goods_list, and ownGoodsList builds a list in this shape.
        if (m_isGetNewCollectExchange)
            return;
        m_isGetNewCollectExchange = true;
        m_CurNewCollectExchangeBack = _Callback;
        uint cmdId = 100096;//新的收集豪礼请求
        CSNewCollectExchangeReq req = new CSNewCollectExchangeReq();
        req.active_id = PopGiftManager.Internals.ActiveControls.GetActiveInfo(_activeType).m_active_id;//活动Id
        req.active_type = (int)_activeType;//活动类型
        req.exchange_type =_exchangeType;
        req.reward_id = _ExchangeId;
        for (int i = 0; i < _goodsInfoList.Count; i++)
        {
            req.owned_goods_list.Add(_goodsInfoList[i]);
        }
        HttpUtility.Instance.HttpRequest(2, false, true, cmdId, req, OnNewCollectExchange);
    }
    /// <summary>
    /// On status 0, replaces m_exchange_goods_list with the granted goods before calling back, so
    /// GetExchangeList can read them inside the Successful callback; other statuses keep the old
    /// list.
    /// </summary>
    void OnNewCollectExchange(uint _cmd,byte[] _content)
    {
        CSNewCollectExchangeRes res = PackCodec.Deserialize<CSNewCollectExchangeRes>(_content);
        if (res != null)
        {
            if (res.status == 0)
            {
                m_exchange_goods_list.Clear();
                for (int i = 0; i < res.exchange_goods_list.Count; i++)
                {
                    m_exchange_goods_list.Add(res.exchange_goods_list[i]);
                }
                m_CurNewCollectExchangeBack(ActiveNetStatus.Successful);
            }
            else
            {
                m_CurNewCollectExchangeBack(ActiveNetStatus.EnmConditionFaild);
            }
        }
        else
        {
            m_CurNewCollectExchangeBack(ActiveNetStatus.NetLinkFailure);
        }
        m_isGetNewCollectExchange = false;
    }
	#endregion
}
