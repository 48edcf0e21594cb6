/*
 * A lazily created singleton fetches the state of activity 20 from the server. It turns the
 * exchange entries of that activity into CatChristmasInfo values for the shop UI, and resets the
 * saved cat-dog score when the stored active id is not 20. GetActAccumulative starts the request
 * and blocks overlapping calls. OnActChristmas decodes the reply, rebuilds the shop list, reports
 * a status to the stored callback, and then clears the busy flag. GetShopList returns null until
 * the first successful reply.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;
using pvp;
using static GameDefine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
public class CatDagMag : PopGiftManager
{

    private static CatDagMag internals;

    /// <summary>
    /// The first get creates the instance. If the setter stores null, the next get creates a fresh
    /// instance.
    /// </summary>
    public static CatDagMag Internals
    {
        get
        {
            if (internals == null) internals = new CatDagMag();
            return internals;
        }
        set
        {
            internals = value;
        }
    }
    /// <summary>
    /// One exchange entry. Good_list holds only the first reward of the entry, and Cost_obj holds
    /// only its first cost element.
    /// </summary>
    public struct CatChristmasInfo
    {
        public int totalexchangeNum;
        public int remindexchangeNum;
        public int shopId;
        public List<GameDefine.ObjectInfo> Good_list;
        public GameDefine.ObjectInfo Cost_obj;
    }

   
    public ObscuredInt m_unLockTime=12;
    public ObscuredInt m_resetTime = 5;
    public ObscuredInt m_iphone7Plus_Id = 1020;
    public ObscuredInt m_iphone7_Id = 1021;
    public ObscuredInt m_iphone6s_Id = 1022;
    public ObscuredInt m_jinliS9_Id = 1024;


    private GameDefine.ObjectInfo m_good_objectInfoStruct;
    private CatDagMag.CatChristmasInfo m_actCatChristmasStruct;

    private List<pvp.GoodsInfo> m_exchange_goods_list = new List<pvp.GoodsInfo>();

    private pvp.NewCollectActiveInfo m_newCollectActiveInfo;

    private List<CatDagMag.CatChristmasInfo> m_ClientExchangeList;

    private List<pvp.NewCollectActiveInfo.ExchangeInfo> m_ExchangeInfoList;



    //圣诞数据
    public DateTime m_endTime;
    public bool isInit;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool m_isAccumulative = false;
    private PopGiftManager.Callback m_CurAccumuCallback;

    /// <summary>
    /// NewActCollect runs before the list is rebuilt, so the score reset happens before the shop
    /// data changes. A null input only logs, and leaves the previous list in place.
    /// </summary>
    private void SetChristmas(NewCollectActiveInfo _info)
    {
        if (_info != null)
        {
            m_newCollectActiveInfo = _info;
            NewActCollect(m_newCollectActiveInfo);
            OnChristmasShopActive();
        }else
        {
            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
            {
                Debug.Log("pvp.CatChristmasCollectActiveInfo is Null!");
            }
        }
    }


    private void OnChristmasShopActive()
    {
        m_ClientExchangeList = new List<CatDagMag.CatChristmasInfo>();
        m_ExchangeInfoList = new List<pvp.NewCollectActiveInfo.ExchangeInfo>();
        m_ExchangeInfoList = m_newCollectActiveInfo.exchange_info_list;

        // Each server entry becomes one CatChristmasInfo. Index 0 of goods_list and
        // cost_element_list is read without a check, so every entry must have at least one of
        // each.
        for (int i = 0; i < m_ExchangeInfoList.Count; i++)
        {
            // A new struct is built on each pass so that every entry gets its own Good_list.
            // Because CatChristmasInfo is a struct, Add stores a copy of the current value.
            m_actCatChristmasStruct = new CatChristmasInfo();
            m_actCatChristmasStruct.Good_list = new List<GameDefine.ObjectInfo>();

            m_actCatChristmasStruct.shopId = m_ExchangeInfoList[i].id;
            m_actCatChristmasStruct.remindexchangeNum = m_ExchangeInfoList[i].rest_exchange_num;
            m_actCatChristmasStruct.totalexchangeNum= m_ExchangeInfoList[i].total_exchange_num;
            m_good_objectInfoStruct = new GameDefine.ObjectInfo();

            m_good_objectInfoStruct.objectId = m_ExchangeInfoList[i].goods_list[0].id; 
            m_good_objectInfoStruct.objectNum = m_ExchangeInfoList[i].goods_list[0].num; 
            m_good_objectInfoStruct.objectType = (EN_ObjectType)m_ExchangeInfoList[i].goods_list[0].type; 

            m_actCatChristmasStruct.Good_list.Add(m_good_objectInfoStruct);

            var cost_goods = m_ExchangeInfoList[i].cost_element_list;            
            m_actCatChristmasStruct.Cost_obj.objectId = cost_goods[0].id; 
            m_actCatChristmasStruct.Cost_obj.objectNum = cost_goods[0].num;
            m_actCatChristmasStruct.Cost_obj.objectType = (GameDefine.EN_ObjectType)cost_goods[0].type;
            m_ClientExchangeList.Add(m_actCatChristmasStruct);
        }
    }
    /// <summary>
    /// Each successful reply replaces this list with a new instance, so callers holding an older
    /// reference keep stale data.
    /// </summary>
    public List<CatChristmasInfo> GetShopList()
    {
        return m_ClientExchangeList;
    }
    private void NewActCollect(NewCollectActiveInfo info)
    {
        // Example: a saved id of 19 resets the score and saves 20. A later call, with 20 now
        // saved, keeps the score. So the reset happens once per switch to this activity.
        if (SaveManager.Instance.GetActiveId() != 20)
        {
            SaveManager.Instance.ResetCatDogScore();
            SaveManager.Instance.SaveActiveId(20);
        }
    }
    public void GetActAccumulative(PopGiftManager.Callback _callback)
    {
        // While a request is outstanding, later calls return at once and their callbacks are never
        // invoked. Only the first caller hears the result.
        if (m_isAccumulative)
            return;

        m_isAccumulative = true;
        m_CurAccumuCallback = _callback;
        // Uses the same activity id, 20, that NewActCollect checks.
        NetUtil.Instance.GetActivityState(OnActChristmas, 20, 2, true);
    }

    private void OnActChristmas(uint _cmd, byte[] _content)
    {
        // A reply that fails to decode reports NetLinkFailure. A reply without new_collect_info
        // reports ActiveNotOpen.
        GetActiveInfoRes m_actiInfo = PackCodec.Deserialize<GetActiveInfoRes>(_content);
        if (m_actiInfo != null)
        {
            if (m_actiInfo.new_collect_info != null)
            {
                SetChristmas(m_actiInfo.new_collect_info);
                m_CurAccumuCallback(PopGiftManager.ActiveNetStatus.Successful);
            }else
            {
                m_CurAccumuCallback(PopGiftManager.ActiveNetStatus.ActiveNotOpen);
            }
        }
        else
        {
            m_CurAccumuCallback(PopGiftManager.ActiveNetStatus.NetLinkFailure);
        }
        // The flag is cleared only after the callback runs, so a callback that calls
        // GetActAccumulative again is ignored.
        m_isAccumulative = false;
    }

}
