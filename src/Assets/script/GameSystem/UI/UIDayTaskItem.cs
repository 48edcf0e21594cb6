/*
 * Displays one daily task of an activity as a list row and claims its reward. Refresh binds the
 * row to an activity and task index, fills title and description, and shows the get, got or start
 * button from the task's state. It also lays out up to two item rewards and one weapon reward.
 * Clicking get requests the server time, and the callback checks it against the task, the local
 * date and the activity window before marking the task awarded, granting the rewards and
 * redrawing. The claim reuses the reward list and index stored by the latest Refresh, so Refresh
 * must run before the button is used.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using static GameDefine;
using System.Collections.Generic;


public class UIDayTaskItem : MonoBehaviour
{
    private Transform m_trans;

    private Text m_titletext, m_desText;

    private GameObject m_reward_1_Go;
    private Image m_reward_1_bg;
    private Image m_reward_1_IconImage;
    private Text m_reward_1_Text;

    private GameObject m_reward_2_Go;
    private Image m_reward_2_bg;
    private Image m_reward_2_IconImage;
    private Text m_reward_2_Text;

    private GameObject m_weaponShowGo;
    private Image m_weaponIcon;
    private Text m_weaponName;

    private Button m_getButton;
    private Button m_gotButton;
    private Button m_startButton;

    /// <summary>
    /// Set by Refresh and read again in the server-time callback, which therefore works on
    /// whichever task this row showed last.
    /// </summary>
    private UDAct m_act;
    private int m_index;

    /// <summary>
    /// Reward list found for the current task in Refresh; the claim grants exactly these entries.
    /// </summary>
    private List<ObjectInfo> m_awards;

    private void Awake()
    {
        m_trans = transform;

        m_titletext = m_trans.Find("TitleText").GetComponent<Text>();
        m_desText = m_trans.Find("DesText").GetComponent<Text>();

        m_reward_1_Go = m_trans.Find("RewardItem_1").gameObject;
        m_reward_1_bg = m_trans.Find("RewardItem_1/Background").GetComponent<Image>();
        m_reward_1_IconImage = m_trans.Find("RewardItem_1/Icon").GetComponent<Image>();
        m_reward_1_Text = m_trans.Find("RewardItem_1/Text").GetComponent<Text>();

        m_reward_2_Go = m_trans.Find("RewardItem_2").gameObject;
        m_reward_2_bg = m_trans.Find("RewardItem_2/Background").GetComponent<Image>();
        m_reward_2_IconImage = m_trans.Find("RewardItem_2/Icon").GetComponent<Image>();
        m_reward_2_Text = m_trans.Find("RewardItem_2/Text").GetComponent<Text>();


        m_weaponShowGo = m_trans.Find("Weapon").gameObject;
        m_weaponIcon = m_trans.Find("Weapon/Icon").GetComponent<Image>();
        m_weaponName = m_trans.Find("Weapon/Name").GetComponent<Text>();

        m_getButton = m_trans.Find("GetButton").GetComponent<Button>();
        m_gotButton = m_trans.Find("GotButton").GetComponent<Button>();
        m_startButton = m_trans.Find("StartButton").GetComponent<Button>();

        // Only the get button has a handler; the got and start buttons are just shown or hidden by
        // Refresh.
        m_getButton.onClick.AddListener(this.GetAward);
    }

    public void Refresh(UDAct act, int index)
    {
        m_act = act;
        m_index = index;

        m_titletext.text = act.m_mission.m_tasks[m_index].m_Name;
        m_desText.text = act.m_mission.m_tasks[m_index].m_Desciption  ;



        // Exactly one button is visible: get for CanAward, got for Awarded, and start for any
        // other state value.
        m_getButton.gameObject.SetActive((int)m_act.m_mission.TasksStates[m_index] == (int)TaskCanAwardStates.CanAward);
        m_gotButton.gameObject.SetActive((int)m_act.m_mission.TasksStates[m_index] == (int)TaskCanAwardStates.Awarded);
        m_startButton.gameObject.SetActive((int)m_act.m_mission.TasksStates[m_index] != (int)TaskCanAwardStates.CanAward && (int)m_act.m_mission.TasksStates[m_index] != (int)TaskCanAwardStates.Awarded);

        #region 奖励界面处理

        // All reward slots start hidden, so a row reused for a task with fewer rewards shows no
        // leftover entries.
        m_reward_1_Go.SetActive(false);
        m_reward_2_Go.SetActive(false);
        m_weaponShowGo.SetActive(false);

        // Reward lists are keyed one-based, so task index 0 looks up key 1.
        if (act.m_rewards.TryGetValue(index + 1, out m_awards))
        {
            for (int i = 0; i < m_awards.Count; i++)
            {
                ObjectInfo tmpInfo = m_awards[i];
                if (tmpInfo.objectType != EN_ObjectType.ObjectWeapen)
                {
                    // Slots follow the entry's position in the list, not a count of item rewards:
                    // with a weapon first and an item second, the item fills slot 2 and slot 1
                    // stays hidden. Item entries past position 1 are not shown.
                    if (i == 0)
                    {
                        m_reward_1_IconImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_awards[i].objectId);
                        m_reward_1_bg.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(m_awards[i].objectType, m_awards[i].objectId);
                        m_reward_1_Text.text = "X" + m_awards[i].objectNum.ToString();
                        m_reward_1_Go.SetActive(true);
                    }
                    else if (i == 1)
                    {
                        m_reward_2_IconImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_awards[i].objectId);
                        m_reward_2_bg.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(m_awards[i].objectType, m_awards[i].objectId);
                        m_reward_2_Text.text = "X" + m_awards[i].objectNum.ToString();
                        m_reward_2_Go.SetActive(true);
                    }
                }
                else
                {
                    // A weapon entry fills the single weapon slot from its weapon config row; a
                    // later weapon entry overwrites an earlier one.
                    m_weaponShowGo.SetActive(true);
                    m_weaponIcon.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(m_awards[i].objectId.ToString(), "wpn_config"));
                    m_weaponName.text = wpnConfig.Instance().getById(m_awards[i].objectId.ToString(), "wpn_name");
                }
            }
        }
        m_getButton.interactable = true;

        #endregion
    }

    public void GetAward()
    {
        AudioMusicManager.PlayEffectByID("UI_button");

        // The claim is decided in OnRquestTime once the time arrives; the button stays disabled
        // until then so a second click cannot start another request.
        HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);

        m_getButton.interactable = false;
    }

    void OnRquestTime(object obj)
    {
        // Null means the time request failed, so the button is re-enabled and a dialog asks the
        // player to reconnect and claim again.
        if (obj == null)
        {
            m_getButton.interactable = true;

            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "联网失败\n\n请联网重新领取", false);
        }
        else
        {
            m_getButton.interactable = true;

            DateTime serverTime = HttpUtility.StrToDateTime(obj as string);
            DateTime actBeginTime = Convert.ToDateTime(m_act.m_beginTime);
            DateTime actEndTime = Convert.ToDateTime(m_act.m_endTime);
             

            // Three checks run in order: the task's condition type against the server time, the
            // server date against the device's local date, and the server time inside the activity
            // window with both ends included. The first two failures show the same out-of-sync
            // dialog, and the third shows an expired dialog.
            if (UDActMgr.CheckNetTimeByTask(m_act.m_mission.m_tasks[m_index].m_cdtType, serverTime))
            {
                if (serverTime.Date == System.DateTime.Now.Date)
                {
                    if (DateTime.Compare(serverTime, actBeginTime) >= 0 && DateTime.Compare(serverTime, actEndTime) <= 0)
                    {
                        // The state is set to Awarded before the rewards are granted. A task
                        // already claimed grants nothing again, but the row still redraws below.
                        if ((int)m_act.m_mission.TasksStates[m_index] == (int)TaskCanAwardStates.CanAward)
                        {
                            m_act.m_mission.TasksStates[m_index] = (int)TaskCanAwardStates.Awarded;

                            for (int i = 0; i < m_awards.Count; i++)
                            {
                                AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i]);
                            }

                            // If any rewards are weapons, their ids get a weapon tip instead of
                            // the generic success popup.
                            int[] a = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
                            if (a.Length > 0)
                            {
                                PushManager.PushWeaponTip(a, EN_WEAPONTIPTYPE.e_GetSuccess);
                            }
                            else
                            {
                                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, "领取成功", false);
                            }
                        }

                        // Redraws this row from the updated state, which now shows the got button,
                        // and then has the activity manager recompute task states.
                        Refresh(m_act,m_index);

                        UDActMgr.Instance.RefreshTaskState();//刷新活动
                    }
                    else
                    {
                        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已过期", false);
                    }

                    // Sent whenever the dates match, even when the activity has expired or nothing
                    // was granted, so listeners such as UIGiftView rerun their refresh.
                    vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                }
                else
                {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重试", false);
                }
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重试", false);
            }
        
        }
    }
}
