/*
 * Drives a daily sign-in reward panel. On load it finds its UI children by fixed paths, hooks up
 * the claim button and gets the shared SummerhappyMag instance. Each time the panel is enabled it
 * rebuilds the event time text, the claim button state and the reward item list from that manager.
 * A claim first asks PopGiftManager for the time. Only on a successful reply, and only if the
 * manager still allows a sign-in at the current time, does it show the reward, record the sign-in,
 * mark the items and hide the button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class signInSystem : MonoBehaviour
{
    private Transform _transform;

    private Image m_awardScrollI;

    private Button m_getWardButton;

    private GameObject m_getAward_gray;

    private GameObject m_gird;
    private GameObject m_SignInItem;

    private int m_signDay;

    private Text m_TextActinfo;
    private Text m_TextActexplasion;

    private List<GameDefine.ObjectInfo> m_actSummerHappy;

    private List<SummerhappyItem> m_SummerItemList;

    private GameDefine.ObjectInfo m_actSummerStruct;

    public pvp.TurntableActiveInfo m_TurntableActiveInfo = null;

    private SummerhappyMag summerMag;

    void Awake()                // 发生在一个脚本对象被加载时和MonoBehaviour实例化初始化时
    {
        // The order matters because init must fill the button field before RegisterAllMessages
        // adds a listener to it.
        init();
        RegisterAllMessages();
        executeInit();
    }

    void OnEnable()             // 当激活一个脚本实例时被调用
    {
        // Refreshes the display each time the panel is shown, so reopening it picks up a new day's
        // state.
        mReset();
    }

    void OnDisable()            // 当失活一个脚本实例时被调用
    {
    }

    void OnDestroy()            // 当一个起作用的MonoBehaviour实例被销毁时调用
    {
        // Removes every listener on the claim button, not only the one added in
        // RegisterAllMessages.
        UnregisterAllMessages();
    }

    /*方法*/
    public void init()
    {
        _transform = transform;
        // Each lookup uses a fixed hierarchy path, so a renamed or moved child makes Find return
        // null and the chained call throws.
        m_getWardButton = _transform.Find("signInCanvas/signInBoard/getAward").GetComponent(typeof(Button)) as Button;
        m_awardScrollI = _transform.Find("signInCanvas/signInBoard/AwardScroll").GetComponent(typeof(Image)) as Image;
        m_TextActinfo = _transform.Find("signInCanvas/signInBoard/text").GetComponent(typeof(Text)) as Text;
        m_TextActexplasion = _transform.Find("signInCanvas/signInBoard/Acttext").GetComponent(typeof(Text)) as Text;

        m_getAward_gray = _transform.Find("signInCanvas/signInBoard/getAward_gray").gameObject;

        m_gird = _transform.Find("signInCanvas/signInBoard/AwardScroll/Gird").gameObject;

        // This item is a template inside the grid, and ResetSign clones it once for each reward
        // row.
        m_SignInItem = _transform.Find("signInCanvas/signInBoard/AwardScroll/Gird/SignInItem").gameObject;
    }

    private void RegisterAllMessages()                    /*注册Unity事件*/
    {
        m_getWardButton.onClick.AddListener(getWard);
    }

    private void UnregisterAllMessages()                  /*注销Unity事件*/
    {
        m_getWardButton.onClick.RemoveAllListeners();
    }

    private void executeInit()
    {
        m_actSummerHappy = new List<GameDefine.ObjectInfo>();
        m_SummerItemList = new List<SummerhappyItem>();
        summerMag = SummerhappyMag.Internals;
    }

    public void mReset()
    {
        // 初始化数据显示
        PopGiftManager.ActiveControl.ActiveControlInfo mActInfo = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeCheckin) as PopGiftManager.ActiveControl.ActiveControlInfo;

        // When the event is closed only the time text changes, and the rule text keeps whatever it
        // held before.
        if (mActInfo.IsInOpen())
        {
            m_TextActinfo.text = string.Format("{0}{1}", "活动时间:", mActInfo.m_reward_str_time.ToString("MM月dd日") + " - " + mActInfo.m_reward_end_time.ToString("MM月dd日"));
            m_TextActexplasion.text = mActInfo.m_rule;
        }
        else
        {
            m_TextActinfo.text = "活动已结束";
        }

        // The stored sign-in count also serves as the index of the next reward that OnGetTime
        // hands out.
        m_signDay = (int)summerMag.GetlastSignNum();
        // The button shows only when the manager allows a sign-in by the local clock; the claim
        // itself checks again against GlobalData.CurrentTime.
        setGetAwardBtnState(summerMag.IsSetlastSign(DateTime.Now));

        // This must run before ResetSign, which sizes the item list from m_actSummerHappy.
        OnSummerHappyActive();

        ResetSign();
    }

    // 初始化夏日嘉年华 数据
    private void OnSummerHappyActive()
    {
        m_actSummerHappy = SummerhappyMag.Internals.GetSummerHappyList();

        m_TurntableActiveInfo = SummerhappyMag.Internals.TurntableActiveInfo;

        SummerhappyMag.Internals.m_RuleText.text = m_TurntableActiveInfo.rule;
    }

    /* 各个模块 显示 */
    private void ResetSign()
    {
        // Item views are only ever added, never removed. For example, 7 rewards and 5 existing
        // items create 2 more, while 5 rewards and 7 items create none.
        int subCount = m_actSummerHappy.Count - m_SummerItemList.Count;

        if (subCount > 0)
        {
            GameObject tmpObject;
            SummerhappyItem tmpItem;
            for (int i = 0; i < subCount; i++)
            {
                tmpObject = Instantiate(m_SignInItem) as GameObject;
                tmpObject.transform.SetParent(m_gird.transform);
                tmpObject.SetActive(true);
                tmpObject.transform.localPosition = Vector3.zero;
                tmpObject.transform.localScale = Vector3.one;
                tmpItem = tmpObject.GetComponent(typeof(SummerhappyItem)) as SummerhappyItem;
                tmpItem.zAwake(i);
                m_SummerItemList.Add(tmpItem);
            }
        }

        // Taking the smaller count keeps extra item views from indexing past the reward list.
        int itemCount = Math.Min(m_SummerItemList.Count, m_actSummerHappy.Count);
        for (int i = 0; i < itemCount; i++)
        {
            m_SummerItemList[i].mReset(m_actSummerHappy[i]);
        }
    }

    private void ResponseGetWard()
    {
        // Every item view is notified, including any left over beyond the current reward count.
        for (int i = 0; i < m_SummerItemList.Count; i++)
        {
            m_SummerItemList[i].setYetSignInByIndex();
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    void getWard()
    {
        // The claim waits until PopGiftManager answers through OnGetTime.
        PopGiftManager.Internals.GetTime(OnGetTime);
    }

    void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if( NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            DateTime mcurTime = GlobalData.CurrentTime;
            // Checking again here with the fresh time means a repeated tap after the sign-in is
            // recorded does nothing.
            if (summerMag.IsSetlastSign(mcurTime))
            {
                List<GameDefine.ObjectInfo> mObjList = new List<GameDefine.ObjectInfo>();
                // Takes the reward at the count from before SetlastSignNum updates it, so a count
                // of 2 gives the third reward.
                mObjList.Add(m_actSummerHappy[(int)summerMag.GetlastSignNum()]);
                RewardManager.ShowTenReward(mObjList, "恭喜你成功领取奖励!并获得一次参与好运翻牌的机会！", 78, SummerhappyMag.Internals.m_Cavs.transform);

                summerMag.SetlastSignNum(mcurTime);

                ResponseGetWard();

                setGetAwardBtnState(false);
            }
        }
    }

    /// <summary>
    /// 显示，隐藏领取按钮
    /// </summary>
    private void setGetAwardBtnState(bool isShow)
    {
        // The gray and live buttons are toggled as a pair, so only one of them is visible at a
        // time.
        m_getAward_gray.SetActive(!isShow);
        m_getWardButton.gameObject.SetActive(isShow);
    }
}
