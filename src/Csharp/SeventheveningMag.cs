/*
 * Fetches the Qixi collection activity from the server, turns its reward packages into lists for
 * the UI, runs a lottery draw request and keeps the drawn reward, and records per-package daily
 * refresh times. GetActAccumulative sends the activity query; its reply goes through
 * SetAccumulative into OnSeventheveningActive, which rebuilds the package list the UI reads.
 * SeventhDraw sends a draw request; a successful reply stores the reward, which GetseventhDraw
 * copies into SeventhDrawstruct. GetTruthReward and GetAwardGridId then read that struct, so they
 * belong after GetseventhDraw. Each request has a busy flag and a stored callback, so only one of
 * each kind is in flight.
 */
using UnityEngine;
using Network;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using ProtoBuf;
using System.Collections.Generic;
using pvp;
using static GameDefine;

public class SeventheveningMag : PopGiftManager
{
    static SeventheveningMag internals;
    /// <summary>
    /// Created lazily with new on the first read; after the setter assigns another instance, that
    /// instance is returned instead.
    /// </summary>
    public static SeventheveningMag Internals
    {
        get
        {
            if (internals == null)
            {
                internals = new SeventheveningMag();
            }
            return internals;
        }
        set { internals = value; }
    }

    [Tooltip("活动id")]
    /// <summary>
    /// 活动id
    /// </summary>
    public CollectActiveInfo m_CollectActiveInfo;


    /// <summary>
    /// 开服礼包ID
    /// </summary>
    ObscuredInt m_DrawpackageId;
    /// <summary>
    /// 七夕抽奖ID
    /// </summary>
    ObscuredInt m_SeventhpackageId;



    public System.Action m_winDowReset;//窗口重置

    //接受返回信息
    GoodsInfo m_RewardGoodsInfo;


    #region SingleWindowDiscard
    /// <summary>
    /// 七夕抽奖局部/服务器
    /// </summary>
    SeventhInfo SeventhDrawstruct;
    /// <summary>
    /// Filled only by GetLocalseventhDraw with fixed values, separate from the server-driven
    /// SeventhDrawstruct.
    /// </summary>
    SeventhInfo LocalSeventhDrawstruct;

    /// <summary>
    /// 七夕转盘局部
    /// </summary>
    GetTruthRewardInfo getTruthRewardstruct;

    /// <summary>
    /// Rebuilt from each server response, while the list below holds the fixed set built by
    /// OnLocalSeventhevening.
    /// </summary>
    List<SeventheveningInfo> SeventhEveningInfo = new List<SeventheveningInfo>();
    List<SeventheveningInfo> LocalSeventhEveningInfo = new List<SeventheveningInfo>();


    /// <summary>
    /// The numeric values are cast straight from server_package_id in responses and sent back as
    /// server_package_id in SeventhDraw.
    /// </summary>
    public enum E_PackageType
    {
        EnmPackageSignleDog = 1,//单身狗
        EnmPackageSeventheven = 2,//情侣抽
        EnmPackageallLife = 3,//全身礼包
    }


    public bool NetOk = false;
    public bool IsInit = false;
    #endregion

    public Transform m_StartAwardBoard;

    //boss
    public GameObject m_Root;

    private Callback m_CurAccumulCallback;
    /// <summary>
    /// True while an activity query is in flight; cleared only when OnActAccumulativeSeventhevening
    /// finishes.
    /// </summary>
    ObscuredBool m_isAccumulative = false;
    /// <summary>
    /// Same busy guard for the draw request, cleared at the end of OnSeventhDraw.
    /// </summary>
    private bool m_isSeventhDrawProcess = false;

    private Callback m_CurSeventhDarwback;

    /// <summary>
    /// 接受服务器发过来的数据
    /// </summary>
    void SetAccumulative(CollectActiveInfo info)
    {
        // On null, only a debug log is written in debug builds or the Windows editor, and the
        // previously stored info and list stay as they were.
        if (info != null)
        {
            m_CollectActiveInfo = info;
            // The drop ID is saved through the shared Internals instance before the range check
            // and the list rebuild run.
            Internals.SaveSeventhDropID(m_CollectActiveInfo.collect_goods_id);
            CollectionManager.Instance.DropIDRangeJudge(m_CollectActiveInfo.all_goods_id);
            OnSeventheveningActive();
        }
        else if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("pvp.CollectActiveInfo is Null!");
        }
    }

    //将服务器发过来的消息进行打包
    private void OnSeventheveningActive()
    {
        // Clearing first means the list holds only the latest response; an empty reward_info
        // leaves it empty.
        SeventhEveningInfo.Clear();
        for (int i = 0; i < m_CollectActiveInfo.reward_info.Count; i++)
        {
            SeventheveningInfo struc = new SeventheveningInfo();
            // The cast is unchecked, so a server value outside 1 to 3 is kept as an undeclared
            // enum value.
            struc.packageType = (E_PackageType)m_CollectActiveInfo.reward_info[i].server_package_id;
            struc.consume_collectNum = m_CollectActiveInfo.reward_info[i].consume_collect_num;
            struc.seventhinfoList = new List<SeventhInfo>();
            struc.seventhinfoList.Clear();
            SeventhInfo infoList = new SeventhInfo();
            // Each reward of the package is appended in the order the server sent it.
            for (int t = 0; t < m_CollectActiveInfo.reward_info[i].rewards.Count; t++)
            {
                infoList.objetinfo.objectId = m_CollectActiveInfo.reward_info[i].rewards[t].id;
                infoList.objetinfo.objectType = (GameDefine.EN_ObjectType)m_CollectActiveInfo.reward_info[i].rewards[t].type;
                infoList.objetinfo.objectNum = m_CollectActiveInfo.reward_info[i].rewards[t].num;
                struc.seventhinfoList.Add(infoList);
            }
            SeventhEveningInfo.Add(struc);
        }
    }

    /// <summary>
    /// Builds three fixed packages: single costs 30 with five gold entries of 100, couple costs 10
    /// with five weapon 1105 entries of 10, all-life costs 20 with five gold entries of 10.
    /// </summary>
    public void OnLocalSeventhevening()
    {
        LocalSeventhEveningInfo.Clear();
        SeventheveningInfo struc = new SeventheveningInfo();
        struc.packageType = E_PackageType.EnmPackageSignleDog;
        struc.consume_collectNum = 30;
        struc.seventhinfoList = new List<SeventhInfo>();
        struc.seventhinfoList.Clear();
        SeventhInfo infoList = new SeventhInfo();
        for (int i = 0; i < 5; i++)
        {
            infoList.objetinfo.objectId = 9999;
            infoList.objetinfo.objectType = GameDefine.EN_ObjectType.ObjectGold;
            infoList.objetinfo.objectNum = 100;
            struc.seventhinfoList.Add(infoList);
        }
        LocalSeventhEveningInfo.Add(struc);

        struc = new SeventheveningInfo();
        struc.packageType = E_PackageType.EnmPackageSeventheven;
        struc.consume_collectNum = 10;
        struc.seventhinfoList = new List<SeventhInfo>();
        struc.seventhinfoList.Clear();
        infoList = new SeventhInfo();
        for (int i = 0; i < 5; i++)
        {
            infoList.objetinfo.objectId = 1105;
            infoList.objetinfo.objectType = GameDefine.EN_ObjectType.ObjectWeapen;
            infoList.objetinfo.objectNum = 10;
            struc.seventhinfoList.Add(infoList);
        }
        LocalSeventhEveningInfo.Add(struc);

        struc = new SeventheveningInfo();
        struc.packageType = E_PackageType.EnmPackageallLife;
        struc.consume_collectNum = 20;
        struc.seventhinfoList = new List<SeventhInfo>();
        struc.seventhinfoList.Clear();
        infoList = new SeventhInfo();
        for (int i = 0; i < 5; i++)
        {
            infoList.objetinfo.objectId = 9999;
            infoList.objetinfo.objectType = GameDefine.EN_ObjectType.ObjectGold;
            infoList.objetinfo.objectNum = 10;
            struc.seventhinfoList.Add(infoList);
        }
        LocalSeventhEveningInfo.Add(struc);
    }

    //将七夕抽奖的信息传给下一相
    public GameDefine.SeventhInfo GetseventhDraw()
    {
        // Reads the reward stored by the last successful OnSeventhDraw, so it belongs after a
        // Successful callback.
        SeventhDrawstruct.objetinfo.objectType = (GameDefine.EN_ObjectType)m_RewardGoodsInfo.type;
        SeventhDrawstruct.objetinfo.objectId = m_RewardGoodsInfo.id;
        SeventhDrawstruct.objetinfo.objectNum = m_RewardGoodsInfo.num;
        return SeventhDrawstruct;
    }


    public GameDefine.SeventhInfo GetLocalseventhDraw()
    {
        // Returns fixed values, gold 9999 with count 23333, without any server reply.
        LocalSeventhDrawstruct.objetinfo.objectType = GameDefine.EN_ObjectType.ObjectGold;
        LocalSeventhDrawstruct.objetinfo.objectId = 9999;
        LocalSeventhDrawstruct.objetinfo.objectNum = 23333;
        return LocalSeventhDrawstruct;
    }

    //给PhoneUi传输信息
    public List<GameDefine.SeventheveningInfo> GetSeventheveningList()
    {
        // Returns the live list itself, so a later response that rebuilds it changes what callers
        // already hold.
        return SeventhEveningInfo;
    }

    #region SaveLevel

    public void SaveSeventhDropID(ObscuredInt _ID)
    {
        SaveManager.Instance.SaveCollectDropID(_ID);
    }
    public int GetSeventhDropID()
    {
        return SaveManager.Instance.GetCollectDropID();
    }

    /// <summary>
    /// 每日登陆时的所有礼包刷新
    /// </summary>
    /// <param name="curTime"></param>
    /// <returns></returns>
    public bool IsSetlastChange(DateTime curTime, ObscuredInt m_pId)
    {
        DateTime mStartTime = new DateTime();
        // Ids 0, 1 and 2 read the same three save slots that SetLastSeventhDate writes; any other
        // id leaves mStartTime as a default DateTime.
        switch (m_pId)
        {
            case 0:
                mStartTime = SaveManager.Instance.GetSingleSeventheveningTime();
                break;
            case 1:
                mStartTime = SaveManager.Instance.GetSeventhTime();
                break;
            case 2:
                mStartTime = SaveManager.Instance.GetallLifeSeventheveningTime();
                break;
        }
        int diffDay = DateDiffDay(curTime, mStartTime);
        // True once DateDiffDay reports at least one day since the saved time, signalling that the
        // package refreshes.
        if (diffDay >= 1)
        {                
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置下次刷新的时间
    /// </summary>
    /// <param name="curTime"></param>
    public void SetLastSeventhDate(DateTime curTime, ObscuredInt m_pId)
    {
        // Any id other than 0, 1 or 2 saves nothing; the time is stored as its ToString text.
        switch (m_pId)
        {
            case 0:
                SaveManager.Instance.SaveSeventheveningSingleDogTime(curTime.ToString());
                break;
            case 1:
                SaveManager.Instance.SaveSeventhTime(curTime.ToString());
                break;
            case 2:
                SaveManager.Instance.SaveSeventheveningallLifeTime(curTime.ToString());
                break;
        }
    }
    #endregion

    #region InterfaceForUi

    //转轮信息给phonUi Info信息
    public GetTruthRewardInfo GetTruthReward()
    {
        // A new object on every call; icon and name come from SeventhDrawstruct's objectId, so
        // GetseventhDraw must have run first.
        getTruthRewardstruct = new GetTruthRewardInfo();
        getTruthRewardstruct.pic_id = IconManager.Instance.GetSpriteOfTruthAwardID(SeventhDrawstruct.objetinfo.objectId);
        getTruthRewardstruct.goods_name = IconManager.Instance.GetNameOfTruthAward(SeventhDrawstruct.objetinfo.objectId);
        getTruthRewardstruct.activeType = PopGiftManager.ActiveType.EnmActiveTypeChineseValentine;
        getTruthRewardstruct.phone_Channel = GameDefine.PHONE_CHANNEL.p_SeventheveningDraw;
        return getTruthRewardstruct;
    }


    ///各管理类装入Grid_id中
    public void GetAwardGridId()
    {
        TurntableRewardInfo info = new TurntableRewardInfo();
        // Always grid 0; goods id and type come from the last drawn reward.
        info.grid_id = 0;
        info.goods_id = SeventhDrawstruct.objetinfo.objectId;
        info.goods_type = (int)SeventhDrawstruct.objetinfo.objectType;
        // Stores the reward on the Chinese Valentine entry of the shared PopGiftManager, not on
        // this instance.
        PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeChineseValentine).RewardInfo = info;
    }

    /// <summary>
    /// 七夕积累
    /// </summary>
    /// <param name="_callback"></param>
    public void GetActAccumulative(Callback _callback)
    {
        // A call made while a query is pending returns at once and its callback is never invoked.
        if (m_isAccumulative)
        {
            return;
        }

        m_isAccumulative = true;

        m_CurAccumulCallback = _callback;
        // The reply arrives in OnActAccumulativeSeventhevening, which uses the callback saved just
        // above.
        NetUtil.Instance.GetActivityState(new System.Action<uint, byte[]>(OnActAccumulativeSeventhevening), 15, 2, true);
    }

    void OnActAccumulativeSeventhevening(uint _cmd, byte[] _content)
    {
        // A null decode reports NetLinkFailure, a missing collect_info reports ActiveNotOpen, and
        // only a present collect_info is applied before Successful is reported.
        GetActiveInfoRes m_res = PackCodec.Deserialize<GetActiveInfoRes>(_content);
        if (m_res != null)
        {
            if (m_res.collect_info != null)
            {
                SetAccumulative(m_res.collect_info);
                m_CurAccumulCallback(ActiveNetStatus.Successful);
            }
            else
            {
                m_CurAccumulCallback(ActiveNetStatus.ActiveNotOpen);
            } 
        }
        else
        {
            m_CurAccumulCallback(ActiveNetStatus.NetLinkFailure);
        }
        // The flag is cleared after the callback, so a new GetActAccumulative made inside that
        // callback is ignored.
        m_isAccumulative = false;
    }

    /// <summary>
    /// 七夕抽奖
    /// </summary>
    /// <param name="_Callback"></param>
    public void SeventhDraw(Callback _Callback, E_PackageType _Packagetype)
    {
        // A draw requested while one is pending is dropped without calling its callback.
        if (m_isSeventhDrawProcess)
        {
            return;
        }
        m_isSeventhDrawProcess = true;
        m_CurSeventhDarwback = _Callback;
        uint reqCmd = 100094u;
        CSOpenServerPackageReq req = new CSOpenServerPackageReq();
        req.package_id = 111111;
        // This second assignment overwrites the first, so 15 is the package_id sent.
        req.package_id = 15;
        // The enum value, 1 to 3, selects which package is drawn.
        req.server_package_id = (int)_Packagetype;
        HttpUtility.Instance.HttpRequest(2, false, true, reqCmd, req, OnSeventhDraw);
    }
    public void OnSeventhDraw(uint _cmd, byte[] _content)
    {
        CSOpenServerPackageRes m_res = PackCodec.Deserialize<CSOpenServerPackageRes>(_content);
        if (m_res != null)
        {
            // Status 0 stores the reward and reports Successful; any other status reports
            // IntegralAnomaly and keeps the previous reward.
            if (m_res.status == 0)
            {
                m_RewardGoodsInfo = m_res.reward;
                m_CurSeventhDarwback(ActiveNetStatus.Successful);
            }
            else
            {
                m_CurSeventhDarwback(ActiveNetStatus.IntegralAnomaly);
            }
        }
        else
        {
            m_CurSeventhDarwback(ActiveNetStatus.NetLinkFailure);
        }
        // Cleared after the callback, so a draw started from inside that callback is ignored.
        m_isSeventhDrawProcess = false;

    }

 #endregion
}
