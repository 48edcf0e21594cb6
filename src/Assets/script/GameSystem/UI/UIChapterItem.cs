/*
 * Displays one chapter of a two-task-per-chapter activity and lets the player claim that chapter's
 * reward. Awake caches child widgets by hierarchy path and wires the Get button to GetAward.
 * Refresh(act, index) stores the activity and chapter index, then fills task text, completion
 * marks, button visibility and reward slots from tasks 2*index and 2*index+1. GetAward asks for
 * server time, and OnRquestTime checks that time against the activity window before marking both
 * tasks Awarded, granting rewards and calling Refresh again. Refresh must run before any claim,
 * since m_act, m_index and m_awards are set only there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameDefine;
using System;

public class UIChapterItem : MonoBehaviour
{
	private Transform m_trans;

	private Text m_titletext;
	private Text m_promptT;
	private Text m_task_1_TitleText, m_task_1_ContentText, m_task_1_NumText;
	private Text m_task_2_TitleText, m_task_2_ContentText, m_task_2_NumText;

	private GameObject m_reward_1_Go;
	private Image m_reward_1_bg;
	private Image m_reward_1_IconImage;
	private Text m_reward_1_Text;

	/// <summary>
	/// Per-task marker pair: Refresh activates exactly one of each pair, Unfinished while the count
	/// is below the target and Accomplish once it reaches it.
	/// </summary>
	private GameObject m_1unfinishedI, m_1accomplishI;
	private GameObject m_2UnfinishedI, m_2AccomplishI;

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
	/// Written by Refresh and read again by the claim callbacks, which re-check task states through
	/// them.
	/// </summary>
	private UDAct m_act;
	private int m_index;
    /// <summary>
    /// Numeral characters indexed by digit, so a chapter number outside 0–9 throws
    /// IndexOutOfRangeException when the title is built.
    /// </summary>
    private string[] Figure = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

	/// <summary>
	/// Filled by TryGetValue in Refresh; it becomes null when the activity has no reward entry for
	/// the chapter.
	/// </summary>
	private List<ObjectInfo> m_awards;

	/// <summary>
	/// Every path must exist under this object; Transform.Find returns null for a missing child and
	/// the GetComponent call then throws. Only the Get button gets a listener here.
	/// </summary>
	private void Awake()
    {
		m_trans = transform;

		m_titletext = m_trans.Find("TitleText").GetComponent<Text>();
		m_task_1_TitleText = m_trans.Find("TaskItem_1/TitleText").GetComponent<Text>();
		m_task_1_ContentText = m_trans.Find("TaskItem_1/ContentText").GetComponent<Text>();
		m_task_1_NumText = m_trans.Find("TaskItem_1/NumText").GetComponent<Text>();
		m_task_2_TitleText = m_trans.Find("TaskItem_2/TitleText").GetComponent<Text>();
		m_task_2_ContentText = m_trans.Find("TaskItem_2/ContentText").GetComponent<Text>();
		m_task_2_NumText = m_trans.Find("TaskItem_2/NumText").GetComponent<Text>();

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
        m_promptT = m_trans.Find("Prompt").GetComponent(typeof(Text)) as Text;

        m_1unfinishedI = m_trans.Find("TaskItem_1/Unfinished").gameObject;
        m_1accomplishI = m_trans.Find("TaskItem_1/Accomplish").gameObject;

        m_2UnfinishedI = m_trans.Find("TaskItem_2/Unfinished").gameObject;
        m_2AccomplishI = m_trans.Find("TaskItem_2/Accomplish").gameObject;

		m_getButton.onClick.AddListener(this.GetAward);
	}

	public void Refresh(UDAct act, int index)
    {
		m_act = act;
		m_index = index;
        // Chapter index maps to two consecutive tasks: index 2 reads tasks 4 and 5, and the title
        // uses task 4's chapter number.
        m_titletext.text = string.Format("第{0}章", Figure[m_act.m_mission.m_tasks[index * 2].m_chapter]);


        string _coString = "00ff00", _incoString= "ff0000";
        // The stored count is cast to int, so any fractional part is dropped before comparing with
        // the target.
        int _have = (int)m_act.m_mission.m_taskCount[index * 2];
        int _need = m_act.m_mission.m_tasks[index * 2].m_cdtCount;
        // With have 3 and need 5 this yields "(<color=#ff0000>3</color>/5)" in red; once have
        // reaches need the count turns green.
        string _s = string.Format("(<color=#{0}>{1}</color>/{2})", (_have < _need) ? _incoString : _coString, _have, _need);
        m_1unfinishedI.SetActive((_have < _need));m_1accomplishI.SetActive((_have >= _need));

        _have = (int)m_act.m_mission.m_taskCount[index * 2 + 1];
        _need = m_act.m_mission.m_tasks[index * 2 + 1].m_cdtCount;
        string _s2 = string.Format("(<color=#{0}>{1}</color>/{2})", (_have < _need) ? _incoString : _coString, _have, _need);
        m_2UnfinishedI.SetActive((_have < _need)); m_2AccomplishI.SetActive((_have >= _need));

        m_task_1_ContentText.text = m_act.m_mission.m_tasks[index * 2].m_Desciption + _s;

		m_task_2_ContentText.text = m_act.m_mission.m_tasks[index * 2 + 1].m_Desciption + _s2;

        // Start shows if either task is still Doing. Get needs both tasks CanAward, and Got needs
        // both Awarded, so mixed states show none of the three.
        this.m_startButton.gameObject.SetActive((int)m_act.m_mission.TasksStates[index * 2 + 1] == (int)TaskCanAwardStates.Doing || (int)m_act.m_mission.TasksStates[index * 2] == (int)TaskCanAwardStates.Doing);

        m_getButton.gameObject.SetActive((int)m_act.m_mission.TasksStates[index * 2] == (int)TaskCanAwardStates.CanAward &&
			(int)m_act.m_mission.TasksStates[index * 2 + 1] == (int)TaskCanAwardStates.CanAward);

        m_gotButton.gameObject.SetActive((int)m_act.m_mission.TasksStates[index * 2] == (int)TaskCanAwardStates.Awarded &&
			(int)m_act.m_mission.TasksStates[index * 2 + 1] == (int)TaskCanAwardStates.Awarded);

        // The prompt appears only when no button is visible, such as one task CanAward and the
        // other Awarded.
        bool _show = !this.m_startButton.gameObject.activeSelf && !this.m_getButton.gameObject.activeSelf && !this.m_gotButton.gameObject.activeSelf;
        if (_show)
        {
            this.m_promptT.gameObject.SetActive(true);
            // For chapter 0 the prompt is activated but its text is left as it was. For later
            // chapters the message depends on whether both tasks of the previous chapter are
            // Awarded.
            if (index >= 1)
            {
                bool _b = (int)m_act.m_mission.TasksStates[(index - 1) * 2] == (int)TaskCanAwardStates.Awarded &&
			     (int)m_act.m_mission.TasksStates[(index - 1) * 2 + 1] == (int)TaskCanAwardStates.Awarded;
                if (_b)
                    m_promptT.text = "凌晨零点开启";
                else
                    m_promptT.text = "请先完成上一章任务";
            }
        }
        else
        {
            this.m_promptT.gameObject.SetActive(false);
        }

        #region 奖励界面处理
        int intTime = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
        int intTime2 = int.Parse(act.m_mission.m_chapterTime.ToString("yyyyMMdd"));

		// All reward panels are hidden first so that a chapter with fewer rewards does not keep
		// panels from an earlier Refresh.
		m_reward_1_Go.SetActive(false);
		m_reward_2_Go.SetActive(false);
		m_weaponShowGo.SetActive(false);

		// Rewards are keyed by chapter number, index + 1, so index 0 reads key 1. Non-weapon
		// rewards fill slots by list position, and only positions 0 and 1 are shown. A weapon at
		// position 0 leaves slot 1 hidden. Every weapon goes to the single weapon panel, so the
		// last one listed is what stays displayed.
		if (m_act.m_rewards.TryGetValue(index + 1, out m_awards))
        {
			for (int i = 0; i < m_awards.Count; i++)
            {
				ObjectInfo tmpInfo = m_awards[i];
				if (tmpInfo.objectType != EN_ObjectType.ObjectWeapen)
                {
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
					m_weaponShowGo.SetActive(true);
					// The weapon icon is looked up by the image name stored in the weapon config
					// under the reward's id.
					m_weaponIcon.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(m_awards[i].objectId.ToString(), "wpn_config"));
					m_weaponName.text = wpnConfig.Instance().getById(m_awards[i].objectId.ToString(), "wpn_name");
				}
			}
		}
        // The Get button is re-enabled after each refresh, including the refresh that follows a
        // successful claim.
        m_getButton.interactable = true;

        #endregion
    }

    /// <summary>
    /// The button is disabled right after the request starts, so repeat clicks are blocked until
    /// OnRquestTime re-enables it.
    /// </summary>
    public void GetAward()
    {
        AudioMusicManager.PlayEffectByID("UI_button");

        HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);

        m_getButton.interactable = false;
    }
    /// <summary>
    /// A null result is treated as a network failure: the button is re-enabled and a dialog asks
    /// the player to reconnect and claim again.
    /// </summary>
    void OnRquestTime(object obj)
    {
        if (obj == null)
        {
            m_getButton.interactable = true;

            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "联网失败\n\n请联网重新领取", false);
        }
        else
        {
            m_getButton.interactable = true;

            DateTime serverTime = HttpUtility.StrToDateTime(obj as string);
            // Begin and end strings are parsed with Convert.ToDateTime, and both bounds are
            // inclusive in the comparison below.
            DateTime actBeginTime =Convert.ToDateTime(m_act.m_beginTime);
            DateTime actEndTime = Convert.ToDateTime(m_act.m_endTime);

            if (DateTime.Compare(serverTime, actBeginTime) >= 0 && DateTime.Compare(serverTime, actEndTime) <= 0)
            {
                // Both task states are checked again because they may have changed since the
                // button was shown. They are set to Awarded before any item is granted.
                if ((int)m_act.m_mission.TasksStates[m_index * 2] == (int)TaskCanAwardStates.CanAward &&
                    (int)m_act.m_mission.TasksStates[m_index * 2 + 1] == (int)TaskCanAwardStates.CanAward)
                {
                    m_act.m_mission.TasksStates[m_index * 2] = (int)TaskCanAwardStates.Awarded;
                    m_act.m_mission.TasksStates[m_index * 2 + 1] = (int)TaskCanAwardStates.Awarded;

                    // If the rewards include weapons, every reward is added and then a weapon tip
                    // is pushed. Otherwise the list goes to ShowTenReward, and this method makes
                    // no AddObjectByObjectInfo call in that branch.
                    int[] a = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
                    if (a.Length > 0)
                    {//尝试添加武器
                        for (int i = 0; i < m_awards.Count; i++)
                        {
                            AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i]);
                        }
                        //弹出对话框提示
                        PushManager.PushWeaponTip(a, EN_WEAPONTIPTYPE.e_GetSuccess);
                    }
                    else
                    {

                        RewardManager.ShowTenReward(m_awards, "新兵特训章节奖励", 75, transform.parent.parent.parent.parent);
                    }
                    
                }

                // Task state refresh and redraw run whenever the server time is inside the window,
                // even if the states were no longer CanAward.
                UDActMgr.Instance.RefreshTaskState();//刷新活动

                Refresh(m_act, m_index);
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已过期", false);
            }

            // The player-data event is sent on both the in-window and the expired paths, but not
            // when the time request failed.
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }


    }

    /// <summary>
    /// Handles a raw BestHTTP response instead of the time string. It grants every reward before
    /// checking for weapons, then shows either the weapon tip or a plain success popup. A null
    /// response only re-enables the button.
    /// </summary>
    private void CanGetAward(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
    {
        if (response != null)
        {
            m_getButton.interactable = true;

            DateTime serverTime = HttpUtility.StrToDateTime(response.DataAsText);
            DateTime actBeginTime = Convert.ToDateTime(m_act.m_beginTime);
            DateTime actEndTime = Convert.ToDateTime(m_act.m_endTime);

            if (DateTime.Compare(serverTime, actBeginTime) >= 0 && DateTime.Compare(serverTime, actEndTime) <= 0)
            {
                if ((int)m_act.m_mission.TasksStates[m_index * 2] == (int)TaskCanAwardStates.CanAward &&
                    (int)m_act.m_mission.TasksStates[m_index * 2 + 1] == (int)TaskCanAwardStates.CanAward)
                {
                    m_act.m_mission.TasksStates[m_index * 2] = (int)TaskCanAwardStates.Awarded;
                    m_act.m_mission.TasksStates[m_index * 2 + 1] = (int)TaskCanAwardStates.Awarded;

                    for (int i = 0; i < m_awards.Count; i++)
                    {
                        AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i]);
                    }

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

                UDActMgr.Instance.RefreshTaskState();//刷新活动

                Refresh(m_act, m_index);
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已过期", false);
            }

            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }
        else
        {
            m_getButton.interactable = true;
        }

    }

}
