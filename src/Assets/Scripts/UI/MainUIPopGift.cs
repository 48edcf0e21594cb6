/*
 * Drives the main-screen promotion panel. It finds dozens of gift and activity buttons under fixed
 * child paths and wires their clicks to handlers, most of which open a popup through PopUiManager.
 * It also decides which buttons and red-dot tip images are visible. Awake resolves the references
 * once with init and then sets the starting visibility with executeInit, so every later method
 * assumes those fields are non-null. OnEnable registers click listeners and global events,
 * refreshes UDActMgr task state and calls UIReset; OnDisable removes the same listeners. UIReset
 * combines PopGiftManager activity switches, BuyManager purchase records, saved inventory and the
 * carrier month-card channel, and it reruns whenever PLAYERDATACHANGE fires. A few handlers query
 * the server first and open their board only when the reply has status 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Network;
using ProtoBuf;

/// <summary>
/// 首页促销面板类.
/// </summary>
public class MainUIPopGift : MonoBehaviour
{
    /// <summary>
    /// Cached transform; every child lookup in init starts from here.
    /// </summary>
    private Transform _transform;

    private Button m_ActivityManageB;                   //活动管理按钮
    private Transform m_SBGiftG;                        //超值礼包距形
    private Transform m_PanelPresentG;                  //所有活动面板

    /// <summary>
    /// Parent of the activity buttons in the ActivityManage scroll view; init resolves eleven
    /// buttons beneath it.
    /// </summary>
    private Transform m_GridaLayoutG;                   //活动集合体

    private Transform m_PhoneGift;                      //其他活动集合距形
    /// <summary>
    /// Panel made visible by ResponseActivityManageButton; its scrollRect/GridaLayout child holds
    /// the activity buttons.
    /// </summary>
    private Transform m_ActivityManage;                 //活动管理离线话费活动面板

    private Button m_MeiYingGiftB;                      //美英礼包按钮
    private Button m_NewYearGiftB;                      //新年礼包按钮
    private Button m_GunGodGiftB;                       //枪神礼包按钮
    private Button m_XuanwuButtonB;                     //FN2000按钮
    private Button m_TenStarButtonB;                    //TW造型按钮
    private Button m_CheapButtonB;                      //超值特惠按钮
    private Button m_CheapGiftB;                        //超值礼包按钮
    private Button m_PresentVipB;                       //成为VIP按钮
    private Button m_PresentCenterB;                    //活动中心按钮
    private Button m_PresentAttendanceB;                //签到按钮
    private Button m_CatDogBigFightItmeB;               //2017圣诞大作战按钮
    private Button m_TurnTableItmeB;                    //转盘活动按钮
    private Button m_ValentineItmeB;                    //情人节福利
    private Button m_TurnActItmeB;                      //转盘抽奖活动按钮
    private Button m_QQItmeB;                           //QQ好友活动按钮
    private Button m_AdvantureDrawItmeB;                //闯关抽奖活动按钮
    private Button m_CollectionItmeB;                   //欢乐收集计划按钮
    private Button m_FlameRedB;                         //火焰红按钮
    private Button m_ExtremeBtn;                        //至尊无人机按钮
    private Button m_AzureDragonB;                      //青龙偃月刀按钮
    private Button m_RosefinchB;                        //蔷薇皇后按钮
    private Button m_barrett;                           //巴雷特
    private Button m_LotteryButtonB;                    //幸运验收屋按钮
    private Button m_recruitB;                          //新兵召募按钮
    private Button m_accumulativeB;                     //累计充值按钮
    private Button m_buyDrawB;                          //购买好礼活动按钮
    private Button m_firearmsLotteryB;                  //枪林弹雨活动按钮
    private Button m_summerHappyB;                      //夏日狂欢活动按钮
    private Button m_seventhEveningB;                   //七夕活动按钮
    private Button m_CmccmonthCardB;                    //移动月卡按钮
    private Button m_CtccmonthCardB;                    //电信月卡按钮
    private Button m_CuccmonthCardB;                    //联通月卡按钮
    private Button m_MidAutunmB;                        //中秋活动按钮
    private Button m_AutumnPassDrawB;                   //秋季闯关活动按钮
    private Button m_NewYearsDayB;                      //元旦活动按钮
    private Button m_SecondAnniversaryB;                //二周年活动按钮
    private Button m_RedpocketB;                        //红包活动按钮
    private Button m_GuMiVideo;                         //咪咕视频活动按钮

    private Image m_vipImage;                           //VIP界面
    private Image m_collectionImag;                     //欢乐收集计划活动图标


    /// <summary>
    /// Red-dot tip on the activity-center button; IsActTipGo lights it for a passing open activity
    /// other than the first, and ResponsePresentCenter hides it.
    /// </summary>
    private GameObject m_actTipGo;
    /// <summary>
    /// Sign-in panel instance, created on first use by ResponsePresentAttendance and reused
    /// afterwards.
    /// </summary>
    private GameObject signInGo;                        //签到面板
    /// <summary>
    /// Red dot on the sign-in button, recomputed by AttendMonthHand.
    /// </summary>
    private GameObject m_presentAttendPoint;
    /// <summary>
    /// Red dot on the recruit button; IsActTipGo lights it when the task check on the first open
    /// activity passes.
    /// </summary>
    private GameObject m_RecruitTipImg;
    private GameObject m_SummerHappyTipImg;

    private GameObject m_MidAutmnTipImg;

    /// <summary>
    /// Month-card tip images are looked up inside UIReset only for the current channel, so the ones
    /// for other channels stay null.
    /// </summary>
    private GameObject m_CmccTipImage = null;
    private GameObject m_CtccTipImage = null;
    private GameObject m_CuccTipImage = null;

    /// <summary>
    /// Carrier channel read from MonthCardMag on every UIReset; it selects which month-card button
    /// and tip are processed.
    /// </summary>
    private MonthCardMag.Channel m_currentChannel;

    /// <summary>
    /// Lottery countdown label, rewritten by Update.
    /// </summary>
    private Text m_countdownT;

    /// <summary>
    /// Seconds accumulated since Update last refreshed the countdown text.
    /// </summary>
    private float curtime = 0f;

    private Button m_moneyActButton;
    /// <summary>
    /// setMoneyActivityInTipState checks this for null before use, because that method is also
    /// reached through global events.
    /// </summary>
    private Image m_moneyActTipImg = null;

    /// <summary>
    /// init must run before executeInit, because executeInit and everything after it dereference
    /// the fields that init fills.
    /// </summary>
    private void Awake()
    {
        init();
        executeInit();
    }

    private void OnEnable()
    {
        // Listeners are added on every enable and removed on every disable. Without the matching
        // allUnregister, re-enabling the panel would add each click handler again, and one click
        // would then run it twice.
        allRegister();

        // UIReset reads UDActMgr.Instance.m_openActList through IsActTip and IsActTipGo, so the
        // activity and task state is refreshed before UIReset runs.
        UDActMgr.Instance.OpenAct();
        UDActMgr.Instance.InitTaskState();
        UDActMgr.Instance.RefreshTaskState();

        UIReset();
    }

    private void OnDisable()
    {
        // Removing the listeners here stops global events from calling into this component while
        // it is disabled; Unity also calls OnDisable before a component is destroyed.
        allUnregister();
    }

    //初始化
    private void init()
    {
        // Each lookup below is relative to this object. If a child is renamed or moved, Find
        // returns null and the following GetComponent call throws a NullReferenceException, so
        // these paths must match the hierarchy exactly.
        _transform = transform;

        m_SBGiftG = _transform.Find("SBGift");
        m_PanelPresentG = _transform.Find("PanelPresent");

        m_GridaLayoutG = _transform.Find("ActivityManage/scrollRect/GridaLayout");
        m_ActivityManage = _transform.Find("ActivityManage");

        // Buttons under PhoneGift are found from the root with full paths, while the groups
        // further down search from parent transforms found earlier.
        m_ActivityManageB = (Button)_transform.Find("PhoneGift/ActivityManageButton").GetComponent(typeof(Button));
        m_LotteryButtonB = (Button)_transform.Find("PhoneGift/LotteryButton").GetComponent(typeof(Button));
        // Countdown label that Update refreshes once per second while the lucky-box activity is
        // open.
        m_countdownT = (Text)_transform.Find("PhoneGift/LotteryButton/Countdown").GetComponent(typeof(Text));
        m_NewYearsDayB = (Button)_transform.Find("PhoneGift/NewYearsDay").GetComponent(typeof(Button));
        m_CatDogBigFightItmeB = (Button)_transform.Find("PhoneGift/CatDogBigFightItme").GetComponent(typeof(Button));
        m_SecondAnniversaryB = (Button)_transform.Find("PhoneGift/SecondAnniversary").GetComponent(typeof(Button));
        m_RedpocketB = (Button)_transform.Find("PhoneGift/RedEnvelop").GetComponent(typeof(Button));
        m_GuMiVideo = (Button)_transform.Find("PhoneGift/GUMIVideo").GetComponent(typeof(Button));

        m_NewYearGiftB = (Button)m_SBGiftG.Find("NewYearGift").GetComponent(typeof(Button));
        m_MeiYingGiftB = (Button)m_SBGiftG.Find("MeiYingGift").GetComponent(typeof(Button));
        m_GunGodGiftB = (Button)m_SBGiftG.Find("GunGodGift").GetComponent(typeof(Button));
        m_XuanwuButtonB = (Button)m_SBGiftG.Find("XuanwuButton").GetComponent(typeof(Button));
        m_TenStarButtonB = (Button)m_SBGiftG.Find("TenStarButton").GetComponent(typeof(Button));
        m_FlameRedB = (Button)m_SBGiftG.Find("FlameRed").GetComponent(typeof(Button));
        m_ExtremeBtn = (Button)m_SBGiftG.Find("Extreme").GetComponent(typeof(Button));
        m_AzureDragonB = (Button)m_SBGiftG.Find("AzureDragon").GetComponent(typeof(Button));
        m_RosefinchB = (Button)m_SBGiftG.Find("Rosefinch").GetComponent(typeof(Button));

        m_TurnTableItmeB = (Button)m_SBGiftG.Find("TurnTableItme").GetComponent(typeof(Button));
        m_firearmsLotteryB = (Button)m_SBGiftG.Find("FirearmsLottery").GetComponent(typeof(Button));
        m_barrett = (Button)m_SBGiftG.Find("Barrett").GetComponent(typeof(Button));

        m_CheapButtonB = (Button)m_PanelPresentG.Find("CheapButton").GetComponent(typeof(Button));
        m_CheapGiftB = (Button)m_PanelPresentG.Find("CheapGift").GetComponent(typeof(Button));
        m_PresentVipB = (Button)m_PanelPresentG.Find("PresentVip").GetComponent(typeof(Button));
        m_PresentCenterB = (Button)m_PanelPresentG.Find("PresentCenter").GetComponent(typeof(Button));
        m_recruitB = (Button)m_PanelPresentG.Find("Recruit").GetComponent(typeof(Button));
        m_PresentAttendanceB = (Button)m_PanelPresentG.Find("AttendButton").GetComponent(typeof(Button));
        m_CmccmonthCardB = (Button)m_PanelPresentG.Find("CmccMonthCard").GetComponent(typeof(Button));
        m_CtccmonthCardB = (Button)m_PanelPresentG.Find("CtccMonthCard").GetComponent(typeof(Button));
        m_CuccmonthCardB = (Button)m_PanelPresentG.Find("CuccMonthCard").GetComponent(typeof(Button));

        m_summerHappyB = (Button)m_GridaLayoutG.Find("SummerHappy").GetComponent(typeof(Button));
        m_seventhEveningB = (Button)m_GridaLayoutG.Find("Seventhevening").GetComponent(typeof(Button));
        m_MidAutunmB = (Button)m_GridaLayoutG.Find("MidAutumn").GetComponent(typeof(Button));
        m_ValentineItmeB = (Button)m_GridaLayoutG.Find("ValentineItme").GetComponent(typeof(Button));
        m_TurnActItmeB = (Button)m_GridaLayoutG.Find("TurnActItme").GetComponent(typeof(Button));
        m_QQItmeB = (Button)m_GridaLayoutG.Find("QQItme").GetComponent(typeof(Button));
        m_AdvantureDrawItmeB = (Button)m_GridaLayoutG.Find("AdvantureDrawItme").GetComponent(typeof(Button));
        m_CollectionItmeB = (Button)m_GridaLayoutG.Find("CollectionItme").GetComponent(typeof(Button));
        m_buyDrawB = (Button)m_GridaLayoutG.Find("BuyDrawItem").GetComponent(typeof(Button));
        m_accumulativeB = (Button)m_GridaLayoutG.Find("Accumulative").GetComponent(typeof(Button));
        m_AutumnPassDrawB = (Button)m_GridaLayoutG.Find("AutumnPassDraw").GetComponent(typeof(Button));

        // These child lookups start from buttons found above, so they must come after them.
        m_vipImage = (Image)m_PresentVipB.transform.Find("Image").GetComponent(typeof(Image));

        m_collectionImag = (Image)m_CollectionItmeB.transform.Find("CollectionActivity").GetComponent(typeof(Image));
        m_actTipGo = m_PresentCenterB.transform.Find("TipImg").gameObject;
        m_presentAttendPoint = m_PresentAttendanceB.transform.transform.Find("TipImg").gameObject;
        m_RecruitTipImg = m_recruitB.transform.Find("TipImg").gameObject;
        m_SummerHappyTipImg = m_summerHappyB.transform.Find("TipImg").gameObject;

        m_MidAutmnTipImg = m_MidAutunmB.transform.Find("TipImg").gameObject;

        // The tip is fetched as an Image, so setMoneyActivityInTipState toggles it through its
        // gameObject.
        m_moneyActButton = transform.Find("PanelPresent/MoneyActButton").GetComponent<Button>();
        m_moneyActTipImg = transform.Find("PanelPresent/MoneyActButton/TipImg").GetComponent<Image>();
    }

    //按钮事件注册
    private void allRegister()
    {
        // Each AddListener here has a matching RemoveAllListeners in allUnregister. A new button
        // needs both, or its handler stacks up on every enable.
        m_ActivityManageB.onClick.AddListener(ResponseActivityManageButton);

        m_NewYearGiftB.onClick.AddListener(ResponseNewYearGift);
        m_MeiYingGiftB.onClick.AddListener(ResponseMeiYingGift);
        m_GunGodGiftB.onClick.AddListener(ResponseGunGodGift);

        m_XuanwuButtonB.onClick.AddListener(ResponseXuanwuButton);    //FN2000 按钮
        m_TenStarButtonB.onClick.AddListener(ResponseTenStarButton);   //TW中心按钮

        m_CheapButtonB.onClick.AddListener(ResponseCheapButton);      //超值特惠按钮
        m_CheapGiftB.onClick.AddListener(ResponseCheapGift);    //超值礼包按钮
        m_PresentVipB.onClick.AddListener(ResponsePresentVip);    //VIP特权按钮
        m_PresentCenterB.onClick.AddListener(ResponsePresentCenter);    //活动礼包按钮
        m_PresentAttendanceB.onClick.AddListener(ResponsePresentAttendance);    //签到按钮
        m_CatDogBigFightItmeB.onClick.AddListener(ResponseCatDogBigFightItme);    //2017圣诞大作战按钮
        m_buyDrawB.onClick.AddListener(ResponseBuyDrawB);
        m_TurnTableItmeB.onClick.AddListener(ResponseTurnTableItme);    //备用活动按钮
        m_ValentineItmeB.onClick.AddListener(ResponseValentineItme);    //新兵福利
        m_TurnActItmeB.onClick.AddListener(ResponseTurnActItme);    //转盘抽奖活动
        m_QQItmeB.onClick.AddListener(ResponseQQItme);  //QQ好友活动按钮
        m_AdvantureDrawItmeB.onClick.AddListener(ResponseAdvantureDrawItme);  //闯关活动按钮
        m_ExtremeBtn.onClick.AddListener(ResponseExtreme);  //至尊无人机按钮
        m_CollectionItmeB.onClick.AddListener(ResponseCollectionItme);    //糖果计划
        m_FlameRedB.onClick.AddListener(ResponseFlameRed);  //火焰红按钮
        m_AzureDragonB.onClick.AddListener(ResponseAzureDragon);  //青龙偃月刀按钮
        m_RosefinchB.onClick.AddListener(ResponseRosefinch);  //蔷薇皇后按钮
        m_barrett.onClick.AddListener(ResponseBarrett);//巴雷特
        m_LotteryButtonB.onClick.AddListener(ResponseLotteryButton);      //幸运验收屋按钮
        m_recruitB.onClick.AddListener(ResponseRecruit);      //新兵招募按钮
        // Bound directly to a static method of MoneyActivityChange instead of a handler on this
        // class.
        m_moneyActButton.onClick.AddListener(MoneyActivityChange.OpenMoneyActivity);

        m_accumulativeB.onClick.AddListener(ResponseAccumulative);     //累计充值
        m_firearmsLotteryB.onClick.AddListener(ResponseFirearmsLottery);     //枪林弹雨基金
        m_summerHappyB.onClick.AddListener(ResponseSummerHappy);     //夏日狂欢
        m_seventhEveningB.onClick.AddListener(ResponseSeventhevening);     //七夕
        m_CmccmonthCardB.onClick.AddListener(ResponseCmccMonthCard);   //移动月卡
        m_CtccmonthCardB.onClick.AddListener(ResponseCtccMonthCard);   //电信月卡
        m_CuccmonthCardB.onClick.AddListener(ResponseCuccMontCard);    //联通月卡
        m_MidAutunmB.onClick.AddListener(ResponseMidAutumn);           //中秋活动
        m_AutumnPassDrawB.onClick.AddListener(ResponseAutumnPassDraw);  //秋季闯关
        m_NewYearsDayB.onClick.AddListener(ResponseNewYearsDay);        //元旦活动
        m_SecondAnniversaryB.onClick.AddListener(ResponseSecondAnniversary);     //二周年活动
        m_RedpocketB.onClick.AddListener(ResonseRedPocket);     //红包活动
        m_GuMiVideo.onClick.AddListener(ResponGuMiVideo);  //咪咕视频活动按钮

        //事件监听
        vp_GlobalEvent.Register(EventName.CLOSE_XUANWU, RefreshXuanWuButton);
        // Generic event that carries the purchased kind and the pay state. The type parameters
        // must match those used in Unregister, or the handler stays registered.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent.Register(EventName.ATTENDMONTHDAY, AttendMonthHand);
        // UIReset reruns whenever player data changes, so every visibility rule in it must give
        // the right result when applied repeatedly.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, UIReset);  //电量改变事件
        vp_GlobalEvent.Register(EventName.OPEN_SIGN_IN, OpenSignIn);  //打开签到界面
        vp_GlobalEvent.Register(EventName.OPEN_ACT_CENTER, OpenActCenter);  //打开活动中心
        // The money-activity tips event and the diamond-change event both recompute the same tip
        // image.
        vp_GlobalEvent.Register(EventName.CHANGE_MONEY_ACTIVITY_TIPS, setMoneyActivityInTipState);
        vp_GlobalEvent.Register(EventName.CHANGE_DIAMOND, setMoneyActivityInTipState2);
    }

    //反注册
    private void allUnregister()
    {
        // RemoveAllListeners clears only listeners added at runtime; listeners assigned in the
        // Inspector remain. Every button that allRegister gives a listener is cleared in this
        // list.
        m_ActivityManageB.onClick.RemoveAllListeners();

        m_NewYearGiftB.onClick.RemoveAllListeners();
        m_GunGodGiftB.onClick.RemoveAllListeners();
        m_XuanwuButtonB.onClick.RemoveAllListeners();
        m_TenStarButtonB.onClick.RemoveAllListeners();

        m_CheapButtonB.onClick.RemoveAllListeners();
        m_CheapGiftB.onClick.RemoveAllListeners();

        m_PresentVipB.onClick.RemoveAllListeners();
        m_PresentCenterB.onClick.RemoveAllListeners();
        m_PresentAttendanceB.onClick.RemoveAllListeners();
        m_CatDogBigFightItmeB.onClick.RemoveAllListeners();
        m_buyDrawB.onClick.RemoveAllListeners();
        m_TurnTableItmeB.onClick.RemoveAllListeners();
        m_ValentineItmeB.onClick.RemoveAllListeners();
        m_TurnActItmeB.onClick.RemoveAllListeners();
        m_QQItmeB.onClick.RemoveAllListeners();
        m_AdvantureDrawItmeB.onClick.RemoveAllListeners();
        m_ExtremeBtn.onClick.RemoveAllListeners();
        m_CollectionItmeB.onClick.RemoveAllListeners();
        m_FlameRedB.onClick.RemoveAllListeners();
        m_AzureDragonB.onClick.RemoveAllListeners();
        m_barrett.onClick.RemoveAllListeners();
        m_RosefinchB.onClick.RemoveAllListeners();
        m_LotteryButtonB.onClick.RemoveAllListeners();
        m_recruitB.onClick.RemoveAllListeners();
        m_moneyActButton.onClick.RemoveAllListeners();
        m_accumulativeB.onClick.RemoveAllListeners();
        m_firearmsLotteryB.onClick.RemoveAllListeners();
        m_summerHappyB.onClick.RemoveAllListeners();

        m_seventhEveningB.onClick.RemoveAllListeners();
        m_CmccmonthCardB.onClick.RemoveAllListeners();
        m_CtccmonthCardB.onClick.RemoveAllListeners();
        m_CuccmonthCardB.onClick.RemoveAllListeners();

        m_MeiYingGiftB.onClick.RemoveAllListeners();

        m_MidAutunmB.onClick.RemoveAllListeners();
        m_AutumnPassDrawB.onClick.RemoveAllListeners();
        m_NewYearsDayB.onClick.RemoveAllListeners();

        m_SecondAnniversaryB.onClick.RemoveAllListeners();
        m_RedpocketB.onClick.RemoveAllListeners();
        m_GuMiVideo.onClick.RemoveAllListeners();

        //事件监听反注册
        vp_GlobalEvent.Unregister(EventName.CLOSE_XUANWU, RefreshXuanWuButton);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent.Unregister(EventName.ATTENDMONTHDAY, AttendMonthHand);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, UIReset);  //电量改变事件
        vp_GlobalEvent.Unregister(EventName.OPEN_SIGN_IN, OpenSignIn);  //打开签到界面
        vp_GlobalEvent.Unregister(EventName.OPEN_ACT_CENTER, OpenActCenter);  //打开活动中心
        vp_GlobalEvent.Unregister(EventName.CHANGE_MONEY_ACTIVITY_TIPS, setMoneyActivityInTipState);
        vp_GlobalEvent.Unregister(EventName.CHANGE_DIAMOND, setMoneyActivityInTipState2);
    }

    //GUI初始化
    private void executeInit()
    {
        // Starting state: the QQ button, the tip dots and all three month-card buttons begin
        // hidden. UIReset later turns on only the month-card button that matches the detected
        // channel.
        m_QQItmeB.gameObject.SetActive(false);
        m_RecruitTipImg.SetActive(false);
        m_actTipGo.SetActive(false);
        m_SummerHappyTipImg.SetActive(false);

        m_MidAutmnTipImg.SetActive(false);
        m_CmccmonthCardB.gameObject.SetActive(false);
        m_CtccmonthCardB.gameObject.SetActive(false);

        m_CuccmonthCardB.gameObject.SetActive(false);

        ChangeVipImage();
        IsActTipGo();
        // Computes the sign-in red dot once at startup; later updates arrive through the
        // ATTENDMONTHDAY event.
        AttendMonthHand();

        // Money-activity data is loaded and WealthChange updated before setMoneyActivityInTipState
        // reads GrowUpActivity and WealthChange to decide the tip.
        MoneyActivitySave.LoadActivityRmb();
        MoneyActivitySave.LoadAll();
        WealthChange.UpdateData();

        setMoneyActivityInTipState();


    }

    //UI显示控制
    private void UIReset()
    {
        // Recomputes every button's visibility from current data. When this method sets the same
        // button more than once, the last SetActive call is the one that holds.
        m_CheapButtonB.gameObject.SetActive(SdkManager.GetInstance().isShowCheap);  //超值特惠按钮
        m_CheapButtonB.gameObject.SetActive(false);  //超值特惠按钮
        // Purchase-based buttons stay visible only while BuyManager has no record of that kind, so
        // a purchase hides them on the next reset.
        m_CheapGiftB.gameObject.SetActive(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_CheapGift));
        m_TurnActItmeB.gameObject.SetActive(GlobalData.TurnActOpen);   //转盘抽奖活动开关
        m_AdvantureDrawItmeB.gameObject.SetActive(GlobalData.ActTimeDic[GameDefine.PHONE_CHANNEL.P_AdDraw].m_isOpen);   //闯关抽奖活动开关

        // ActOpen asks PopGiftManager whether each activity type is switched on.
        m_CatDogBigFightItmeB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveBigBattle));   //2017圣诞大作战开关
        m_LotteryButtonB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActivePhoneRateBox));
        m_ActivityManageB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeHuaFei));   //话费活动按钮开关
        // The video button needs its activity switched on and the reward not yet claimed according
        // to SaveManager.
        m_GuMiVideo.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeMiGuVideo) && !SaveManager.Instance.GetIsGetReward());   //咪咕视频活动按钮开关
        m_buyDrawB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeFixLuckDraw));
        m_moneyActButton.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeFinancial));
        m_accumulativeB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeRecharge));
        m_firearmsLotteryB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeGunLuckDraw));
        m_summerHappyB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeCheckin));
        m_seventhEveningB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeChineseValentine));

        m_TurnTableItmeB.gameObject.SetActive(false);   //转盘活动
        // Recruit follows IsActTip, so it shows only while the task check on the first open
        // activity still fails.
        m_recruitB.gameObject.SetActive(IsActTip());    //新兵召募
        m_MidAutunmB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeNewCollect)); //中秋活动
        m_AutumnPassDrawB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypePassThrough)); //秋季闯关
        m_NewYearsDayB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeNewYearDay));    //元旦
        m_SecondAnniversaryB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveType2thAnniversary));     //二周年

        m_RedpocketB.gameObject.SetActive(ActOpen(PopGiftManager.ActiveType.EnmActiveTypeRedPacket));     //红包活动

        // Run again here so the VIP button and tip dots follow purchases and task changes made
        // since Awake.
        ChangeVipImage();
        IsActTipGo();
        // Hides the Valentine-named button at once; the server-time reply in SignIn decides
        // whether it is shown again.
        LoadValuentineConfig();
        //欢乐收集计划
        showCollectionItme();

        // Runs after IsActTipGo, so on the first reset GlobalData.FirstLogin is still true when
        // IsActTipGo reads it; FirstLogin then clears the flag.
        FirstLogin();

        m_NewYearGiftB.gameObject.SetActive(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_FQGift));   //新年礼包
        m_GunGodGiftB.gameObject.SetActive(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_LQGift));    //枪神礼包
        // Shown while GetSameGun(1112) returns less than 1.
        m_TenStarButtonB.gameObject.SetActive((GunDataManager.Instance.GetSameGun(1112) < 1));//TW中心按钮

        m_FlameRedB.gameObject.SetActive(!SaveManager.Instance.HaveDrone(203));    //火焰红按钮
        m_FlameRedB.gameObject.SetActive(false);

        // Hidden once SaveManager reports HaveDrone(204) as true.
        m_ExtremeBtn.gameObject.SetActive(!SaveManager.Instance.HaveDrone(204));    //至尊无人机按钮

        // Shown only when the XuanWu entry in ActTimeDic is open and SaveManager has not recorded
        // a draw.
        m_XuanwuButtonB.gameObject.SetActive(GlobalData.ActTimeDic[GameDefine.PHONE_CHANNEL.P_XuanWu].m_isOpen && !SaveManager.Instance.IsXuanWuDrew());    //FN2000按钮

        m_AzureDragonB.gameObject.SetActive(GunDataManager.Instance.GetSameGun(1211) == 0); //青龙偃月刀按钮
        m_AzureDragonB.gameObject.SetActive(false);
        m_RosefinchB.gameObject.SetActive(GunDataManager.Instance.GetSameGun(1115) == 0);   //蔷薇皇后按钮
        m_RosefinchB.gameObject.SetActive(false);
        m_barrett.gameObject.SetActive(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_Thunder));//巴雷特
        m_barrett.gameObject.SetActive(false);
        m_CheapGiftB.gameObject.SetActive(false);

        m_MeiYingGiftB.gameObject.SetActive(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_MeiYing));    //美英补给箱
        m_MeiYingGiftB.gameObject.SetActive(false);

        // Asynchronous request. UINetReset receives its status later and can override the
        // present-center, sign-in and recruit visibility set above.
        PopGiftManager.Internals.GetTime(UINetReset);

        // Only the branch for the current channel touches its button and tip; buttons for other
        // channels keep the hidden state from executeInit.
        m_currentChannel = MonthCardMag.Internals.GetChannel();
        switch (m_currentChannel)
        {
            case MonthCardMag.Channel.CMCC:
                // The CMCC button is switched on here only when its activity flag is set. Nothing
                // in this branch switches it off, so a later reset with the flag off leaves it as
                // it was.
                if (ActOpen(PopGiftManager.ActiveType.EnmChargingPointMonthlyCard))
                {
                    m_CmccmonthCardB.gameObject.SetActive(true);
                }
                // The tip image is found again on every reset and starts hidden before the
                // ownership checks.
                m_CmccTipImage = m_CmccmonthCardB.transform.Find("CmccTipImg").gameObject;
                m_CmccTipImage.gameObject.SetActive(false);
                // Common and supremacy cards are each compared with 0 and 1. With neither owned,
                // the tip shows. With one owned, the tip follows that card's last-sign check for
                // now. With both owned, either check is enough. Example: common 1, supremacy 0 and
                // IsCommonSetLastSign(now) false leave the tip hidden. Any other value pair
                // matches no branch and keeps the tip hidden.
                if (MonthCardMag.Internals.GetCommonCmcc() == 0 && MonthCardMag.Internals.GetSupremacyCmcc() == 0)
                {
                    m_CmccTipImage.SetActive(true);
                }
                else if (MonthCardMag.Internals.GetCommonCmcc() == 1 && MonthCardMag.Internals.GetSupremacyCmcc() == 0)
                {
                    if (MonthCardMag.Internals.IsCommonSetLastSign(System.DateTime.Now))
                    {
                        m_CmccTipImage.SetActive(true);
                    }
                    else
                    {
                        m_CmccTipImage.SetActive(false);
                    }
                }
                else if (MonthCardMag.Internals.GetCommonCmcc() == 0 && MonthCardMag.Internals.GetSupremacyCmcc() == 1)
                {
                    if (MonthCardMag.Internals.IsSupremacySetLastSign(System.DateTime.Now))
                    {
                        m_CmccTipImage.SetActive(true);
                    }
                    else
                    {
                        m_CmccTipImage.SetActive(false);
                    }
                }
                else if (MonthCardMag.Internals.GetCommonCmcc() == 1 && MonthCardMag.Internals.GetSupremacyCmcc() == 1)
                {
                    if (MonthCardMag.Internals.IsCommonSetLastSign(System.DateTime.Now) || MonthCardMag.Internals.IsSupremacySetLastSign(System.DateTime.Now))
                    {
                        m_CmccTipImage.SetActive(true);
                    }
                    else
                    {
                        m_CmccTipImage.SetActive(false);
                    }
                }
                break;

            case MonthCardMag.Channel.CTCC:
                // CTCC and CUCC each have a single card. A value of 0 shows the tip; any other
                // value makes the tip follow that card's last-sign check for now.
                m_CtccmonthCardB.gameObject.SetActive(true);
                m_CtccTipImage = m_CtccmonthCardB.transform.Find("CtccTipImg").gameObject;
                m_CtccTipImage.gameObject.SetActive(false);
                if (MonthCardMag.Internals.GetCtcc() == 0)
                {
                    m_CtccTipImage.SetActive(true);
                }
                else
                {
                    if (MonthCardMag.Internals.IsCtccSetLastSign(System.DateTime.Now))
                    {
                        m_CtccTipImage.SetActive(true);
                    }
                    else
                    {
                        m_CtccTipImage.SetActive(false);
                    }
                }
                break;

            case MonthCardMag.Channel.CUCC:
                m_CuccmonthCardB.gameObject.SetActive(true);
                m_CuccTipImage = m_CuccmonthCardB.transform.Find("CuccTipImg").gameObject;
                m_CuccTipImage.gameObject.SetActive(false);
                if (MonthCardMag.Internals.GetCucc() == 0)
                {
                    m_CuccTipImage.SetActive(true);
                }
                else
                {
                    if (MonthCardMag.Internals.IsCuccSetLastSign(System.DateTime.Now))
                    {
                        m_CuccTipImage.SetActive(true);
                    }
                    else
                    {
                        m_CuccTipImage.SetActive(false);
                    }
                }
                break;

            default:
                break;
        }

        m_CtccmonthCardB.gameObject.SetActive(false);
    }

    /// <summary>
    /// Callback for PopGiftManager.Internals.GetTime. Only when SdkManager.isOpenNet is false are
    /// the present-center, sign-in and recruit buttons tied to the reply. In that case any status
    /// other than Successful hides all three, and recruit also still needs IsActTip.
    /// </summary>
    private void UINetReset(PopGiftManager.ActiveNetStatus _Status)
    {
        if (!SdkManager.GetInstance().isOpenNet)
        {
            m_PresentCenterB.gameObject.SetActive(_Status == PopGiftManager.ActiveNetStatus.Successful);
            m_PresentAttendanceB.gameObject.SetActive(_Status == PopGiftManager.ActiveNetStatus.Successful);
            m_recruitB.gameObject.SetActive(_Status == PopGiftManager.ActiveNetStatus.Successful && IsActTip());
        }
    }

    /// <summary>
    /// Single place for PopGiftManager switch lookups, used by UIReset, including its month-card
    /// branch.
    /// </summary>
    private bool ActOpen(PopGiftManager.ActiveType actType)
    {
        return PopGiftManager.Internals.IsActiveShow(actType);
    }

    private void Update()
    {
        // The countdown text is rewritten at most once per second instead of every frame. curtime
        // resets to 0 rather than subtracting 1, so an accumulation of 1.02 s drops 0.02 s. While
        // the activity is closed, curtime keeps its value and nothing is updated.
        if (NextLuckyMag.Instances.IsOpen())
        {
            curtime += Time.deltaTime;

            if (curtime >= 1)
            {
                curtime = 0;
                m_countdownT.text = NextLuckyMag.Instances.GetTimeString();
            }
        }
    }
    /// <summary>
    /// Returns true only if the open-activity list exists, has at least one entry, and CheckActTask
    /// on its first entry returns false; a null or empty list gives false. It uses the one-argument
    /// CheckActTask, unlike IsActTipGo, which also passes each entry's mode.
    /// </summary>
    private bool IsActTip()
    {
        if (UDActMgr.Instance.m_openActList != null &&
            UDActMgr.Instance.m_openActList.Count > 0 &&
            !UDActMgr.CheckActTask(UDActMgr.Instance.m_openActList[0]))
        {
            return true;
        }
        return false;
    }

    private void OpenSignIn()
    {
        // Handler for OPEN_SIGN_IN: bumps EnterPopMgr.ShowIndex, then opens the sign-in panel the
        // same way the button does.
        EnterPopMgr.ShowIndex++;
        ResponsePresentAttendance();
    }

    private void OpenActCenter()
    {
        EnterPopMgr.ShowIndex++;
        // DayOfWeek converts to 0 for Sunday through 6 for Saturday. Monday (1) checks
        // game_delay_task. Friday, Saturday and Sunday (5, 6, 0) check main_ui_task. Tuesday to
        // Thursday open nothing, yet ShowIndex was still incremented above. Example: on Saturday
        // day is 6, so main_ui_task is checked; if it passes, the center opens and CHOOSEACTITEM
        // selects that mode.
        int day = Convert.ToInt32(DateTime.Now.DayOfWeek);
        switch (day)
        {
            case 1:
                if (UDActMgr.CheckActTask(UDActMgr.EN_TASKMODE.game_delay_task, UDActMgr.GetActByMode(UDActMgr.EN_TASKMODE.game_delay_task)))
                {
                    ResponsePresentCenter();
                    vp_GlobalEvent<int>.Send(EventName.CHOOSEACTITEM, UDActMgr.EN_TASKMODE.game_delay_task);
                }
                break;
            case 0:
            case 6:
            case 5:
                if (UDActMgr.CheckActTask(UDActMgr.EN_TASKMODE.main_ui_task, UDActMgr.GetActByMode(UDActMgr.EN_TASKMODE.main_ui_task)))
                {
                    ResponsePresentCenter();
                    vp_GlobalEvent<int>.Send(EventName.CHOOSEACTITEM, UDActMgr.EN_TASKMODE.main_ui_task);
                }
                break;
            default:
                break;
        }
    }

    private void FirstLogin()
    {
        // The flag is cleared before the push, so later UIReset calls skip this block. Players
        // with IsNewPlayer false send the enterPush point with the unlock level of ModeGroup[1] as
        // text; new players only have the flag cleared.
        if (GlobalData.FirstLogin)
        {
            GlobalData.FirstLogin = false;
            if (!GlobalData.IsNewPlayer)
            {
                PushManager.Instance.PushPoint("enterPush",
                    SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
            }

        }
    }

    #region 响应方法

    //响应活动管理按钮
    private void ResponseActivityManageButton()
    {
        // The panel is shown before the server reply arrives.
        m_ActivityManage.gameObject.SetActive(true);
        // UIReset runs in the callback whether or not the request succeeded, so the buttons
        // refresh with whatever switch data PopGiftManager now holds. AccumulativeMag is
        // initialised only on success.
        PopGiftManager.Internals.GetActiveControl((str) =>
        {
            if (str == PopGiftManager.ActiveNetStatus.Successful)
            {
                AccumulativeMag.Internals.Init();
            }

            UIReset();
        });
    }

    //新年礼包
    private void ResponseNewYearGift()
    {
        // POP_PLACE is set before ShowPopUI, so it already holds the main-gift source when the
        // popup opens.
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FQGift, true);
    }

    //美英礼包
    private void ResponseMeiYingGift()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_MeiYing, true);
    }

    //枪神礼包
    private void ResponseGunGodGift()
    {
        // The two logged times, now and now plus 83 seconds, are not used by the popup opened
        // below.
        DateTime m_time = GlobalData.CurrentTime;
        Debug.Log(m_time);
        DateTime mm_time = m_time.AddSeconds(83.0);   //向后计算83.0 seconds
        Debug.Log(mm_time);

        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_LQGift, true);
    }

    //FN2000
    private void ResponseXuanwuButton()
    {
        // Records the button label with DataReportManager before opening the board.
        DataReportManager.instance.RecordButton("新枪抢购抽奖活动入口按钮");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_XuanwuBoard, true);
    }

    //FN2000
    private void RefreshXuanWuButton()
    {
    }

    //TW中心
    private void ResponseTenStarButton()
    {
        // Goes through PushManager.ShowPoint instead of PopUiManager. OnPayCallBack hides this
        // button once an e_TenStarGift purchase reports EN_BUY.
        PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_TenStarGift, DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT, false);
    }

    /// <summary>
    /// Handler for SDKPAYHANDLE; only EN_BUY for two kinds has an effect. A bought TenStar gift
    /// hides its button at once instead of waiting for the next UIReset, and a bought Drone4
    /// broadcasts LOAD_DRONE. Other kinds and states are ignored.
    /// </summary>
    private void OnPayCallBack(BuyManager.EN_KindType kindID, EN_PAYSTATE state)
    {
        if (kindID == BuyManager.EN_KindType.e_TenStarGift)
        {
            if (state == EN_PAYSTATE.EN_BUY)
            {
                m_TenStarButtonB.gameObject.SetActive(false);
            }
        }
        else if (kindID == BuyManager.EN_KindType.e_Drone4)
        {
            if (state == EN_PAYSTATE.EN_BUY)
            {
                vp_GlobalEvent.Send(EventName.LOAD_DRONE);
            }
        }
    }

    /// <summary>
    /// Public entry that hides the same button a TenStar purchase hides.
    /// </summary>
    public void CloseDrone3Button()
    {
        m_TenStarButtonB.gameObject.SetActive(false);
    }

    //超值特惠按钮
    private void ResponseCheapButton()
    {
        // Opens the shop on the cheap-goods page through MainFunc.
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodCheap);
    }

    //超值礼包按钮
    private void ResponseCheapGift()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CheapGift, true);
    }

    //VIP特权界面
    private void ResponsePresentVip()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip, true);
    }
    //切换VIP按钮图片
    private void ChangeVipImage()
    {
        // A VIP purchase record is copied into VipManage first, so the check below sees it. This
        // method only ever hides the button and never shows it again.
        if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre))
        {
            VipManage.GetInstance().SetIsBuyVip(true);
        }
        if (VipManage.GetInstance().GetIsBuyVip())
        {
            m_PresentVipB.gameObject.SetActive(false);
        }
    }

    //活动界面
    private void ResponsePresentCenter()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Opening the activity center clears both the center dot and the recruit dot.
        m_actTipGo.SetActive(false);
        m_RecruitTipImg.SetActive(false);
        // The activity menu is created once and cached on MainFunc, and later clicks reactivate
        // it. A destroyed Unity object compares equal to null, so after destruction the menu would
        // be instantiated again.
        if (MainFunc.m_activityMenu == null)
        {
            MainFunc.m_activityMenu = MainSceneControl.Instance.InstantiateActivity();
        }
        else
        {
            MainFunc.m_activityMenu.SetActive(true);
        }
    }

    private void IsActTipGo()
    {
        // For each open activity whose task check passes, index 0 lights the recruit dot and any
        // later index lights the center dot. With a null or empty list, the center dot lights only
        // while GlobalData.FirstLogin is true. Dots are only switched on here; they are hidden in
        // executeInit and the click handlers.
        if (UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0)
        {
            for (int i = 0; i < UDActMgr.Instance.m_openActList.Count; i++)
            {
                if (UDActMgr.CheckActTask(UDActMgr.Instance.m_openActList[i].m_mode, UDActMgr.Instance.m_openActList[i]))
                {
                    if (i != 0)
                    {
                        m_actTipGo.SetActive(true);
                    }
                    else
                    {
                        m_RecruitTipImg.SetActive(true);

                    }
                }
            }
        }
        else if (GlobalData.FirstLogin)
        {
            m_actTipGo.SetActive(true);
        }

        // The summer tip is set both ways on every run, unlike the dots above.
        SummerHappyTimImg();
        MidAutumnTimImg();
    }

    //签到界面
    private void ResponsePresentAttendance()
    {
        // Loads the SignInCenter prefab from Resources on first use and keeps the instance; later
        // calls only reactivate it.
        if (signInGo == null)
        {
            signInGo = Instantiate(Resources.Load("PreLoadUI/SignInCenter")) as GameObject;
            // Instantiated without a parent, then its scale is reset to one.
            signInGo.transform.localScale = Vector3.one;
        }
        if (!signInGo.activeInHierarchy)
        {
            signInGo.SetActive(true);
        }
    }

    private void AttendMonthHand()
    {
        // The dot is cleared first, then lit by the first rule that matches: not signed in or not
        // attended today; an award entry unclaimed while enough days are counted; or an online
        // state equal to 2.
        m_presentAttendPoint.SetActive(false);

        if (!SaveManager.Instance.GetSignInToday() || !SaveManager.Instance.IsAttToday())
        {
            m_presentAttendPoint.SetActive(true);
            return;
        }
        else
        {
            for (int i = 1; i <= sign_in_total.Instance().num(); i++)
            {
                // PlayerPrefs.GetInt returns 0 for a missing key, so an award status never written
                // counts as unclaimed. Entries run from 1 to num(). Example: with attendanceDays
                // 7, entry 2 needing 7 days and awardStatus_2 unset, the dot lights.
                if (PlayerPrefs.GetInt("awardStatus_" + i.ToString()) == 0 &&
                    PlayerPrefs.GetInt("attendanceDays") >= sign_in_total.Instance().getIntById(i.ToString(), "day"))
                {
                    m_presentAttendPoint.SetActive(true);
                    return;
                }
            }
            for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; i++)
            {
                // Reached only when every award check failed. The cast lets the comparison match
                // the ObscuredInt type stored in OnlineStates.
                if (SaveManager.Instance.OnlineStates[i] == (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)2)
                {
                    m_presentAttendPoint.SetActive(true);
                    break;
                }
            }
        }
    }
    //2017圣诞大作战
    private void ResponseCatDogBigFightItme()
    {
        DataReportManager.instance.RecordButton("2017圣诞大作战");

        // Sent through HttpUtility with command 100072, this device's UID and type 1; the reply
        // arrives in OnGetCatDogConfig.
        uint _cmd = 100072u;
        pvp.CSQueryPointsReq _req = new pvp.CSQueryPointsReq();
        _req.machine_code = FunctionSwitch.UID;
        _req.type = 1;
        HttpUtility.Instance.HttpRequest(2, false, true,
            _cmd, _req, OnGetCatDogConfig);
    }
    private void OnGetCatDogConfig(uint _cmd, byte[] _content)
    {
        // Status 0 is the only success; a null reply or any other status shows the network-error
        // dialog.
        pvp.CSQueryPointsRes _res = PackCodec.Deserialize<pvp.CSQueryPointsRes>(_content);
        if (_res != null && _res.status == 0)
        {
            // The local score is lowered to the server's points when it is higher, so afterwards
            // it never exceeds the server value; a lower local score is kept.
            if (SaveManager.Instance.GetCatDogScore() > _res.Points)
            {
                SaveManager.Instance.SaveCatDogScore(_res.Points);
            }
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CatDogBoard, true);
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常", false, 0);     //网络异常
        }
    }

    //转盘活动界面
    private void ResponseTurnTableItme()
    {
        // Goes straight to the turntable through MainFunc without a server check, unlike
        // ResponseTurnActItme.
        MainFunc.GotoTurn();
    }

    //新兵福利
    private void ResponseValentineItme()
    {
        // Delegates to the ValentineMgr singleton; the button's visibility is decided in SignIn.
        SingletonCS<ValentineMgr>.Instance.ShowUI();
    }
    private void LoadValuentineConfig()
    {
        // Hidden before the request, so it stays hidden if the time reply never arrives.
        m_ValentineItmeB.gameObject.SetActive(false);
        HttpUtility.Instance.HttpRequestTime(3, false, false, SignIn);
    }
    private void SignIn(object obj)
    {
        // Callback for HttpRequestTime. A null result hides the button; otherwise the string is
        // parsed into a time and GameDefine.CheckActive decides.
        if (obj != null)
        {
            DateTime time = HttpUtility.StrToDateTime((string)obj);
            if (GameDefine.CheckActive(time))
            {
                m_ValentineItmeB.gameObject.SetActive(true);
            }
            else
            {
                m_ValentineItmeB.gameObject.SetActive(false);
            }
        }
        else
        {
            m_ValentineItmeB.gameObject.SetActive(false);
        }
    }


    //转盘抽奖活动界面
    private void ResponseTurnActItme()
    {
        DataReportManager.instance.RecordButton("转盘抽奖活动");
        // Requests the activity state; the reply is handled in OnGetTurnActConfig.
        NetUtil.Instance.GetActivityState(OnGetTurnActConfig, 2, 2, true);
    }
    private void OnGetTurnActConfig(uint _cmd, byte[] _content)
    {
        pvp.GetActiveInfoRes _res = PackCodec.Deserialize<pvp.GetActiveInfoRes>(_content);
        if (_res != null && _res.status == 0)
        {
            // On status 0, the turntable state chooses the outcome. A state outside the four
            // listed cases does nothing and shows no dialog.
            switch (_res.turntable_info.state)
            {
                case (int)UDAct.EN_ACTSTATE.ACT_STATE_OPEN:
                    UDAct act = new UDAct();
                    act.m_status = _res.turntable_info.state;
                    // Start and end stamps are parsed by HttpUtility and stored as yyyy/MM/dd text
                    // in the shared GameDefine.TURN_ACT.
                    act.m_beginTime = HttpUtility.StrToDateTime(_res.turntable_info.start_time_stamp.ToString()).ToString("yyyy/MM/dd");
                    act.m_endTime = HttpUtility.StrToDateTime(_res.turntable_info.end_time_stamp.ToString()).ToString("yyyy/MM/dd");
                    GameDefine.TURN_ACT = act;
                    // When newest_active_id differs from the saved one, it is saved and the count
                    // of item 7002 is reset to 0. Repeat visits to the same activity keep the
                    // count.
                    if (SaveManager.Instance.GetTurnActID() != _res.newest_active_id)
                    {
                        SaveManager.Instance.SaveTurnActID(_res.newest_active_id);
                        ItemManager.instance.SetItemNum(7002, 0);
                    }
                    GlobalData.TurnActOpen = true;
                    TurnActManager.Instance.TurnActivityInfo = _res.turntable_info;
                    MainFunc.GotoTurnAct();
                    // The refresh event is sent to MainFunc.m_turnActCanvas after GotoTurnAct.
                    // DontRequireReceiver means no error is raised if nothing on that transform
                    // handles it.
                    vp_TargetEvent<pvp.TurntableActiveInfo>.Send(
                    MainFunc.m_turnActCanvas.transform, EventName.REFRESH_TURN_ACT, _res.turntable_info, vp_TargetEventOptions.DontRequireReceiver);
                    break;
                case (int)UDAct.EN_ACTSTATE.ACT_STATE_NOOPEN:
                case (int)UDAct.EN_ACTSTATE.ACT_STATE_WAITOPEN:
                    // The not-open and waiting-to-open states share one dialog, and both clear the
                    // flag that UIReset uses for the turn-activity button.
                    GlobalData.TurnActOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动未开启", false, 0);
                    break;
                case (int)UDAct.EN_ACTSTATE.ACT_STATE_CLOSE:
                    GlobalData.TurnActOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已经结束", false, 0);
                    break;
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常", false, 0);     //网络异常
        }
    }

    //QQ好友活动界面
    private void ResponseQQItme()
    {
    }

    //闯关抽奖活动界面
    private void ResponseAdvantureDrawItme()
    {
        DataReportManager.instance.RecordButton("闯关抽奖活动入口按钮");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_AdventureDrawBoard, true);
    }

    //糖果计划
    private void ResponseCollectionItme()
    {
        DataReportManager.instance.RecordButton("糖果计划");
        NetUtil.Instance.GetActivityState(OnGetCollectionConfig, 1, 2, true);
    }
    private void OnGetCollectionConfig(uint _cmd, byte[] _content)
    {
        pvp.GetActiveInfoRes _res = PackCodec.Deserialize<pvp.GetActiveInfoRes>(_content);
        if (_res != null && _res.status == 0)
        {
            switch (_res.collect_info.state)
            {
                case (int)UDAct.EN_ACTSTATE.ACT_STATE_OPEN:
                    // The open flag is set before the level gate, so the collection button can
                    // appear on the next UIReset even when the board itself is refused.
                    CollectionManager.Instance.NewActJudge(_res);
                    GlobalData.CollectActOpen = true;
                    // In the editor or in debug builds the board opens straight away. In other
                    // builds it opens only once level 10 of ModeGroup[1] is unlocked; otherwise a
                    // dialog is shown.
                    if (Application.platform == RuntimePlatform.WindowsEditor ||
                        Application.platform == RuntimePlatform.OSXEditor ||
                        Debug.isDebugBuild)
                    {
                        CollectionManager.Instance.CollectActivityInfo = _res.collect_info;
                        // AwardCount mirrors the number of reward entries in the reply.
                        CollectionManager.Instance.AwardCount = _res.collect_info.reward_info.Count;
                        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CollectionActivity, true);
                        vp_GlobalEvent<pvp.CollectActiveInfo>.Send(EventName.REFRESH_COLLECTION_ACT, _res.collect_info);
                    }
                    else
                    {
                        if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(10))
                        {
                            CollectionManager.Instance.CollectActivityInfo = _res.collect_info;
                            CollectionManager.Instance.AwardCount = _res.collect_info.reward_info.Count;
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CollectionActivity, true);
                            vp_GlobalEvent<pvp.CollectActiveInfo>.Send(EventName.REFRESH_COLLECTION_ACT, _res.collect_info);
                        }
                        else
                        {
                            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "通关第二章开启", false, 0);
                        }
                    }
                    break;
                case (int)UDAct.EN_ACTSTATE.ACT_STATE_NOOPEN:
                case (int)UDAct.EN_ACTSTATE.ACT_STATE_WAITOPEN:
                    // Clearing the flag hides the collection button on the next UIReset.
                    GlobalData.CollectActOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动未开启", false, 0);
                    break;
                case (int)UDAct.EN_ACTSTATE.ACT_STATE_CLOSE:
                    GlobalData.CollectActOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已经结束", false, 0);
                    break;
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常", false, 0);     //网络异常
        }
    }
    private void showCollectionItme()
    {
        // The button follows GlobalData.CollectActOpen, which OnGetCollectionConfig updates from
        // server replies.
        if ((bool)GlobalData.CollectActOpen)
        {
            m_CollectionItmeB.gameObject.SetActive(true);
        }
        else
        {
            m_CollectionItmeB.gameObject.SetActive(false);
        }
    }


    //火焰红按钮
    private void ResponseFlameRed()
    {
        // Drone offers go through PushManager.ShowPoint with the main-interface source; of these,
        // OnPayCallBack follows up only an e_Drone4 purchase.
        PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_Drone4, DataReportManager.EN_ITEMSOURCE.ITEM_MAININTERFACE, false);
    }

    //至尊无人机按钮
    private void ResponseExtreme()
    {
        PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_Drone5, DataReportManager.EN_ITEMSOURCE.ITEM_MAININTERFACE, false);
    }

    //青龙偃月刀按钮
    private void ResponseAzureDragon()
    {
        // Same report-source, click sound and popup sequence as the other gift buttons.
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_AzureDragon, true);
    }

    //巴雷特
    private void ResponseBarrett()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_barrett, true);
    }

    //蔷薇皇后按钮
    private void ResponseRosefinch()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Rosefinch, true);
    }

    //幸运验收屋按钮
    private void ResponseLotteryButton()
    {
        // Lucky-box board; Update drives the countdown on its main-screen button.
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NextLuckyBoard, false);
    }
    //新兵召募按钮
    private void ResponseRecruit()
    {
        // The recruit dot is cleared as the board opens.
        m_RecruitTipImg.SetActive(false);
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_RecruitBoard, false);
    }

    //购买好礼活动界面
    private void ResponseBuyDrawB()
    {
        DataReportManager.instance.RecordButton("常驻充值抽奖活动主界面按钮点击");
        // Records the entry label, then opens the board.
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BuyDrawBoard, false);
    }

    public void setMoneyActivityInTipState()
    {
        // Shows the tip when either GrowUpActivity or WealthChange reports tips. The method is
        // public and also runs from two global events, so it checks the image for null first.
        if (m_moneyActTipImg != null)
        {
            if (GrowUpActivity.IsShowTips() || WealthChange.IsShowTips())
            {
                m_moneyActTipImg.gameObject.SetActive(true);
            }
            else
            {
                m_moneyActTipImg.gameObject.SetActive(false);
            }
        }
    }

    public void setMoneyActivityInTipState2()
    {
        // Parameterless wrapper registered for CHANGE_DIAMOND, so a diamond change rechecks the
        // same tip.
        setMoneyActivityInTipState();
    }

    private void ResponseAccumulative()
    {
        DataReportManager.instance.RecordButton("累计充值活动入口点击");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_AccumulativeBoard, false);
    }

    private void ResponseFirearmsLottery()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FirearmsLotteryBoard, false);
    }

    private void ResponseSummerHappy()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SummerHappyBoard, false);
    }

    private void SummerHappyTimImg()
    {
        // The tip follows SummerhappyMag's hint on each IsActTipGo run, so unlike the other dots
        // it can also be hidden here.
        m_SummerHappyTipImg.SetActive(SummerhappyMag.Internals.SummerhappyHint());
    }

    private void MidAutumnTimImg()
    {

    }

    private void ResponseSeventhevening()
    {
        DataReportManager.instance.RecordButton("七夕活动入口");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SeventhEveningBoard, false);
    }

    private void ResponseCmccMonthCard()
    {
        // The CMCC card always opens one board, without the ownership check that the other two
        // carriers use.
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CmccMonthCardBoard, string.Empty, false, 0);
    }

    private void ResponseCtccMonthCard()
    {
        // A value of 0 calls IsHaveGunFirstAward for this carrier's kind and opens the month-card
        // board; any other value opens the every-day board.
        if (MonthCardMag.Internals.GetCtcc() == 0)
        {
            MonthCardMag.Internals.IsHaveGunFirstAward(BuyManager.EN_KindType.e_WelfareCtcc);
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CuccMonthCardBoard, string.Empty, false, 0);            
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CuccEveryDayBoard, string.Empty, false, 0);
        }
    }

    private void ResponseCuccMontCard()
    {
        // Same split as the CTCC handler, with the e_VipCucc kind.
        if (MonthCardMag.Internals.GetCucc() == 0)
        {
            MonthCardMag.Internals.IsHaveGunFirstAward(BuyManager.EN_KindType.e_VipCucc);
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CuccMonthCardBoard, string.Empty, false, 0);
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CuccEveryDayBoard, string.Empty, false, 0);
        }
    }

    private void ResponseMidAutumn()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_MidAutumnBoard, false);
    }

    private void ResponseAutumnPassDraw()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_AutumnPassDraw, false);
    }

    private void ResponseNewYearsDay()
    {
        // Records the entry label with DataReportManager, then opens the board.
        DataReportManager.instance.RecordButton("2017年元旦活动");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewYearsDay, false);
    }

    private void ResponseSecondAnniversary()
    {
        DataReportManager.instance.RecordButton("火线冲突二周年");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_SecondAnniversary, false);
    }

    private void ResonseRedPocket()
    {
        // Records the red-packet entry label, then opens its board.
        DataReportManager.instance.RecordButton("全民抢红包");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_RedEnvelop, false);
    }

    private void ResponGuMiVideo()
    {
        // Records the video entry label, then opens its board; UIReset hides this button once
        // SaveManager reports the reward as claimed.
        DataReportManager.instance.RecordButton("咪咕视频");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_GuMiVideo, false);
    }

#endregion
}
