/*
 * Drives a Unity panel for a second-anniversary reward activity. It finds its text and button
 * children, hands its reset callbacks and panel root to SecondAnniversaryMag and PopUiInternetMag,
 * and binds a SecondAnniversaryPItem to each of five buttons. It shows the activity dates and
 * rules, marks packages already received, and refreshes a countdown text about once per second.
 * Awake must run init before RegisterAllMessages and executeInit, because both read the buttons
 * that init finds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
public class SecondAnniversaryUi : MonoBehaviour {
    private Transform _transform;
    private Text m_ruleT;
    private Text m_timeIntervalTT;
    private Text m_CountDownT;

    private Button m_CloseB;
    private List<Button> m_ButtonList = new List<Button>();
    /// <summary>
    /// Indexed in step with m_ButtonList; ResetHasReceive expects it to have no more entries than
    /// m_ButtonList has buttons.
    /// </summary>
    public List<GameObject> m_ReceiveImgList = new List<GameObject>();
    private PopUiInternetDataMag.CollectRewardInfo m_collectStruct;
    private List<PopUiInternetDataMag.CollectRewardInfo> m_collectRewardInfoList;
    private List<SecondAnniversaryPItem> m_PackageItemList;
    private float m_time;
    private GameObject m_Root;
    /// <summary>
    /// Loaded from SaveManager in ResetHasReceive and compared against DateTime.Now in
    /// ResetCountDown.
    /// </summary>
    private DateTime m_CountDownTime;
    void Awake() {
        SecondAnniversaryMag.Internals.m_ResetReceiveImgWay = ResetHasReceive;
        PopUiInternetMag.Internals.m_SecondAnniversayReset = mReset;
        init();
        RegisterAllMessages();
        executeInit();
    }
    /// <summary>
    /// On first activation this runs after Awake, so listeners register twice; RegisterAllMessages
    /// removes before adding to keep one.
    /// </summary>
    void OnEnable() {
        RegisterAllMessages();
        ResetHasReceive();
        mReset();
    }
    /// <summary>
    /// 重置领取礼包情况
    /// </summary>
    public void ResetHasReceive() {
        // The saved reward count marks that many leading packages as received. For example, a
        // saved value of 2 shows markers 0 and 1 and disables buttons 0 and 1. This loop only
        // turns markers on.
        for (int i = 0; i < m_ReceiveImgList.Count; i++) {
            int j = SaveManager.Instance.GetSecondAReward();
            if (i < SaveManager.Instance.GetSecondAReward()) {
                m_ReceiveImgList[i].SetActive(true);
                m_ButtonList[i].enabled = false;
            }
        }
        SecondAnniversaryMag.m_canTimeOutBool = SaveManager.Instance.GetSecondTimeOutBool();
        SecondAnniversaryMag.Internals.SetCountDown();
        // The countdown target is read only after SetCountDown has been called.
        m_CountDownTime = SaveManager.Instance.GetSecondCountDownTime();
        ResetCountDown();
    }
    void OnDisable() {
        UnregisterAllMessages();
    }

    void OnDestroy() {
    }

    void Update() {
        // Accumulates frame time so the text refreshes about once a second; setting it back to
        // zero drops the leftover fraction.
        m_time += Time.deltaTime;
        if (m_time >= 1f) {
            ResetCountDown();
            m_time = 0f;
        }
    }

    private void ResetCountDown() {
        System.DateTime tCurtime = DateTime.Now;
        TimeSpan tDiffDate = m_CountDownTime - tCurtime;
        // A negative difference means the deadline has passed. The text then names the chest for
        // saved counts 0 to 4; any other count leaves the text unchanged. The timeout flag is set
        // and saved on every tick while the deadline stays passed.
        if (tDiffDate.TotalMilliseconds < 0) {
            switch (SaveManager.Instance.GetSecondAReward()) {
                    case 0:
                    m_CountDownT.text = "可领取开运宝箱奖励！";
                    break;
                    case 1:
                    m_CountDownT.text = "可领取白虎宝箱奖励！";
                    break;
                    case 2:
                    m_CountDownT.text = "可领取玄武宝箱奖励！";
                    break;
                    case 3:
                    m_CountDownT.text = "可领取贪狼宝箱奖励！";
                    break;
                    case 4:
                    m_CountDownT.text = "可领取朱雀宝箱奖励！";
                    break;
            }
            SecondAnniversaryMag.m_canTimeOutBool = true;
            SaveManager.Instance.SaveSecondTimeOutBool(1);
        } else {
            // Uses only the Hours, Minutes and Seconds parts, without padding, and drops days. For
            // example, 1 day 2h 5m 9s left shows "奖励:2:5:9".
            m_CountDownT.text = string.Format("奖励:{0}:{1}:{2}", tDiffDate.Hours, tDiffDate.Minutes, tDiffDate.Seconds);
        }
    }

    private void init() {
        _transform = transform;
        m_timeIntervalTT = _transform.Find("panel/TimeInterval/TimeIntervalT").GetComponent(typeof(Text)) as Text;
        m_ruleT = _transform.Find("panel/activetitle/ActiveIntroduce").GetComponent(typeof(Text)) as Text;

        // The lookup path ends with a space, so the child object's name must match it exactly.
        m_CountDownT = _transform.Find("panel/tidemark/integralT ").GetComponent(typeof(Text)) as Text;

        m_CloseB = _transform.Find("panel/CloseB").GetComponent(typeof(Button)) as Button;
        m_Root = _transform.Find("panel").gameObject;
        SecondAnniversaryMag.Internals.m_Root = m_Root;
        // Button_1 through Button_5 become list indices 0 through 4.
        for (int i = 1; i <= 5; i++) {
            m_ButtonList.Add(_transform.Find("panel/Button_" + i).GetComponent(typeof(Button)) as Button);
        }
    }
    private void RegisterAllMessages() {
        m_CloseB.onClick.RemoveListener(ResonseCloseB);
        m_CloseB.onClick.AddListener(ResonseCloseB);
    }
    private void UnregisterAllMessages() {
        // Removes every click listener on the close button, not only ResonseCloseB.
        m_CloseB.onClick.RemoveAllListeners();
    }
    private void executeInit() {
        m_PackageItemList = new List<SecondAnniversaryPItem>();
        m_collectStruct = new PopUiInternetDataMag.CollectRewardInfo();
        m_collectRewardInfoList = new List<PopUiInternetDataMag.CollectRewardInfo>();
        // Each button must carry a SecondAnniversaryPItem, and its list index is passed to zAwake.
        for (int i = 0; i < m_ButtonList.Count; i++) {
            m_PackageItemList.Add(m_ButtonList[i].GetComponent(typeof(SecondAnniversaryPItem)) as SecondAnniversaryPItem);
        }
        for (int i = 0; i < m_PackageItemList.Count; i++) {
            m_PackageItemList[i].zAwake(i);
        }
    }
    private void mReset() {

        PopGiftManager.ActiveControl.ActiveControlInfo tempActiveCtrlInfo = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveType2thAnniversary);
        // When the activity is open, the interval shows as "MM月dd日-MM月dd日". When it is closed,
        // only the rule text changes and the date text keeps its old value.
        if(tempActiveCtrlInfo.IsInOpen()) {
            m_timeIntervalTT.text = string.Format("{0}{1}{2}",tempActiveCtrlInfo.m_reward_str_time.ToString("MM月dd日"),"-",tempActiveCtrlInfo.m_reward_end_time.ToString("MM月dd日"));
            m_ruleT.text = tempActiveCtrlInfo.m_rule;
        } else {
            m_ruleT.text = "活动已结束";
        }

        m_collectRewardInfoList = PopUiInternetDataMag.Internals.GetCollectrewardList();
        ResetItem();
    }
    private void ResetItem() {

        // Package types one to five go to item slots 0 to 4, and other types are skipped. If a
        // type appears twice, the later entry's mReset call runs last.
        for (int i = 0; i < m_collectRewardInfoList.Count; i++) {
            if (m_collectRewardInfoList[i].packageType == PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryone) {
                m_PackageItemList[0].mReset(m_collectRewardInfoList[i]);
            } else if (m_collectRewardInfoList[i].packageType == PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarytwo) {
                m_PackageItemList[1].mReset(m_collectRewardInfoList[i]);
            } else if (m_collectRewardInfoList[i].packageType == PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarythree) {
                m_PackageItemList[2].mReset(m_collectRewardInfoList[i]);
            } else if (m_collectRewardInfoList[i].packageType == PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryforth) {
                m_PackageItemList[3].mReset(m_collectRewardInfoList[i]);
            } else if (m_collectRewardInfoList[i].packageType == PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryfive) {
                m_PackageItemList[4].mReset(m_collectRewardInfoList[i]);
            }
        }
    }
    private void ResonseCloseB() {
        // Destroys the whole root hierarchy this panel sits in, not just this object.
        Destroy(gameObject.transform.root.gameObject);
    }

}
