/*
 * Runs the first-purchase panel for the honour month card (kind e_HonourMonthCard, card type
 * EN_SUPREMACYCMCC), with the same life cycle as the welfare card panel. Awake looks up the
 * widgets and leaves only the subscribe button showing. Each OnEnable attaches the click listeners
 * and the SDK pay event, then reloads the first-purchase label and icon and fills the daily reward
 * grid of FSPrizeItem clones. Subscribing starts an SDK purchase, and OnSdkCallBack reacts to the
 * result. On success it saves the subscription time and flag, shows the award popup and grants
 * each daily reward one at a time; on failure it shows a tip and brings back the subscribe button.
 */
using System;
using System.Collections.Generic;
using static MonthCardMag;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;
using static GameDefine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FirstsupremacyCardPannel : MonoBehaviour
{
    //---------------------------------Private Field------------------------------------  
    private Transform _transform;

    private Button m_fSSubscibeBB;
    private Button m_fSGetAwardBB;
    private Button m_fSGetAward_grayBB;
    //荣誉月卡领取奖励图标
    private Image m_imageI;
    //荣誉月卡图标
    private Image m_fSImageI;
    //荣誉月卡字体
    private Text m_fSImageTextT;
    //荣誉月卡领取奖励数量
    private Text m_numTextT;

    private GameObject m_fSPrizeItem;
    private GameObject m_fSGrid;

    private string m_message;
    /// <summary>
    /// Daily reward entries for this card type, reloaded on each enable and granted by
    /// OnSdkCallBack after a successful purchase.
    /// </summary>
    private List<MonthCard> m_monthCardEveryDayAwardList;
    /// <summary>
    /// First-purchase reward from mReset. OnSdkCallBack shows it in the popup, so mReset must have
    /// run before any pay result arrives.
    /// </summary>
    private MonthCard m_monthCardFirststruct;

    /// <summary>
    /// Pooled FSPrizeItem views, reused across enables; they are only ever appended to.
    /// </summary>
    private List<FSPrizeItem> m_FSprizeItemList;
    private List<ObjectInfo> m_objectinfoList;
    //---------------------------------Mono Behaviour------------------------------------    
    void Awake()
    {
        // Widget lookup has to come before executeInit, which sets the buttons' initial
        // visibility.
        init();
        executeInit();


    }
    void OnEnable()
    {
        // Paired with UnregisterAllMessages in OnDisable, so the pay event and clicks are only
        // handled while the panel is active.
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
        // A missing child in any of these paths makes Find return null, and the GetComponent call
        // then throws.
        m_fSSubscibeBB = _transform.Find("FSSubscibeB").GetComponent(typeof(Button)) as Button;
        m_fSGetAwardBB = _transform.Find("FSGetAwardB").GetComponent(typeof(Button)) as Button;
        m_fSGetAward_grayBB = _transform.Find("FSGetAward_grayB").GetComponent(typeof(Button)) as Button;
        m_imageI = _transform.Find("FSGrid/FSPrizeItem/Image").GetComponent(typeof(Image)) as Image;
        m_fSImageI = _transform.Find("FSImage").GetComponent(typeof(Image)) as Image;
        m_fSImageTextT = _transform.Find("FSImageText").GetComponent(typeof(Text)) as Text;//月卡描述
        m_numTextT = _transform.Find("FSGrid/FSPrizeItem/NumText").GetComponent(typeof(Text)) as Text;
        // Template cell that mEveryDayAward clones for each daily reward.
        m_fSPrizeItem = _transform.Find("FSGrid/FSPrizeItem").gameObject;
        m_fSGrid = _transform.Find("FSGrid").gameObject;


    }
    private void RegisterAllMessages()
    {
        m_fSSubscibeBB.onClick.AddListener(ResponseFSSubscibeB);
        m_fSGetAwardBB.onClick.AddListener(ResponseFSGetAwardB);
        m_fSGetAward_grayBB.onClick.AddListener(ResponseFSGetAward_grayB);

        // Every SDK purchase result is delivered to OnSdkCallBack, which filters by kind.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }
    private void UnregisterAllMessages()
    {
        m_fSSubscibeBB.onClick.RemoveAllListeners();
        m_fSGetAwardBB.onClick.RemoveAllListeners();
        m_fSGetAward_grayBB.onClick.RemoveAllListeners();
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }

    private void executeInit()
    {
        // Empty lists let the first mEveryDayAward compute its counts without null checks.
        m_monthCardEveryDayAwardList = new List<MonthCard>();
        m_FSprizeItemList = new List<FSPrizeItem>();
        m_objectinfoList = new List<ObjectInfo>();
        m_fSSubscibeBB.gameObject.SetActive(true);
        m_fSGetAwardBB.gameObject.SetActive(false);
        m_fSGetAward_grayBB.gameObject.SetActive(false);
    }

    ///重置
    private void mReset()
    {

        MonthCardMag.Internals.IsHaveGunFirstAward(BuyManager.EN_KindType.e_HonourMonthCard);
        // Card type EN_SUPREMACYCMCC selects this card's daily rewards from MonthCardMag.
        m_monthCardEveryDayAwardList = MonthCardMag.Internals.GeteverydayAward(EN_MonthCardType.EN_SUPREMACYCMCC);
        mEveryDayAward();

        m_monthCardFirststruct = Internals.GetFirstAward(BuyManager.EN_KindType.e_HonourMonthCard, EN_MonthCardType.EN_SUPREMACYCMCC);
        // Unlike the welfare panel, a weapon reward here does not load the weapon's own sprite;
        // the code only chooses between two fixed sprites.
        if (m_monthCardFirststruct.monthObjectInfo.objectType == EN_ObjectType.ObjectWeapen)
        {
            m_fSImageI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/MonthCard/rongyu1");
            m_fSImageI.SetNativeSize();
        }
        else
        {
            m_fSImageI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/MonthCard/rongyu2");
            m_fSImageI.SetNativeSize();
        }
        // The label text is the reward's name.
        m_fSImageTextT.text = string.Format("{0}", m_monthCardFirststruct.monthObjectName);
    }
    //可以领取的礼品
    private void mEveryDayAward()
    {
        // Difference between rewards and existing views. For example, 4 rewards and 2 views gives
        // 2 new clones; a zero or negative value clones nothing.
        int nu = m_monthCardEveryDayAwardList.Count - m_FSprizeItemList.Count;
        if (nu > 0)
        {
            for (int i = 0; i < nu; i++)
            {
                // Each clone gets local position zero and unit scale after parenting, so the
                // grid's layout places it.
                GameObject go = Instantiate(m_fSPrizeItem) as GameObject;
                go.transform.SetParent(m_fSGrid.transform);
                go.SetActive(true);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                FSPrizeItem ss = go.GetComponent(typeof(FSPrizeItem)) as FSPrizeItem;
                // zAwake binds the clone's Image and Text before mReset writes to them.
                ss.zAwake();
                m_FSprizeItemList.Add(ss);
            }

        }
        for (int i = 0; i < m_monthCardEveryDayAwardList.Count; i++)
        {
            // Safe indexing: the view list is at least as long as the reward list after the loop
            // above.
            m_FSprizeItemList[i].mReset(m_monthCardEveryDayAwardList[i]);
        }
    }
    //订阅
    private void ResponseFSSubscibeB()
    {
        // Sets the reporting source before the purchase is sent.
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_CMCCMONTHCARD;

        // Result is asynchronous and comes back through OnSdkCallBack.
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_HonourMonthCard, "10", EN_PAYMENT.SDK);
    }
    //可以领取按钮
    private void ResponseFSGetAwardB()
    {

    }
    private void ResponseFSGetAward_grayB()
    {

    }
    private void OnSdkCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        if (arg2 == EN_PAYSTATE.Successfully)
        {
            // Only an honour card success is handled; a success for another kind is ignored.
            if (arg1 == BuyManager.EN_KindType.e_HonourMonthCard)  //荣誉月卡
            {
                m_fSSubscibeBB.gameObject.SetActive(false);
                m_fSGetAward_grayBB.gameObject.SetActive(true);

                // Saves the current game time and sets the subscription flag through Internals
                // before the popup and item grants.
                DateTime CurrentTime = GlobalData.CurrentTime;
                Internals.SaveSupremeCmccR(CurrentTime.ToString());
                Internals.SetSupremacyCmcc(1);
                PopUiManager.GetInstance().ShowMonthCardAward("开通荣誉月卡成功，获得首次开通奖励", m_monthCardFirststruct, m_monthCardEveryDayAwardList);

                m_objectinfoList = new List<ObjectInfo>();
                for (int i = 0; i < m_monthCardEveryDayAwardList.Count; i++)
                {
                    m_objectinfoList.Add(m_monthCardEveryDayAwardList[i].monthObjectInfo);
                }
                // Grants the rewards one call at a time, where the welfare panel passes the whole
                // list in one call.
                for (int i = 0; i < m_objectinfoList.Count; i++)
                {
                    AddObjectManager.Instance.AddObjectByObjectInfo(m_objectinfoList[i], EN_SAVEITEM_TYPE.GETBYMONTHCARD);
                }
            }
        }
        else
        {
            // Reached for any non-success state, whatever the purchase kind, so a failed purchase
            // of another kind also shows this tip here.
            m_message = "订阅月卡失败，请稍后重试!";
            PopUiManager.GetInstance().ShowMidAutumnTip(m_message, string.Empty);
            m_fSSubscibeBB.gameObject.SetActive(true);
            m_fSGetAward_grayBB.gameObject.SetActive(false);
        }
    }

}
