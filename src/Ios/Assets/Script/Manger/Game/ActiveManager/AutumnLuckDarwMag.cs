/*
 * Keeps a lazily created singleton that fetches the lucky-draw activity's wheel data and converts
 * its jackpot entries into AutumnDrawObjectInfo values for display. It also sends the draw
 * request, whose result GetAward turns into an AutumnPrizeInfo. Each network call has its own busy
 * flag and stored callback, so a request made while one is pending is dropped, and the callback
 * gets an ActiveNetStatus once the response is handled. Two local checks read SaveManager: whether
 * a day has passed since a saved time, and how many chapters were cleared beyond the saved
 * maximum.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;
using UnityEngine;
using System.Collections.Generic;
using Network;
using static GameDefine;

public class AutumnLuckDarwMag:PopGiftManager
{
    private static AutumnLuckDarwMag internals;

    public struct AutumnDrawObjectInfo
    {
        public ObjectInfo objectInfo;
        public ObscuredInt gridId;
        public string goodsName;
        public string goodsPic_id;
    }

    public struct AutumnPrizeInfo
    {
        public ObjectInfo objectInfo;
        public ObscuredInt grid_id;
    }

    //turn activity database
    public TurntableActiveInfo m_AutumnDrawInfo = null;
    //jackpots active database
    private List<AutumnDrawObjectInfo> m_AutumnDrawObjectList = new List<AutumnDrawObjectInfo>();
    //WinningInfo
    private JackpotGoodsInfo m_Jockpot = null;
    //Benefit activation data (including rotary table)
    private TurntableActiveInfo m_TurntableInfo = null;

    //net is ok
    public bool NetOK = false;
    //Initialized
    public bool isInit = false;
    //active success CallBack
    private Callback m_CurAccumuCallback = null;
    //get Now AutumnDraw
    private bool m_isGetAutumnDraw = false;
    //get CurDrawBack
    private Callback m_CurDrawBack = null;
    //Whether the active request is in progress
    private ObscuredBool m_isAccumulativve = false;

    public AutumnLuckDarwMag()
    {

    }

    /// <summary>
    /// Created with new on first access; the setter lets the instance be replaced.
    /// </summary>
    public static AutumnLuckDarwMag Internals
    {
        get
        {
            if (internals == null)
            {
                internals = new AutumnLuckDarwMag();
            }
            return internals;
        }

        set { internals = value; }
    }

    //set Accumulative Info
    private void SetAccumulative(TurntableActiveInfo info)
    {
        // A null info leaves the previous wheel data and jackpot list untouched, and it is only
        // logged in debug builds or the Windows editor.
        if (info != null)
        {
            m_AutumnDrawInfo = info;
            OnAutumnDrawActive();
        }
        else
        {
            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
            {
                Debug.Log("pvp.TurntableActiveInfo is Null!");
            }
        }
    }
    //Set jackpot
    private void OnAutumnDrawActive()
    {
        // Cleared first so that repeated fetches replace entries rather than append them; the
        // order follows the server's jockpots list.
        m_AutumnDrawObjectList.Clear();
        for (int i = 0; i < m_AutumnDrawInfo.jockpots.Count; i++)
        {
            JackpotGoodsInfo jockpot = m_AutumnDrawInfo.jockpots[i];
            AutumnDrawObjectInfo drawObjectInfo = new AutumnDrawObjectInfo();
            drawObjectInfo.gridId = jockpot.grid_id;
            drawObjectInfo.objectInfo.objectId = jockpot.goods_id;
            drawObjectInfo.objectInfo.objectNum = jockpot.goods_num;
            drawObjectInfo.objectInfo.objectType = (GameDefine.EN_ObjectType)jockpot.goods_type;
            drawObjectInfo.goodsName = jockpot.goods_name;
            drawObjectInfo.goodsPic_id = jockpot.pic_id;
            m_AutumnDrawObjectList.Add(drawObjectInfo);
        }
    }

    //get Autumn Draw Object List
    public List<AutumnDrawObjectInfo> GetAutumnDrawObjectList()
    {
        // Returns the internal list itself, which the next successful fetch clears and refills.
        return m_AutumnDrawObjectList;
    }

    public AutumnPrizeInfo GetAward()
    {
        // Reads m_Jockpot, which only a successful OnAutumnDraw sets, so call this after the draw
        // callback reports Successful.
        AutumnPrizeInfo info= new AutumnPrizeInfo();
        info.objectInfo.objectId = m_Jockpot.goods_id;
        info.objectInfo.objectNum = m_Jockpot.goods_num;
        info.objectInfo.objectType =(GameDefine.EN_ObjectType)m_Jockpot.goods_type;
        info.grid_id = m_Jockpot.grid_id;
        return info;
    }
    //Daily first login
    public bool IsSetlastEnterPass(DateTime curTime)
    {
        DateTime dateTimeOld = SaveManager.Instance.GetNewPassThroughTime();
        int day = DateDiffDay(curTime, dateTimeOld);
        // True when DateDiffDay reports one or more days between the current time and the saved
        // time.
        if (day >= 1)
        {
            return true;
        }
        return false; 
    }
    //Adventure Draw 
    public int IsSetPassNewChapter()
    {
        // Every five cleared levels count as one chapter. A max level of 23 gives chapter 4, and
        // with 2 saved the method returns 2; it returns 0 when no chapter is new.
        int chapterIndex = SaveManager.Instance.getGeneralMaxPassLevel() / 5;
        int localIndex = SaveManager.Instance.GetMaxChapter();
        if (chapterIndex > localIndex)
        {
            int num = chapterIndex - localIndex;
            return num;
        }
        return 0;
    }

    //Get active databased on net...
    public void GetActAccumulative(Callback _callBack)
    {
        // Drops the call while a request is pending; the flag is cleared only in the response
        // handler, after the callback has run.
        if (m_isAccumulativve)
        {
            return;
        }
        m_isAccumulativve = true;
        m_CurAccumuCallback = _callBack;
        NetUtil.Instance.GetActivityState(OnActAccumulativeAutumnLuckDraw, 18, 2, true);
    }

    private void OnActAccumulativeAutumnLuckDraw(uint _cmd, byte[] _content)
    {
        GetActiveInfoRes res = PackCodec.Deserialize<GetActiveInfoRes>(_content);
        if (res != null)
        {
            if (res.turntable_info != null)
            {
                SetAccumulative(res.turntable_info);
                // A response without turntable_info means the activity is closed, and a reply that
                // fails to deserialize is reported as a link failure.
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
        m_isAccumulativve = false;
    }

    //--- Get winning array of random number ------
    public void AutumnLuckDraw(Callback _Callback)
    {
        if (m_isGetAutumnDraw)
        {
            return;
        }
        m_isGetAutumnDraw = true;
        m_CurDrawBack = _Callback;
        uint cmd = 100068;
        CSLuckDrawReq req = new CSLuckDrawReq();
        req.machine_code = FunctionSwitch.UID;
        // The activity id comes from the pass-through active info held by PopGiftManager's shared
        // instance.
        req.active_id = (int)PopGiftManager.Internals.ActiveControls.GetActiveInfo(ActiveType.EnmActiveTypePassThrough).m_active_id;
        req.active_type = global::pvp.EnmActiveType.EnmActiveTypePassThrough;
        HttpUtility.Instance.HttpRequest(2, false, true, cmd, req, OnAutumnDraw);
    }
    private void OnAutumnDraw(uint _cmd, byte[] _content)
    {
        CSLuckRrawRes res = PackCodec.Deserialize<CSLuckRrawRes>(_content);
        if (res != null && res.status == 0)
        {
            if (res.status == 0)
            {
                // Only a zero status stores the jackpot for GetAward; anything else, including an
                // undecodable reply, reports NetLinkFailure.
                m_Jockpot = res.jockpot;
                m_CurDrawBack(PopGiftManager.ActiveNetStatus.Successful);
            }
            else
            {
                m_CurDrawBack(PopGiftManager.ActiveNetStatus.IntegralAnomaly);
            }
        }
        else
        {
            m_CurDrawBack(PopGiftManager.ActiveNetStatus.NetLinkFailure);
        }
        m_isGetAutumnDraw = false;
    }
}
