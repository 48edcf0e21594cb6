/*
 * Runs the first-purchase panel for the welfare month card (kind e_WelfareMonthCard, card type
 * EN_COMMONCMCC). Awake finds the child widgets and leaves only the subscribe button visible. Each
 * OnEnable hooks up the button clicks and the global SDK pay event, then redraws the
 * first-purchase icon and label and the daily reward grid from MonthCardMag.Internals. Clicking
 * subscribe starts an SDK purchase through BuyManager, and the result comes back later through
 * OnSdkCallBack. On success it records the subscription time and flag, shows the award popup and
 * grants the daily items; on failure it shows a tip and brings back the subscribe button.
 * OnDisable detaches everything, so enabling the panel again does not stack listeners.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;
using static MonthCardMag;
using UnityEngine;
using UnityEngine.UI;

public class FirstCommonCardPannel : MonoBehaviour
{
    //---------------------------------Private Field------------------------------------  
    private Transform _transform;

    //Top    
    private Button m_fCSubscibeBB;
    private Button m_fCGetAwardBB;

    private Button m_fCGetAward_grayBB;
    //常规月卡图标
    private Image m_fCImageI;
    //常规月卡图标背景
    private GameObject m_fCGrid;
    private GameObject m_fCPrizeItem;
    private Text m_fcImageIText;

    /// <summary>
    /// Daily reward entries, reloaded on every enable. mEveryDayAward maps them by index onto prize
    /// item views, and OnSdkCallBack grants their monthObjectInfo.
    /// </summary>
    private List<MonthCard> m_monthCardEveryDayAwardList;
    /// <summary>
    /// First-purchase reward, filled in by mReset and passed to the award popup when a purchase
    /// succeeds, so it is only valid after the panel has been enabled once.
    /// </summary>
    private MonthCard m_monthCardFirststruct;

    /// <summary>
    /// Cloned prize item views, kept across enables; this class only appends to the list, so views
    /// are reused rather than rebuilt.
    /// </summary>
    private List<FCPrizeItem> m_FCprizeItemList;
    private List<ObjectInfo> m_objectinfoList;
    private string m_message;
    //---------------------------------Mono Behaviour------------------------------------    
    void Awake()
    {

        // init must run first, because executeInit toggles the buttons that init looks up.
        init();
        executeInit();

    }
    void OnEnable()
    {
        // Listeners are attached here and removed in OnDisable, so a hidden panel ignores pay
        // results and repeated enables do not add duplicate click handlers.
        RegisterAllMessages();
        mReset();
    }


    void OnDisable()
    {
        //DiposeAll....  
        UnregisterAllMessages();
    }
    void OnDestroy()
    {

    }
    //---------------------------------Public API------------------------------------      


    //---------------------------------Private API------------------------------------      
    private void init()
    {
        _transform = transform;
        // Each path must match the prefab hierarchy; if a child is missing, Find returns null and
        // GetComponent throws.
        m_fCSubscibeBB = _transform.Find("FCSubscibeB").GetComponent(typeof(Button)) as Button;
        m_fCGetAwardBB = _transform.Find("FCGetAwardB").GetComponent(typeof(Button)) as Button;
        m_fCGetAward_grayBB = _transform.Find("FCGetAward_grayB").GetComponent(typeof(Button)) as Button;
        m_fCImageI = _transform.Find("FCImage").GetComponent(typeof(Image)) as Image;
        m_fcImageIText = _transform.Find("FCImageText").GetComponent(typeof(Text)) as Text;
        m_fCGrid = _transform.Find("FCGrid").gameObject;
        // The template item sits inside the grid and is cloned once per daily reward.
        m_fCPrizeItem = _transform.Find("FCGrid/FCPrizeItem").gameObject;
    }
    private void RegisterAllMessages()
    {
        m_fCSubscibeBB.onClick.AddListener(ResponseFCSubscibeB);
        m_fCGetAwardBB.onClick.AddListener(ResponseFCGetAwardB);
        m_fCGetAward_grayBB.onClick.AddListener(ResponseFCGetAward_grayB);

        // OnSdkCallBack receives the purchase kind and pay state for every SDK purchase, not only
        // this card's.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }
    private void UnregisterAllMessages()
    {
        m_fCSubscibeBB.onClick.RemoveAllListeners();
        m_fCGetAwardBB.onClick.RemoveAllListeners();
        m_fCGetAward_grayBB.onClick.RemoveAllListeners();

        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }

    /// <summary>
    /// Starts with empty lists so mEveryDayAward can take their Count before any data arrives.
    /// </summary>
    private void executeInit()
    {
        m_monthCardEveryDayAwardList = new List<MonthCard>();
        m_FCprizeItemList = new List<FCPrizeItem>();
        m_objectinfoList = new List<ObjectInfo>();
        m_fCSubscibeBB.gameObject.SetActive(true);
        m_fCGetAwardBB.gameObject.SetActive(false);
        m_fCGetAward_grayBB.gameObject.SetActive(false);
    }

    ///重置
    private void mReset()
    {
        MonthCardMag.Internals.IsHaveGunFirstAward(BuyManager.EN_KindType.e_WelfareMonthCard);
        // Replaces the list reference on every enable; the views in m_FCprizeItemList are kept and
        // refilled.
        m_monthCardEveryDayAwardList = MonthCardMag.Internals.GeteverydayAward(EN_MonthCardType.EN_COMMONCMCC);
        mEveryDayAward();

        m_monthCardFirststruct = Internals.GetFirstAward(BuyManager.EN_KindType.e_WelfareMonthCard, EN_MonthCardType.EN_COMMONCMCC);
        // A weapon reward shows that weapon's sprite at native size scaled to 70%; any other
        // reward type uses one fixed sprite at native size.
        if (m_monthCardFirststruct.monthObjectInfo.objectType == EN_ObjectType.ObjectWeapen)
        {
            m_fCImageI.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID(m_monthCardFirststruct.monthObjectInfo.objectId);
            m_fCImageI.SetNativeSize();
            m_fCImageI.transform.localScale = Vector3.one * 0.7f;
        }
        else
        {
            m_fCImageI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/MonthCard/fuli2");
            m_fCImageI.SetNativeSize();
        }
        // The label shows the reward's name, not a count.
        m_fcImageIText.text = string.Format("{0}", m_monthCardFirststruct.monthObjectName);
    }
    //可以领取的礼品
    private void mEveryDayAward()
    {
        // Number of extra views needed. For example, 3 rewards with 1 existing view gives nu = 2
        // clones; if there are fewer rewards than views, nu is negative, nothing is cloned and the
        // surplus views are left as they are.
        int nu = m_monthCardEveryDayAwardList.Count - m_FCprizeItemList.Count;
        if (nu > 0)
        {
            for (int i = 0; i < nu; i++)
            {
                // After SetParent, the local position and scale are reset so the clone sits in the
                // grid at unit scale.
                GameObject go = Instantiate(m_fCPrizeItem) as GameObject;
                go.transform.SetParent(m_fCGrid.transform);
                go.SetActive(true);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                FCPrizeItem ss = go.GetComponent(typeof(FCPrizeItem)) as FCPrizeItem;
                // zAwake binds the clone's child widgets; it must be called explicitly before
                // mReset can fill the view.
                ss.zAwake();
                m_FCprizeItemList.Add(ss);
            }
        }
        for (int i = 0; i < m_monthCardEveryDayAwardList.Count; i++)
        {
            // Index i is always in range, because the loop above made the view list at least as
            // long as the reward list.
            m_FCprizeItemList[i].mReset(m_monthCardEveryDayAwardList[i]);
        }
    }
    //订阅
    private void ResponseFCSubscibeB()
    {
        // Tags the purchase source for data reporting before the buy starts.
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_CMCCMONTHCARD;

        // The purchase finishes asynchronously; the result arrives through the SDKPAYHANDLE event
        // handled in OnSdkCallBack.
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_WelfareMonthCard, "10", EN_PAYMENT.SDK);
    }
    //可以领取按钮
    private void ResponseFCGetAwardB()
    {

    }
    private void ResponseFCGetAward_grayB()
    {

    }
    private void OnSdkCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        // A success for any other purchase kind does nothing here, but a non-success state for any
        // kind takes the failure branch below.
        if (arg2 == EN_PAYSTATE.Successfully)
        {
            if (arg1 == BuyManager.EN_KindType.e_WelfareMonthCard)//福利月卡
            {
                m_fCSubscibeBB.gameObject.SetActive(false);
                m_fCGetAward_grayBB.gameObject.SetActive(true);

                // The game's current time is stored as a string through Internals, together with
                // the subscription flag that is set next.
                DateTime CurrentTime = GlobalData.CurrentTime;
                Internals.SaveCommonCmccR(CurrentTime.ToString());
                Internals.SetCommonCmcc(1);
                PopUiManager.GetInstance().ShowMonthCardAward("开通福利月卡成功，获得首次开通奖励!", m_monthCardFirststruct, m_monthCardEveryDayAwardList);
                // Builds a fresh list of the daily rewards' object infos and grants all of them in
                // a single call.
                m_objectinfoList = new List<ObjectInfo>();
                for (int i = 0; i < m_monthCardEveryDayAwardList.Count; i++)
                {
                    m_objectinfoList.Add(m_monthCardEveryDayAwardList[i].monthObjectInfo);
                }
                AddObjectManager.Instance.AddObjectByObjectInfoList(m_objectinfoList, EN_SAVEITEM_TYPE.GETBYMONTHCARD);
                m_fCSubscibeBB.gameObject.SetActive(false);
                m_fCGetAward_grayBB.gameObject.SetActive(true);
            }
        }
        else
        {
            m_message = "订阅月卡失败，请稍后重试!";
            PopUiManager.GetInstance().ShowMidAutumnTip(m_message, string.Empty);
            m_fCSubscibeBB.gameObject.SetActive(true);
            m_fCGetAward_grayBB.gameObject.SetActive(false);
        }
    }

}
