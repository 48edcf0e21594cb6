/*
 * Runs the panel for a player who already owns the welfare month card and can claim its daily
 * rewards. Awake binds the widgets, attaches click listeners once and hides all three buttons.
 * Each OnEnable reloads the EN_COMMONCMCC daily rewards into OCPrizeItem cells and shows either
 * the claim button or the gray button, based on Internals.IsCommonSetLastSign for the current
 * time. Clicking claim first asks PopGiftManager for the time. OnGetTime then checks again, saves
 * the claim time, grants every daily reward and switches to the gray button. Listeners live from
 * Awake to OnDestroy rather than per enable.
 */
using System;
using System.Collections.Generic;
using static MonthCardMag;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;

public class OwnCommonCardPannel : MonoBehaviour
{
    //---------------------------------Private Field------------------------------------  
    private Transform _transform;

    private Button m_oCSubscibeBB;//没用
    private Button m_oCGetAwardBB;
    private Button m_oCGetAward_grayBB;

    private Image m_imageI;
    private Text m_numTextT;

    private GameObject m_oCGrid;
    private GameObject m_oCPrizeItem;


    private List<MonthCard> m_monthCardEveryDayAwardList;
    private List<OCPrizeItem> m_OCprizeItemList;
    private List<ObjectInfo> m_objectinfoList;

    private string m_message;

    private HTTPRequest request = null;//请求实体
    //---------------------------------Mono Behaviour------------------------------------    
    void Awake()
    {
        // Listeners are added after the widgets are found, and only once per object lifetime.
        init();
        RegisterAllMessages();
        executeInit();
    }
    void OnEnable()
    {
        // Redrawn on every enable, because whether a claim is possible depends on the current
        // time.
        mReset();
    }

    void OnDisable()
    {
    }
    void OnDestroy()
    {
        //DiposeAll....  
        UnregisterAllMessages();
    }
    //---------------------------------Public API------------------------------------      


    //---------------------------------Private API------------------------------------      
    private void init()
    {
        _transform = transform;
        m_oCSubscibeBB = _transform.Find("OCSubscibeB").GetComponent(typeof(Button)) as Button;
        m_oCGetAwardBB = _transform.Find("OCGetAwardB").GetComponent(typeof(Button)) as Button;
        m_oCGetAward_grayBB = _transform.Find("OCGetAward_grayB").GetComponent(typeof(Button)) as Button;
        m_imageI = _transform.Find("OCGrid/OCPrizeItem/Image").GetComponent(typeof(Image)) as Image;
        m_numTextT = _transform.Find("OCGrid/OCPrizeItem/NumText").GetComponent(typeof(Text)) as Text;
        m_oCGrid = _transform.Find("OCGrid").gameObject;
        m_oCPrizeItem = _transform.Find("OCGrid/OCPrizeItem").gameObject;
    }

    private void RegisterAllMessages()
    {
        m_oCSubscibeBB.onClick.AddListener(ResponseOCSubscibeB);
        m_oCGetAwardBB.onClick.AddListener(ResponseOCGetAwardB);
        m_oCGetAward_grayBB.onClick.AddListener(ResponseOCGetAward_grayB);
    }
    private void UnregisterAllMessages()
    {
        m_oCSubscibeBB.onClick.RemoveAllListeners();
        m_oCGetAwardBB.onClick.RemoveAllListeners();
        m_oCGetAward_grayBB.onClick.RemoveAllListeners();

    }

    private void executeInit()
    {
        m_monthCardEveryDayAwardList = new List<MonthCard>();
        m_OCprizeItemList = new List<OCPrizeItem>();
        m_objectinfoList = new List<ObjectInfo>();
        m_oCSubscibeBB.gameObject.SetActive(false);
        m_oCGetAwardBB.gameObject.SetActive(false);
        m_oCGetAward_grayBB.gameObject.SetActive(false);
    }

    ///重置
    private void mReset()
    {

        m_monthCardEveryDayAwardList = Internals.GeteverydayAward(EN_MonthCardType.EN_COMMONCMCC);
        mEveryDayAward();
        DateTime CurrentTime = GlobalData.CurrentTime;
        // A true result shows the active claim button; false shows the gray one.
        setGetAwardBtnState(Internals.IsCommonSetLastSign(CurrentTime));
    }
    //可以领取的礼品
    private void mEveryDayAward()
    {

        // Cells needed beyond those already cloned. For example, 2 rewards and 0 cells gives 2
        // clones; a zero or negative value clones nothing.
        int nu = m_monthCardEveryDayAwardList.Count - m_OCprizeItemList.Count;
        if (nu > 0)
        {
            for (int i = 0; i < nu; i++)
            {
                GameObject go = Instantiate(m_oCPrizeItem) as GameObject;
                go.transform.SetParent(m_oCGrid.transform);
                go.SetActive(true);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                OCPrizeItem ss = go.GetComponent(typeof(OCPrizeItem)) as OCPrizeItem;
                // zAwake must come before mReset, or the cell's widgets are still unbound.
                ss.zAwake();
                m_OCprizeItemList.Add(ss);
            }
        }
        for (int i = 0; i < m_monthCardEveryDayAwardList.Count; i++)
        {
            m_OCprizeItemList[i].mReset(m_monthCardEveryDayAwardList[i]);
        }
    }
    //订阅
    private void ResponseOCSubscibeB()
    {
    }

    //福利月卡
    private void ResponseOCGetAwardB()
    {
        // The claim is deferred until PopGiftManager reports back; OnGetTime handles both the
        // success and failure outcomes.
        PopGiftManager.Internals.GetTime(OnGetTime);
    }
    void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            DateTime CurrentTime = GlobalData.CurrentTime;
            // Eligibility is checked again here, after the time request; if it is false, nothing
            // is granted and no message appears.
            if (Internals.IsCommonSetLastSign(CurrentTime))
            {
                // The claim time is saved before the items are granted.
                Internals.SaveCommonCmccR(CurrentTime.ToString());
                m_objectinfoList = new List<ObjectInfo>();
                for (int i = 0; i < m_monthCardEveryDayAwardList.Count; i++)
                {
                    m_objectinfoList.Add(m_monthCardEveryDayAwardList[i].monthObjectInfo);
                }
                // All of the day's rewards are granted together in one list call.
                AddObjectManager.Instance.AddObjectByObjectInfoList(m_objectinfoList, EN_SAVEITEM_TYPE.GETBYMONTHCARD);
                m_message = "成功领取奖励!";
                PopUiManager.GetInstance().ShowFailMonthCardAward(m_message, string.Empty);
                // Switches to the gray button, so the claim cannot be repeated from this view.
                setGetAwardBtnState(false);
            }
        }
        else
        {
            //显示网络超时或则没有网络链接
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
        }
    }
    //关闭请求 (关闭福利月卡)
    public void CloseAttendance()
    {
        // Detaches the callback and drops the request reference, so a pending response is no
        // longer handled; it does nothing if there is no request.
        if (request != null)
        {
            request.Callback = null;
            request = null;
        }
    }
    private void ResponseOCGetAward_grayB()
    {

    }
    /// <summary>
    /// Keeps exactly one of the claim and gray buttons visible.
    /// </summary>
    private void setGetAwardBtnState(bool isShow)
    {
        m_oCGetAwardBB.gameObject.SetActive(isShow);
        m_oCGetAward_grayBB.gameObject.SetActive(!isShow);
    }

}
