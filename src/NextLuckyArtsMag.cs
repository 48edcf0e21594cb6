/*
 * Holds the lucky-draw activity state in a lazily created singleton that is not a Unity component.
 * When the activity control is on and the phone-rate-box state is 1, InitData fetches the
 * turntable info. A successful reply stores it and sends the draw request right away, and a
 * successful draw stores the prize and sets m_IsInit. IsOpen needs that flag together with saved
 * start state 1. The countdown target is worked out once per instance, and award time is any
 * moment after it.
 */
using System;
using UnityEngine;
using Network;
using pvp;

public class NextLuckyMag
{
    private static NextLuckyMag instance;
    private int winningID;
    private DateTime m_Tomorrow;
    /// <summary>
    /// After the first GetTimeSpan call, later changes to the saved time do not reach this
    /// instance.
    /// </summary>
    private bool initTomorrow = true;

    public bool m_IsPhone;
    public bool m_IsInit;

    public TurntableActiveInfo m_actInfo;

    private pvp.JackpotGoodsInfo m_RewardInfo;
    #region Mgr
    public static NextLuckyMag Instances
    {
        get
        {
            if (instance == null)
            {
                instance = new NextLuckyMag();
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }
    #endregion

    #region 方法
    /// <summary>
    /// 获取时间差
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetTimeSpan()
    {
        if (initTomorrow)  //初始化只需一次
        {
            initTomorrow = false;
            m_Tomorrow = GetTomorrowZeroTime(DateTime.Now);
        }
        // Goes negative once the target has passed, which is what IsAwardsTime checks.
        return m_Tomorrow.Subtract(DateTime.Now);
    }

    public string GetTimeString()
    {
        string returnst;
        TimeSpan m_times = NextLuckyMag.Instances.GetTimeSpan();
        if (IsAwardsTime())
        {
            returnst = string.Format("可领取");
        }
        else
        {
            returnst = string.Format("{0}:{1}:{2}",
                m_times.Hours.ToString().PadLeft(2, '0'),
                m_times.Minutes.ToString().PadLeft(2, '0'),
                m_times.Seconds.ToString().PadLeft(2, '0')
                );

        }

        return returnst;
    }

    /// <summary>
    /// 获取下一个获取的时间
    /// </summary>
    /// <param name="datetime"></param>
    /// <returns></returns>
    public DateTime GetTomorrowZeroTime(DateTime datetime)
    {
        DateTime DT;
        // A saved flag means a target already exists, so the persisted time is reused and the
        // countdown survives restarts.
        if (SaveManager.Instance.LoadNextLuckyTimeState())
        {
            DT = SaveManager.Instance.LoadNextLuckyTime();
        }
        else
        {
            // The interval is 1 day plus 5 minutes, and the result is cut to midnight. At 10:00 on
            // day D this gives 10:05 on D+1, so the target is the start of D+1. At 23:57 on D it
            // gives 00:02 on D+2, so the target is the start of D+2.
            System.TimeSpan ts = new System.TimeSpan(+1, 0, +5, 0);//计算间隔
            System.DateTime Tomorrow = datetime.Add(ts);
            DT = new System.DateTime(Tomorrow.Year, Tomorrow.Month, Tomorrow.Day);
            SaveManager.Instance.SaveNextLuckyTimeState();
            SaveManager.Instance.SaveNextLuckyTime(DT);
        }
        return DT;
    }

    /// <summary>
    /// 判断时间是否到了领取时间
    /// </summary>
    /// <returns></returns>
    public bool IsAwardsTime()
    {
        // True only strictly after the target, when the remaining time is below zero.
        if (GetTimeSpan().TotalMilliseconds < 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 开启活动
    /// </summary>
    public bool IsOpen()
    {
        // All four must hold. Award sets the saved start state to 2, and m_IsInit stays false
        // until a draw succeeds.
        if (SaveManager.Instance.LoadNextLuckyStart() == 1 &&
            PopGiftManager.Internals.ActiveControls.m_IsActiveControl == true&&
            (int)PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActivePhoneRateBox).m_state == 1 && m_IsInit)
            return true;
        return false;
    }

    /// <summary>
    /// 已经领取过了
    /// </summary>
    public void Award()
    {
        SaveManager.Instance.SaveNextLuckyStart(2);
    }

    public TurntableActiveInfo ActInfo
    {
        get
        {
            // Never returns null; before any server data it returns an empty TurntableActiveInfo.
            if (m_actInfo == null)
            {
                m_actInfo = new TurntableActiveInfo();
            }
            return m_actInfo;
        }
        set
        {
            m_actInfo = value;
        }
    }
    public JackpotGoodsInfo RewardInfo
    {
        get
        {
            // Also never null, so OnRquestTime can read a prize even before a draw succeeds.
            if (m_RewardInfo == null)
            {
                m_RewardInfo = new JackpotGoodsInfo();
            }
            return m_RewardInfo;
        }
        set
        {
            m_RewardInfo = value;
        }
    }
    public void InitData()
    {
        //获取活动信息
        if (PopGiftManager.Internals.ActiveControls.m_IsActiveControl == true &&
            (int)PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActivePhoneRateBox).m_state == 1)
            NetUtil.Instance.GetActivityState(OnGetTreasureChests, 6,(int)EnmActivePhoneRateBoxDataType.EnmActivePhoneRateBoxDataType_turntable_info,false);
    }

    void OnGetTreasureChests(uint _cmd, byte[] _content)
    {
        GetActiveInfoRes getActiveInfoRes = Network.PackCodec.Deserialize<GetActiveInfoRes>(_content);
        if (getActiveInfoRes != null)
        {
            // A null reply, a nonzero status or a missing turntable_info is dropped silently,
            // which leaves m_IsInit false.
            if (getActiveInfoRes.status == 0)
            {
                if (getActiveInfoRes.turntable_info != null)
                {
                    ActInfo = getActiveInfoRes.turntable_info;
                    LuckDraw();
                }
            }
        }
    }

    public void LuckDraw()
    {
        // The draw request carries the activity ID from PopGiftManager and this device's UID, sent
        // under command 100068.
        uint _cmd = 100068u;
        CSLuckDrawReq InData = new CSLuckDrawReq();
        InData.active_type = EnmActiveType.EnmActivePhoneRateBox;
        InData.active_id = (int)PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActivePhoneRateBox).m_active_id;
        InData.machine_code = FunctionSwitch.UID;
        HttpUtility.Instance.HttpRequest(PackgeType.Client, false, false, _cmd, InData, OnLuckDraw);
    }
    void OnLuckDraw(uint _cmd, byte[] _content)
    {
        CSLuckRrawRes cSLuckRrawRes = Network.PackCodec.Deserialize<CSLuckRrawRes>(_content);
        if (cSLuckRrawRes != null)
        {
            if (cSLuckRrawRes.status == 0)
            {
                // The only place m_IsInit is set.
                m_IsInit = true;
                RewardInfo = cSLuckRrawRes.jockpot;
            }
        }
    }
    #endregion
}
