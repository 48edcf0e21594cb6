/*
 * Drives the mode-10 activity panel, which shows one task with a go, a claim and a claimed button.
 * Refresh fills the texts, picks the button from the first task's state and caches the reward
 * list. Clicking claim requests the server time. OnRquestTime grants the rewards only if that time
 * passes the task's time check, falls on the device's current date and lies inside the activity
 * window, and then redraws the panel from the same UDAct.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using static GameDefine;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class ActModeTen : UIActMode
{
    private Text nameText;
    private Text taskNameText;
    private Image picImage;
    private Text tagText;
    private Button m_gotoButton;
    private Button m_getButton;
    private Button m_gotButton;

    private UDAct m_act;
    private List<ObjectInfo> m_awards;


    public override void Awake()
    {
        base.Awake();
        m_modeID = 10;

        nameText = m_trans.Find("nameText").GetComponent<Text>();
        taskNameText = m_trans.Find("taskNameText").GetComponent<Text>();
        tagText = m_trans.Find("tagText").GetComponent<Text>();
        picImage = m_trans.Find("PicImage").GetComponent<Image>();
        m_gotoButton = m_trans.Find("GotoButton").GetComponent<Button>();
        m_getButton = m_trans.Find("GetButton").GetComponent<Button>();
        m_gotButton = m_trans.Find("GotButton").GetComponent<Button>();

        m_getButton.onClick.AddListener(GetAward);
    }

    public void Refresh(UDAct act)
    {
        m_act = act;
        nameText.text = act.m_name;
        // Only task 0 is read, so m_tasks and TasksStates each need at least one entry.
        taskNameText.text = act.m_mission.m_tasks[0].m_Name;
        tagText.text = act.m_description;
        if (!string.IsNullOrEmpty(act.m_pic))
        {
            picImage.sprite = IconManager.Instance.GetSpriteByImgName(act.m_pic);
            picImage.SetNativeSize();
        }

        // At most one of the three buttons is visible, the one matching task 0's state; any other
        // state hides all three.
        m_gotoButton.gameObject.SetActive(act.m_mission.TasksStates[0] == (int)E_MissionState.UnFinished);// 未完成
        m_getButton.gameObject.SetActive(act.m_mission.TasksStates[0] == (int)E_MissionState.FinishedNoAward);// 可领取
        m_gotButton.gameObject.SetActive(act.m_mission.TasksStates[0] == (int)E_MissionState.Award);// 已领取

        // Rewards are keyed by m_rewardNum, and TryGetValue sets m_awards to null when that key is
        // absent.
        m_act.m_rewards.TryGetValue(m_act.m_rewardNum, out m_awards);
        m_getButton.interactable = true;
    }

    public void GetAward()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);
        // The button stays disabled until the time reply arrives, so repeated clicks cannot start
        // overlapping claims; every branch of OnRquestTime enables it again.
        m_getButton.interactable = false;
    }

    private void OnRquestTime(object obj)
    {
        if (obj != null)
        {
            m_getButton.interactable = true;
            DateTime current = HttpUtility.StrToDateTime((string)obj);
            DateTime start = Convert.ToDateTime(m_act.m_beginTime);
            DateTime end = Convert.ToDateTime(m_act.m_endTime);
            if (UDActMgr.CheckNetTimeByTask(m_act.m_mission.m_tasks[0].m_cdtType, current))
            {
                // The server date must equal the device's local date; otherwise the same
                // out-of-sync message as the failed task time check is shown.
                if (current.Date == DateTime.Now.Date)
                {
                    // Both ends are inclusive, so a server time exactly equal to m_endTime still
                    // counts as inside. If m_endTime holds only a date, Convert.ToDateTime gives
                    // midnight at its start, and later times that day fall outside.
                    if (DateTime.Compare(current, start) >= 0 && DateTime.Compare(current, end) <= 0)
                    {
                        if (m_act.m_mission.TasksStates[0] == (int)E_MissionState.FinishedNoAward)
                        {
                            // The state becomes Award before the rewards are granted, so a second
                            // reply for the same claim no longer finds FinishedNoAward and grants
                            // nothing more.
                            m_act.m_mission.TasksStates[0] = (int)E_MissionState.Award;

                            for (int i = 0; i < m_awards.Count; i++)
                            {
                                AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], 11);
                            }
                            int[] getWeaponIds = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
                            if (getWeaponIds.Length > 0)
                            {
                                PushManager.PushWeaponTip(getWeaponIds, EN_WEAPONTIPTYPE.e_GetSuccess);
                            }
                            else
                            {
                                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, "领取成功");
                            }
                        }
                        // The redraw and the task-state refresh run on every in-window reply, even
                        // when nothing was claimed.
                        Refresh(m_act);
                        UDActMgr.Instance.RefreshTaskState();
                    }
                    else
                    {
                        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已过期");
                    }

                    // Sent whenever the server and local dates match, even when the activity has
                    // expired.
                    vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                }
                else
                {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重试");
                }
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重试");
            }
        }
        else
        {
            m_getButton.interactable = true;
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "联网失败\n\n请联网重新领取");
        }
    }
}
