/*
 * Runs the mission screen with two tabs: daily at index 0 and main line at index 1. Awake caches
 * each tab's content, scroll, highlight and red dot, then creates one row for each entry already
 * in MissionManager's lists. OnEnable shows the daily tab, refreshes every row and red dot, and
 * registers the back, award and net time handlers that OnDisable removes. A row's get tap arrives
 * in AcceptReceiveAwardMsg. Most missions are granted at once, while VIP, daily login and timed
 * energy missions first fetch server time and are granted only when the dates agree and the
 * mission's daily limit allows. Each grant refreshes the whole screen and shows the award popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameDefine;
using UnityEngine.UI;
using BestHTTP;
using DG.Tweening;

public class MissionUIManager : MonoBehaviour {

    public GameObject m_missionPrefab;
    /// <summary>
    /// Base time for the row cascade in PlayAnimation; each row's scale tween lasts duration / 2
    /// times its position plus one.
    /// </summary>
    public float duration = 0.33f;
    private List<GameObject> m_dailyTaskList;
    private List<GameObject> m_mainTaskList;
    private List<Transform> m_contents;
    private List<GameObject> m_selects;
    private List<ScrollRect> m_scrolls;
    private List<GameObject> m_redPoints;
    private GameObject m_awardPop;

    /// <summary>
    /// Compared with the tab button's value in ClickButton to ignore taps on the open tab.
    /// </summary>
    private MissionDataManager.EN_MissionType m_currentType = MissionDataManager.EN_MissionType.e_daily;        //当前类型
    /// <summary>
    /// Mission from the last award tap; the time callbacks act on this entry.
    /// </summary>
    private MissionDataManager.STR_MissionContent m_currentContent;
    /// <summary>
    /// Its button is disabled while server time is fetched and re-enabled on every callback
    /// outcome.
    /// </summary>
    private MissionModel m_selectModel;                                                                         //点击领取奖励的对象


    /************************** public方法 **************************/
    void Awake() {

        m_awardPop = transform.Find("AwardPop").gameObject;

        m_contents = new List<Transform>();
        // Paths are MissionScoll/Scoll1/Content and MissionScoll/Scoll2/Content; index 0 is daily
        // and index 1 main line throughout this class.
        for (int i = 0; i < 2; i++) {
            m_contents.Add(transform.Find(string.Format("{0}{1}{2}", "MissionScoll/Scoll", i + 1, "/Content")));
        }

        m_selects = new List<GameObject>();
        for (int i = 0; i < 2; i++) {
            m_selects.Add(transform.Find(string.Format("{0}{1}{2}", "BottomBoard/Mission", (i + 1), "/SelectImg")).gameObject);
        }

        m_scrolls = new List<ScrollRect>();
        for (int i = 0; i < 2; i++) {
            m_scrolls.Add(transform.Find(string.Format("{0}{1}", "MissionScoll/Scoll", (i + 1))).GetComponent<ScrollRect>());
        }

        m_redPoints = new List<GameObject>();
        for (int i = 0; i < 2; i++) {
            m_redPoints.Add(transform.Find(string.Format("{0}{1}{2}" , "BottomBoard/Mission" , (i + 1) , "/NewMess")).gameObject);
        }

        // Awake runs before OnEnable, so the rows exist before the first refresh fills them.
        CreateMissionUI();
    }

    void Start() {
        HideAwardPop();
    }

    void OnEnable() {
        //使默认位置在每日任务
        DisPlayMissionByType(MissionDataManager.EN_MissionType.e_daily);
        // The open tab is reset to daily on every enable, and data is refreshed before the
        // handlers are registered.
        RefreshAll();

        // Each registration is paired with an unregister in OnDisable, so a hidden screen does not
        // act on these events.
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromMissionUI);
        vp_TargetEvent<MissionDataManager.STR_MissionContent, MissionModel>.Register(transform, EventName.MISSIONRECEIVEAWARD, AcceptReceiveAwardMsg);
        vp_GlobalEvent<bool>.Register(EventName.GETNETTIMERESULT, AcceptNetTimeMsg);
    }

    void OnDisable() {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromMissionUI);
        vp_TargetEvent<MissionDataManager.STR_MissionContent, MissionModel>.Unregister(transform, EventName.MISSIONRECEIVEAWARD, AcceptReceiveAwardMsg);
        vp_GlobalEvent<bool>.Unregister(EventName.GETNETTIMERESULT, AcceptNetTimeMsg);
    }

    //根据任务数据的情况，直接生成响应数目的预制体
    void CreateMissionUI() {
        m_dailyTaskList = new List<GameObject>();
        // The row count is fixed here; later refreshes reuse these rows and read the manager's
        // lists by row index, so the lists must not become shorter than the rows.
        List<MissionDataManager.STR_MissionContent> dailyMissionList = MissionManager.Instance.m_dailyMissionList;
        for (int i = 0; i < dailyMissionList.Count; i++) {
            // Rows are placed 140 units apart starting at -66: y is -66, -206 and -346 for the
            // first three. SetParent with false keeps these values as the local position under the
            // content.
            Vector3 pos = new Vector3(0, -66 + -140 * i, 0);
            GameObject instance = GameObject.Instantiate(m_missionPrefab, pos, Quaternion.identity) as GameObject;
            instance.transform.SetParent(m_contents[0], false); 
            m_dailyTaskList.Add(instance);
        }

        m_mainTaskList = new List<GameObject>();
        List<MissionDataManager.STR_MissionContent> mainMissionList = MissionManager.Instance.m_mainMissionList;
        for (int i = 0; i < mainMissionList.Count; i++) {
            Vector3 pos = new Vector3(0, -66 + -140 * i, 0);
            GameObject instance = GameObject.Instantiate(m_missionPrefab, pos, Quaternion.identity) as GameObject;
            instance.transform.SetParent(m_contents[1], false);
            m_mainTaskList.Add(instance);
        }

        //1.直接实例化预制体并添加到 content 下，传入 数据
        //2.出现的预制体数量由 数据数量 决定
    }

    void RefreshAll() {
        //1.首先刷新数据
        //2.预制体根据数据刷背面板
        RefreshMissionUI(MissionDataManager.EN_MissionType.e_null);
        RefreshRedPoint();
    }

    void RefreshMissionUI(MissionDataManager.EN_MissionType type = MissionDataManager.EN_MissionType.e_null) {
        //1.刷新 MissionManager 中的每日任务，主线任务(包括数据处理)
        //2.通知每个预制体刷新
        MissionManager.Instance.RefreshCurrentMission(MissionDataManager.EN_MissionType.e_null);
        if (type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_daily) {
            List<MissionDataManager.STR_MissionContent> dailyList = MissionManager.Instance.m_dailyMissionList;
            for (int i = 0; i < m_dailyTaskList.Count; i++) {
                MissionModel model = m_dailyTaskList[i].GetComponent<MissionModel>();
                // Row i shows list entry i as ordered by the refresh's sort.
                model.RefreshSingleMission(dailyList[i]);
            }
        }

        if (type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_mainLine) {
            List<MissionDataManager.STR_MissionContent> mainList = MissionManager.Instance.m_mainMissionList;
            for (int i = 0; i < m_mainTaskList.Count; i++) {
                m_mainTaskList[i].GetComponent<MissionModel>().RefreshSingleMission(mainList[i]);
            }
        }
    }

    void RefreshRedPoint() {
        for (int i = 0; i < 2; i++) {
            // Index i stands for mission type value i + 1, the same mapping DisPlayMissionByType
            // uses.
            if (MissionManager.Instance.IsAnyMissionCompleteNotGetByType((MissionDataManager.EN_MissionType)(i + 1))) {
                m_redPoints[i].SetActive(true);
            } else {
                m_redPoints[i].SetActive(false);
            }
        }
    }

    void DisPlayMissionByType(MissionDataManager.EN_MissionType type) {
        m_currentType = type;
        for (int i = 0; i < 2; i++) {
            if ((int)type - 1 == i) {
                // Opening a tab puts its list back at its top position, y 264; StopMovement below
                // drops leftover scroll inertia on both lists.
                m_contents[i].localPosition = new Vector3(0, 264, 0);
                m_contents[i].parent.gameObject.SetActive(true);
                m_selects[i].gameObject.SetActive(true);
            } else {
                m_contents[i].parent.gameObject.SetActive(false);
                m_selects[i].gameObject.SetActive(false);

            }
            m_scrolls[i].StopMovement();
        }
        // Rows of the opened tab pop in again on every switch.
        PlayAnimation(m_currentType);
    }

    void ShowAwardPop(List<ObjectInfo> objList) {
        m_awardPop.SetActive(true);

        List<GameObject> goList = new List<GameObject>();
        for (int i = 0; i < 3; i++) {
            GameObject go = m_awardPop.transform.Find("AwardPanel/Award" + (i + 1).ToString()).gameObject;
            // As in a row, an objectNum of -1 marks an empty slot, which stays hidden.
            if (objList[i].objectNum == -1) {
                go.SetActive(false);
            } else {
                goList.Add(go);
                Image icon = go.transform.Find("Icon").GetComponent<Image>();
                icon.sprite = IconManager.Instance.GetSpriteOfItemByItemId(objList[i].objectId);
                // Popup icons take the sprite's native size, unlike row icons.
                icon.SetNativeSize();
                Text num = go.transform.Find("Num").GetComponent<Text>();
                num.text = string.Format("*{0}", objList[i].objectNum);
                Image board = go.transform.Find("Board").GetComponent<Image>();
                board.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(objList[i].objectType, objList[i].objectId);
                go.SetActive(true);
            }
        }
    }

    public void HideAwardPop() {
        m_awardPop.SetActive(false);
    }


    /************************ UGUI组件方法 ***********************/
    public void ClickButton(int index) {
        // index is the tab's mission type value, which is the list index plus one; tapping the tab
        // already open does nothing.
        if (index != (int)m_currentType) {
            DisPlayMissionByType((MissionDataManager.EN_MissionType)index);
            AudioMusicManager.PlayEffectByID("UI_button");
        }
    }

    public void AcceptReceiveAwardMsg(MissionDataManager.STR_MissionContent content , MissionModel model) {
        m_selectModel = model;
        m_currentContent = content;
        // These five conditions depend on date or time of day, so they wait for server time; the
        // row's button stays disabled until OnRquestTime runs.
        if (content.condition.conditionId == MissionDataManager.EN_missionConditionId.e_buyVip ||
            content.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy1 ||
            content.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy2 ||
            content.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy3 ||
            content.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyLogin) {

            //正在获取时间的时候，置灰领取奖励的按钮
            HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);
            m_selectModel.GetButtonDisClick();
            return;
        }
        // Any other condition is granted straight away without a time check.
        ReceiveAward();
    }

    private void OnRquestTime(object obj) {
        // On a failed request the button comes back and a network error popup shows; nothing is
        // granted.
        if (obj == null) {
            m_selectModel.GetButtonCanClick();
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError , true);
        } else {
            m_selectModel.GetButtonCanClick();
            DateTime dt = HttpUtility.StrToDateTime(obj.ToString());
            // Dates become yyyyMMdd numbers, so integer order is calendar order; date1 is the
            // server date and date2 the local date.
            int date1 = int.Parse(dt.ToString("yyyyMMdd"));
            int date2 = int.Parse(DateTime.Now.Date.ToString("yyyyMMdd"));
            // A server date before the local date stops the claim with the clock sync dialog.
            if (date1 < date2) {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重试", false);
                return;
            }
            if (m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_buyVip) {
                DateTime lastVipDt = SaveManager.Instance.getLastGetVipAwardDate();
                date2 = int.Parse(lastVipDt.Date.ToString("yyyyMMdd"));
                // VIP pays once per server date: a date later than the last saved VIP award date
                // grants and saves the server time, the same date shows the already-collected
                // dialog, and an earlier date does nothing.
                if (date1 > date2) {
                    ReceiveAward();
                    SaveManager.Instance.saveLastGetVipAwardDate(dt);
                }else if(date1 == date2){
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "您已经领取过该任务奖励\n\n请明日再来领取", false);
                    return;
                }
            } else if (m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyLogin) {
                date2 = int.Parse(DateTime.Now.Date.ToString("yyyyMMdd"));
                // Daily login needs equal server and local dates, then a last login award date
                // other than the server date, then GameDefine.CheckActiveByTurn to accept the
                // server time before granting and saving it.
                if (date1 != date2) {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重试", false);
                    return;
                }
                DateTime lastLogin1Dt = SaveManager.Instance.GetLastLogin1AwardDate();
                date2 = int.Parse(lastLogin1Dt.Date.ToString("yyyyMMdd"));
                if (date1 == date2) {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "您已经领取过该任务奖励\n\n请明日再来领取", false);
                    return;
                } else {
                    if (GameDefine.CheckActiveByTurn(dt)) {
                        ReceiveAward();
                        SaveManager.Instance.SaveLastLogin1AwardDate(dt);
                    } else {
                        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动未开启", false);
                    }
                }
            } else if (m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy1 ||
                    m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy2 ||
                    m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy3) {
                date2 = int.Parse(DateTime.Now.Date.ToString("yyyyMMdd"));
                if (date1 != date2) {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重试", false);
                    return;
                }
                // DateTime.Parse on a time alone gives today's local date at that hour, which the
                // date check above keeps on the same day as dt. The windows include both ends:
                // 12:00 to 14:00, 18:00 to 20:00 and 21:00 to 23:00. A slot can be claimed only
                // while its flag is 1, and setting it to 2 before the grant makes a second tap in
                // the same window fail.
                if (dt >= DateTime.Parse("12:00") && dt <= DateTime.Parse("14:00") && EnergyMgr.Instance.m_timeOverArray[0] == 1) {
                    EnergyMgr.Instance.m_timeOverArray[0] = 2;
                    ReceiveAward();
                    // Saves the changed slot flags after the grant.
                    EnergyMgr.Instance.SaveEnergyTask();
                } else if (dt >= DateTime.Parse("18:00") && dt <= DateTime.Parse("20:00") && EnergyMgr.Instance.m_timeOverArray[1] == 1) {
                    EnergyMgr.Instance.m_timeOverArray[1] = 2;
                    ReceiveAward();
                    EnergyMgr.Instance.SaveEnergyTask();
                } else if (dt >= DateTime.Parse("21:00") && dt <= DateTime.Parse("23:00") && EnergyMgr.Instance.m_timeOverArray[2] == 1) {
                    EnergyMgr.Instance.m_timeOverArray[2] = 2;
                    ReceiveAward();
                    EnergyMgr.Instance.SaveEnergyTask();
                } else {
                    // Outside every window, or when the window's slot is already used, the claim
                    // is refused with a not-started dialog.
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "任务未开始，请稍后再试", false);
                }
            }
        }
    }

    /// <summary>
    /// Same checks as OnRquestTime, but the time is read from a BestHTTP response and DateTime
    /// dates are compared directly; there is no daily-login branch, so such a mission passes the
    /// sync check and is not granted.
    /// </summary>
    private void OnRequestTimeCallBack(HTTPRequest originalRequest , HTTPResponse response) {
        if (response == null) {
            m_selectModel.GetButtonCanClick();
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, true);
        } else {
            m_selectModel.GetButtonCanClick();
            DateTime dt = HttpUtility.StrToDateTime(response.DataAsText);
            if (dt.Date < DateTime.Now.Date) {
                //发送tip消息
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重试", false);
                return;
            }
            if (m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_buyVip) {
                if (dt.Date > SaveManager.Instance.getLastGetVipAwardDate().Date) {
                    ReceiveAward();
                    SaveManager.Instance.saveLastGetVipAwardDate(dt);
                } else if (dt.Date == SaveManager.Instance.getLastGetVipAwardDate().Date) {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "您已经领取过该任务奖励\n\n请明日再来领取", false);
                    return;
                }
            } else if (m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy1 ||
                    m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy2 ||
                    m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy3) {
                if (dt.Date != DateTime.Now.Date) {
                    //发送tip消息
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重试", false);
                    return;
                }
                if (dt >= DateTime.Parse("12:00") && dt <= DateTime.Parse("14:00") && EnergyMgr.Instance.m_timeOverArray[0] == 1) {
                    EnergyMgr.Instance.m_timeOverArray[0] = 2;
                    ReceiveAward();
                    EnergyMgr.Instance.SaveEnergyTask();
                } else if (dt >= DateTime.Parse("18:00") && dt <= DateTime.Parse("20:00") && EnergyMgr.Instance.m_timeOverArray[1] == 1) {
                    EnergyMgr.Instance.m_timeOverArray[1] = 2;
                    ReceiveAward();
                    EnergyMgr.Instance.SaveEnergyTask();
                } else if (dt >= DateTime.Parse("21:00") && dt <= DateTime.Parse("23:00") && EnergyMgr.Instance.m_timeOverArray[2] == 1) {
                    EnergyMgr.Instance.m_timeOverArray[2] = 2;
                    ReceiveAward();
                    EnergyMgr.Instance.SaveEnergyTask();
                } else {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "任务未开始，请稍后再试", false);
                }
            }
        }
    }

    /// <summary>
    /// Grants m_currentContent, refreshes rows and red dots so the collected state shows, then
    /// opens the popup with that mission's items.
    /// </summary>
    private void ReceiveAward() { 
        //进行奖励发放
        MissionManager.Instance.ReceiveAward(m_currentContent);

        //刷新全部任务
        RefreshAll();			                        // 刷新后更新红点状态

        // 获取奖励弹框
        ShowAwardPop(m_currentContent.objList);
    }

    /// <summary>
    /// Handles the global net time result using NetTimeManager's time, acting on the mission from
    /// the last award tap.
    /// </summary>
    private void AcceptNetTimeMsg(bool isSuc) {
        if (!isSuc) {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError , true);
        } else {
            if (m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_buyVip) {
                // VIP is granted only when the net date is later than the last saved VIP award
                // date; an equal date is passed over with no dialog.
                if (NetTimeManager.Instance.m_netTime.Date > SaveManager.Instance.getLastGetVipAwardDate().Date) {
                    ReceiveAward();
                    SaveManager.Instance.saveLastGetVipAwardDate(NetTimeManager.Instance.m_netTime);
                }
            } else if (m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy1 ||
                m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy2 ||
                m_currentContent.condition.conditionId == MissionDataManager.EN_missionConditionId.e_dailyAddEnergy3) {
                // Energy slots need the net date to equal the local date; the same three windows
                // and slot flags then apply.
                if (NetTimeManager.Instance.m_netTime.Date != DateTime.Now.Date) {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "请联网同步本机时间", false);
                    return;
                }
                DateTime dt = NetTimeManager.Instance.m_netTime;
                if (dt >= DateTime.Parse("12:00") && dt <= DateTime.Parse("14:00") && EnergyMgr.Instance.m_timeOverArray[0] == 1) {
                    EnergyMgr.Instance.m_timeOverArray[0] = 2;
                    ReceiveAward();
                } else if (dt >= DateTime.Parse("18:00") && dt <= DateTime.Parse("20:00") && EnergyMgr.Instance.m_timeOverArray[1] == 1) {
                    EnergyMgr.Instance.m_timeOverArray[1] = 2;
                    ReceiveAward();
                } else if (dt >= DateTime.Parse("21:00") && dt <= DateTime.Parse("23:00") && EnergyMgr.Instance.m_timeOverArray[2] == 1) {
                    EnergyMgr.Instance.m_timeOverArray[2] = 2;
                    ReceiveAward();
                } else {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "请联网同步本机时间", false);
                }
            }
        }
    }

    //手机返回消息
    private void backFromMissionUI() {
        // Registered for MAINMENUBACK on this transform only while the screen is enabled.
        MainFunc.back();
    }

    //播放动画
    void PlayAnimation(MissionDataManager.EN_MissionType type) {
        // e_null animates the rows of both tabs.
        if (type == MissionDataManager.EN_MissionType.e_daily || type == MissionDataManager.EN_MissionType.e_null) {
            for (int i = 0; i < m_dailyTaskList.Count; i++) {
                //播放预制体动画:
                m_dailyTaskList[i].transform.localScale = Vector3.zero;
                // Each row grows from zero scale, and later rows take longer: with duration 0.33,
                // rows 0, 1 and 2 take 0.165, 0.33 and 0.495 seconds, giving a cascade.
                m_dailyTaskList[i].transform.DOScale(Vector3.one, duration / 2 * (i + 1));
            }
        }
        if (type == MissionDataManager.EN_MissionType.e_mainLine || type == MissionDataManager.EN_MissionType.e_null) {
            for (int i = 0; i < m_mainTaskList.Count; i++) {
                //播放预制体动画:
                m_mainTaskList[i].transform.localScale = Vector3.zero;
                m_mainTaskList[i].transform.DOScale(Vector3.one, duration / 2 * (i + 1));
            }
        }
    }
}
