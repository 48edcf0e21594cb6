/*
 * Runs a two-counter red-envelope event panel, one for free draws and one for 500-diamond draws.
 * Awake looks up the child widgets. OnEnable registers events and buttons, takes the network time,
 * runs mReset and then stores that time as the last check. Update calls mResetRedPocketNum every
 * five seconds to lower the counters during the lock hours and decide whether drawing is allowed.
 * Both buttons send the same network draw, answered by OnRobRedPocket. OnDisable unhooks
 * everything and saves the current counts through SaveManager.
 */
using ProtoBuf;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pvp;
public class RedEnvelopUi : MonoBehaviour {

    public  static RedEnvelopUi internals = null;
    /// <summary>
    /// Lazily filled static accessor; the setter lets another owner replace the stored instance.
    /// </summary>
    public  static RedEnvelopUi Internals
    {
        get 
        {
            if (internals == null)
            {
                internals = new RedEnvelopUi();
            }
            return internals;
        }
        set
        {
            internals = value;
        }
    }

    #region 组件


    private Transform _transform = null;

    private Transform m_mask = null;

    private Button m_closeButtonB = null;
    private Button m_gainAwardBB = null;
    private Button m_hasAwardBB = null;

    private Button m_DiamondRedPacketGainAwardBB = null;

    private Text m_diamondHighestGetTT = null;
    private Text m_diamondredNumTT = null;

    /// <summary>
    /// 活动时间文本型
    /// </summary>
    private Text m_timeTextT = null;
    private Text m_textT = null;
    private Text m_activeIntroduceT = null;
    /// <summary>
    /// 幸运红包最高文本型
    /// </summary>
    private Text m_freeHighestGetTT = null;

    /// <summary>
    /// 幸运红包个数文本型
    /// </summary>
    private Text m_freeredNumTT = null;
    /// <summary>
    /// Taken from GlobalData.CurrentTime once per OnEnable and used both for the daily reset check
    /// and for comparison against the device clock in mResetRedPocketNum.
    /// </summary>
    private DateTime m_netTime;
    private DateTime m_localTime;
    #endregion
    #region 参数设置
    /// <summary>
    ///锁定时间1 
    /// </summary>
    private ObscuredInt m_lockTime_1 = 12;
    /// <summary>
    ///锁定时间2 
    /// </summary>
    private ObscuredInt m_lockTime_2 = 18;

    private ObscuredInt m_unlockTime_1 = 13;

    private ObscuredInt m_unlockTime_2 = 19;

    /// <summary>
    /// Both totals are the denominators shown in the count texts and the values the counters are
    /// reset to.
    /// </summary>
    private  ObscuredInt m_FreeRedPocketTotal = 6000;


    private ObscuredInt m_DiamondPocketTotal = 8000;

    private int m_freeRanReduceNum;
    private int m_DiamondRanReduceNum;

    /// <summary>
    /// Working copies of the saved counters; they are changed in memory and written back to
    /// SaveManager only in UnregisterAllMessages or by mReset.
    /// </summary>
    private int m_CurrentFreeNum;

    private int m_CurrentDiamonNum;

    /// <summary>
    /// Seconds between two mResetRedPocketNum runs in Update.
    /// </summary>
    private ObscuredFloat m_constTime = 5.0f; 

    /// <summary>
    /// Gate for both draw buttons; only mResetRedPocketNum sets it to true, and only during a lock
    /// hour.
    /// </summary>
    private bool m_CanRobRedPocketBool = false;
    /// <summary>
    /// Marks that the pending draw came from the free button, so OnRobRedPocket hides that button
    /// only after a free draw.
    /// </summary>
    private bool m_isPressFreeRedBBool = false;
    #endregion

    private float m_CountTime = 0;

    private List<GameDefine.ObjectInfo> m_InterAwardList = new List<GameDefine.ObjectInfo>();
    /// <summary>
    /// //奖励结构体
    /// </summary>
    private PopUiInternetDataMag.DrawPrizeInfo m_DrawPrizeInfoStruct;
	#region Unity流程

    /// <summary>
    /// init must run before OnEnable, because RegisterAllMessages and mReset use the widgets it
    /// finds.
    /// </summary>
    void Awake()
    {
        init();
        executeInit();
    }

    void OnEnable()
    {
        RegisterAllMessages();
        m_netTime = GlobalData.CurrentTime;
        // Gives PopUiInternetMag a handle to rerun mReset from outside this panel.
        PopUiInternetMag.Internals.m_RedEnvelopReset = mReset;
        // mReset runs before the save below, so IsResetRedNum still compares against the time
        // stored on the previous open; reversing the two calls would always give a zero-day
        // difference.
        mReset();
        SaveManager.Instance.SaveRedPocketTime(m_netTime.ToString());
    }
	
	// Update is called once per frame
	void Update () {
        // Example: with a 5 s interval and 0.02 s frames, the reduction runs about every 250
        // frames; the counter restarts at 0 and does not carry the overshoot.
        m_CountTime += Time.deltaTime;
        if(m_CountTime >= m_constTime)
        {
            m_CountTime = 0;
            mResetRedPocketNum();
        }
	}

    void OnDisable()
    {
        UnregisterAllMessages();
    }
    void OnDestroy()
    {

    }
    #endregion

    #region 内部函数
    /// <summary>
    /// All paths are relative to this object; a renamed child makes Find return null and the
    /// GetComponent call throw.
    /// </summary>
    private void init()
    {
        _transform = transform;
        m_closeButtonB = _transform.Find("CloseButton").GetComponent(typeof(Button)) as Button;
        //幸运红包
        m_gainAwardBB = _transform.Find("FreeRedPacket/GainAwardB").GetComponent(typeof(Button)) as Button;
        m_hasAwardBB = _transform.Find("FreeRedPacket/HasAwardB").GetComponent(typeof(Button)) as Button;
        //钻石红包
        m_DiamondRedPacketGainAwardBB = _transform.Find("DiamondRedPacket/GainAwardB").GetComponent(typeof(Button)) as Button;

        //钻石红包文本
        m_diamondHighestGetTT = _transform.Find("DiamondRedPacket/DiamondHighestGetT").GetComponent(typeof(Text)) as Text;
        m_diamondredNumTT = _transform.Find("DiamondRedPacket/DiamondredNumT").GetComponent(typeof(Text)) as Text;
        m_timeTextT = _transform.Find("TimeText").GetComponent(typeof(Text)) as Text;
        m_textT = _transform.Find("mask/TitleImg/Text").GetComponent(typeof(Text)) as Text;
        m_activeIntroduceT = _transform.Find("activetitle/ActiveIntroduce").GetComponent(typeof(Text)) as Text;
        //幸运红包文本
        m_freeHighestGetTT = _transform.Find("FreeRedPacket/FreeHighestGetT").GetComponent(typeof(Text)) as Text;
        m_freeredNumTT = _transform.Find("FreeRedPacket/FreeredNumT").GetComponent(typeof(Text)) as Text;
        m_mask = transform.Find("mask");
    }
    private void RegisterAllMessages()
    {
        vp_GlobalEvent.Register(EventName.REDENVELOPDIAMOND, RedPocketDraw);
        vp_GlobalEvent.Register(EventName.REDREFRESHDIAMOND, RefreshDiamondNumShow);
        // Listeners are added on every enable; they are removed below with RemoveAllListeners so
        // repeated enable and disable cycles do not stack handlers.
        m_closeButtonB.onClick.AddListener(ResponseCloseButton);
        m_gainAwardBB.onClick.AddListener(ResponseFreeGainAwardB);
        m_hasAwardBB.onClick.AddListener(ResponseHasAwardB);
        m_DiamondRedPacketGainAwardBB.onClick.AddListener(ResponseDiamondGainAwardB);
    }
    private void UnregisterAllMessages()
    {
        vp_GlobalEvent.Unregister(EventName.REDENVELOPDIAMOND, RedPocketDraw);
        vp_GlobalEvent.Unregister(EventName.REDREFRESHDIAMOND, RefreshDiamondNumShow);
        m_closeButtonB.onClick.RemoveAllListeners();
        m_gainAwardBB.onClick.RemoveAllListeners();
        m_hasAwardBB.onClick.RemoveAllListeners();
        m_DiamondRedPacketGainAwardBB.onClick.RemoveAllListeners();
        //退出保存时间
        SaveManager.Instance.SetFreeRedPocket(m_CurrentFreeNum);
        SaveManager.Instance.SetDiamondRedPocket(m_CurrentDiamonNum);
    }

    private void executeInit()
    {

    }

    //出始化数值
    private void mReset()
    {
        // When the event is open, the date range and both rule texts come from this info, for
        // example "02月01日-02月15日"; otherwise only the intro text changes.
        PopGiftManager.ActiveControl.ActiveControlInfo RedActinfo = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeRedPacket);
        if (RedActinfo.IsInOpen())
        {
            m_timeTextT.text = string.Format("{0}{1}{2}",RedActinfo.m_reward_str_time.ToString("MM月dd日"),"-" , RedActinfo.m_reward_end_time.ToString("MM月dd日"));
            m_freeHighestGetTT.text = RedActinfo.m_rule;
            m_diamondHighestGetTT.text = RedActinfo.m_reward_rule;
        }
        else
        {
            m_activeIntroduceT.text = "活动已结束";
        }
        // Starts with drawing closed; mResetRedPocketNum at the end decides the real state for the
        // current hour.
        RsetFreeRedPocketButton(false);
        m_CanRobRedPocketBool = false;
        //再第一次进入显示活动页面时候重制红包数量//点击红包解锁
        if(SaveManager.Instance.GetRedPocketIsOnce())
        {
            // Runs when GetRedPocketIsOnce reports true: both counters are set to full, the flag
            // is written as 1 and the free button is shown.
            SaveManager.Instance.SetFreeRedPocket(m_FreeRedPocketTotal);
            SaveManager.Instance.SetDiamondRedPocket(m_DiamondPocketTotal);
            SaveManager.Instance.SetRedPocketIsOnce(1);
            RsetFreeRedPocketButton(true);
        }
        // A difference of one day or more from the stored check time restores both counters to
        // their totals.
        if (IsResetRedNum(m_netTime))//比较时间
        {
            SaveManager.Instance.SetFreeRedPocket(m_FreeRedPocketTotal);
            SaveManager.Instance.SetDiamondRedPocket(m_DiamondPocketTotal);
        }
        //拿取当前的值显示
        m_CurrentFreeNum = SaveManager.Instance.GetFreeRedPocket();
        m_CurrentDiamonNum = SaveManager.Instance.GetDiamondRedPocket();
        // The counts are displayed from the saved values first, then mResetRedPocketNum may lower
        // them right away.
        RefreshRedNumShow();
        mResetRedPocketNum();
        
        
    }
    /// <summary>
    /// 限定时间减少红包数量
    /// </summary>
    private void mResetRedPocketNum()
    {
        
        // Uses the device clock, not m_netTime, so the hour test follows local time.
        m_localTime = System.DateTime.Now;
        if (m_localTime.Hour == m_lockTime_1|| m_localTime.Hour == m_lockTime_2)
        {
            // Random.Range with ints excludes the upper bound, so each counter drops by 1 to 4 per
            // five-second tick inside hour 12 or 18.
            m_freeRanReduceNum = UnityEngine.Random.Range(1,5);
            m_CurrentFreeNum = m_CurrentFreeNum - m_freeRanReduceNum;
            m_DiamondRanReduceNum = UnityEngine.Random.Range(1, 5);
            m_CurrentDiamonNum = m_CurrentDiamonNum - m_DiamondRanReduceNum;
            
             RefreshRedNumShow();
             m_CanRobRedPocketBool = true;
            // The free button is shown again only when the saved open flag reads true, and the
            // flag is then written as 1.
            if (SaveManager.Instance.GetRedPocketIsOpenFree())
            {
                RsetFreeRedPocketButton(true);
                SaveManager.Instance.SetRedPocketIsOpenFree(1);
            }
        }
        else
        {
            // Outside the lock hours the button state follows the saved flag once, after which the
            // flag is written as 0.
            if (SaveManager.Instance.GetRedPocketIsOpenFree())
            {
                RsetFreeRedPocketButton(true);
            }
            else
            {
                RsetFreeRedPocketButton(false);
            }
            
            m_CanRobRedPocketBool = false;
            SaveManager.Instance.SetRedPocketIsOpenFree(0);
        }

        // Example: net time 15:00 and local 12:30 gives 2.5 hours, so drawing is turned off even
        // inside a lock hour; a local clock ahead of net time gives a negative value and no
        // effect.
        if ((m_netTime - m_localTime).TotalHours > 2)
        {
            RsetFreeRedPocketButton(false);
            m_CanRobRedPocketBool = false;
        }
    }
    private void RefreshRedNumShow()
    {
        // Negative counts display as 0, for example -3 shows "0/6000".
        m_freeredNumTT.text = (m_CurrentFreeNum <= 0 ? 0 : m_CurrentFreeNum)+"/"+m_FreeRedPocketTotal;
        m_diamondredNumTT.text = (m_CurrentDiamonNum <= 0 ? 0 : m_CurrentDiamonNum)+"/"+m_DiamondPocketTotal;
    }
    public void RefreshDiamondNumShow()
    {
        // Raised by the REDREFRESHDIAMOND event; it lowers the diamond count by one and writes the
        // raw value without the zero clamp used in RefreshRedNumShow.
        m_CurrentDiamonNum--;
        m_diamondredNumTT.text = m_CurrentDiamonNum+"/"+m_DiamondPocketTotal;
    }
    /// <summary>
    /// 一个设置器显示红包是否点击
    /// </summary>
    /// <param name="_isshow"></param>
    private void RsetFreeRedPocketButton(bool _isshow)
    {
        
        // Exactly one of the two free-packet buttons is visible: true shows the draw button, false
        // shows the already-drawn one.
        m_hasAwardBB.gameObject.SetActive(!_isshow);
        m_gainAwardBB.gameObject.SetActive(_isshow);
    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void ResponseCloseButton()
    {
        // Destroys the whole root hierarchy, which triggers OnDisable and its save of the
        // counters.
        Destroy(transform.root.gameObject);
    }
    /// <summary>
    /// 点击幸运红包
    /// </summary>
    private void ResponseFreeGainAwardB()
    {
        // The counter drops locally as soon as the request is sent, before any server reply.
        if(m_CanRobRedPocketBool)
        {
            //抢红包网络请求
            PopUiInternetDataMag.Internals.ActiveDraw(OnRobRedPocket , PopGiftManager.ActiveType.EnmActiveTypeRedPacket , EnmActiveType.EnmActiveTypeRedPacket);
            //消耗幸运红包钻石计数
            m_isPressFreeRedBBool = true;
            m_CurrentFreeNum--;
            RefreshRedNumShow();
        }
        else
        {
            PopUiManager.GetInstance().ShowFailMonthCardAward("还没到抢红包时间，请耐心稍等", string.Empty);//不在规定时间段里
        }
    }

    /// <summary>
    /// 消耗钻石购买
    /// </summary>
    private void ResponseDiamondGainAwardB()
    {
        if (m_CanRobRedPocketBool)
        {
            // The threshold 500 matches the cost passed to the confirmation popup below.
            if (PlayerDataManager.GetInstance().Diamonds >= 500)
            {
                // The popup receives EventName.REDENVELOPDIAMOND, the event registered to
                // RedPocketDraw, which sends the actual draw.
                PopUiManager.GetInstance().ShowNewYearPDUI("是否消耗500钻石抢红包?",500, EventName.REDENVELOPDIAMOND, DataReportManager.EN_ITEMBUY.ITEM_REDENVELOP);
            }
            else //没钱弹界面购买
            {
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_CHRISTMASDAY;
                PresentModel.m_isDeficiency = false;
                // Sets the report source and PresentModel.m_isDeficiency before opening the
                // diamond purchase popup.
                PopUiManager.GetInstance().ShowDiamondGift(2000f);
            }

        }
        else
        {
            PopUiManager.GetInstance().ShowFailMonthCardAward("还没到抢红包时间，请耐心稍等", string.Empty);//不在规定时间段里
        }

    }
    /// <summary>
    /// 这是用钻石购买抢红包的方法
    /// </summary>
    private void RedPocketDraw()
    {
        PopUiInternetDataMag.Internals.ActiveDraw(OnRobRedPocket, PopGiftManager.ActiveType.EnmActiveTypeRedPacket, EnmActiveType.EnmActiveTypeRedPacket);
    }
    /// <summary>
    /// ///抢红包返回的信息
    /// </summary>
    private void OnRobRedPocket(PopGiftManager.ActiveNetStatus Netstatus)
    {
        // Non-successful replies are ignored: no button change and no restored count.
        if (Netstatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            // The list is cleared so ShowTenReward shows only this draw's single item.
            m_InterAwardList.Clear();
            m_DrawPrizeInfoStruct = new PopUiInternetDataMag.DrawPrizeInfo();
            m_DrawPrizeInfoStruct = PopUiInternetDataMag.Internals.GetDrawAward();
            // Items of type ObjectTrueThing go through GetTruthPrize; every other type is shown at
            // once through RewardManager.
            if (m_DrawPrizeInfoStruct.objectInfo.objectType == GameDefine.EN_ObjectType.ObjectTrueThing)
            {
                PopUiInternetDataMag.Internals.GetTruthPrize(m_DrawPrizeInfoStruct.objectInfo.objectId,
                  m_DrawPrizeInfoStruct.objectInfo.objectType,
                  PopGiftManager.ActiveType.EnmActiveTypeRedPacket, GameDefine.PHONE_CHANNEL.p_SecondAnniversary);
            }
            else
            {
                m_InterAwardList.Add(m_DrawPrizeInfoStruct.objectInfo);
                RewardManager.ShowTenReward(m_InterAwardList, "恭喜您获得红包奖励!", 91, transform);
            }
            // Only a free draw hides the free button; a diamond draw leaves it as it is.
            if (m_isPressFreeRedBBool)//抢的如果是幸存者红包将会不能点击 再次进入时候重制
            {
                RsetFreeRedPocketButton(false);
                m_isPressFreeRedBBool = false;
            }
        }
    }
    private void ResponseHasAwardB()
    {
    }
    /// <summary>
    /// ///是否重制红包数
    /// </summary>
    public bool IsResetRedNum(DateTime curTime)
    {
        DateTime RedCheckTimeObscured = SaveManager.Instance.GetRedPocketTime();
        // Returns true when DateDiffDay between curTime and the stored check time is 1 or more,
        // for example a check saved on the previous day.
        int resultInt = PopGiftManager.DateDiffDay(curTime, RedCheckTimeObscured);
        if (resultInt >= 1)
        {
            return true;
        }
        return false;
    }
    #endregion
}
