/*
 * Shows one task of an act's mission with its progress, its state buttons, up to two item rewards
 * and a weapon reward. Refresh reads the task at the given index and looks up its rewards by index
 * plus one. The get button requests server time, and OnRquestTime checks that time against the
 * act's window. If the time is valid, it marks the task done, grants the cached rewards, shows a
 * popup, then refreshes this item and the manager's task state. The callback uses m_act, m_index
 * and m_awards as set by the last Refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class UIOneTaskItem : MonoBehaviour {
	private Transform m_trans;
	private Text m_titletext;
	private Text m_desText;
	private GameObject m_reward_1_Go;
	private Image m_reward_1_bg;
	private Image m_reward_1_IconImage;
	private Text m_reward_1_Text;
	
	private GameObject m_reward_2_Go;
	private Image m_reward_2_bg;
	private Image m_reward_2_IconImage;
	private Text m_reward_2_Text;

	//武器
	private GameObject m_weaponShowGo;
	private Image m_weaponIcon;
	private Text m_weaponName;

	private Button m_getButton;
	private Button m_gotButton;
	private Button m_startButton;
	
	private UDAct m_act;
	private int m_index;
	
	/// <summary>
	/// Rewards of the current task; Refresh fills this and the claim callback reuses it.
	/// </summary>
	private List<GameDefine.ObjectInfo> m_awards;

	void Awake()
	{
		m_trans = this.transform;
		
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
		// The listener is added once here; Refresh only changes state, so it never adds it again.
		m_getButton.onClick.AddListener(GetAward);
	}

	public void Refresh(UDAct act , int index)
	{
		m_act = act;
		m_index = index;
		m_titletext.text = act.m_mission.m_tasks[m_index].m_Name;
		//显示进度
		m_desText.text = act.m_mission.m_tasks[m_index].m_Desciption + "(" + m_act.m_mission.m_taskCount[m_index] + "/" + m_act.m_mission.m_tasks[m_index].m_cdtCount + ")";
		// One of the three buttons shows, for the states CanReward, Done or Started; any other
		// state hides all three.
		m_getButton.gameObject.SetActive(m_act.m_mission.TasksStates[m_index] == (int)GameDefine.EN_MissionState.CanReward);
		m_gotButton.gameObject.SetActive(m_act.m_mission.TasksStates[m_index] == (int)GameDefine.EN_MissionState.Done);
		m_startButton.gameObject.SetActive(m_act.m_mission.TasksStates[m_index] == (int)GameDefine.EN_MissionState.Started);
		
		m_reward_1_Go.SetActive(false);
		m_reward_2_Go.SetActive(false);
		m_weaponShowGo.SetActive(false);
		// The reward table is keyed from 1 while task indices start at 0, so task 0 uses key 1.
		if (act.m_rewards.TryGetValue(index + 1 , out m_awards))
		{
			for (int i = 0; i < m_awards.Count; i++)
			{
				
				
				// Only positions 0 and 1 fill the two item slots. Later non-weapon rewards are not
				// shown but are still granted on claim.
				if(m_awards[i].objectType != GameDefine.EN_ObjectType.ObjectWeapen)
				{
					if (i == 0)
					{
						m_reward_1_IconImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_awards[i].objectId);
						m_reward_1_bg.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(m_awards[i].objectType, m_awards[i].objectId);
					    m_reward_1_Text.text = "X" + m_awards[i].objectNum;
					    m_reward_1_Go.SetActive(true);
	
					}
					else if (i == 1)
					{
						m_reward_2_IconImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_awards[i].objectId);
						m_reward_2_bg.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(m_awards[i].objectType, m_awards[i].objectId);
					    m_reward_2_Text.text = "X" + m_awards[i].objectNum;
					    m_reward_2_Go.SetActive(true);
					}
				}
				else
				{
					//武器
					m_weaponShowGo.SetActive(true);
					
					// Icon and name both come from weapon config rows looked up by the object id
					// as a string. With several weapons, the last one in the list is shown.
					m_weaponIcon.sprite =  IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(m_awards[i].objectId.ToString(), "wpn_config"));
					m_weaponName.text = wpnConfig.Instance().getById(m_awards[i].objectId.ToString(), "wpn_name");
				}
				

				

			}
			
		}
		// Re-enables the button, which GetAward disables while a request is pending.
		m_getButton.interactable = true;
	}
	
	public void GetAward()
	{
		AudioMusicManager.PlayEffectByID ("UI_button");
		// The button stays disabled until the callback runs, so repeated taps send no extra
		// requests.
		HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);
		m_getButton.interactable = false;
	}
	
	void OnRquestTime(object obj)
	{
		// A null result means the time request failed; the button is re-enabled so the player can
		// retry.
		if (obj == null)
		{
			m_getButton.interactable = true;
			PopUiManager.GetInstance ().ShowPresentPopUI (PopUiManager.EN_PopType.e_CustomDialog, "联网失败\n\n请联网重新领取");
			return;
		}
		m_getButton.interactable = true;
		DateTime timeNow = HttpUtility.StrToDateTime((string)obj);
		DateTime startTime = Convert.ToDateTime(m_act.m_beginTime);
		DateTime endTime = Convert.ToDateTime(m_act.m_endTime);
		// Both ends are inclusive, so a server time equal to the begin or end time still counts.
		if (DateTime.Compare (timeNow, startTime) >= 0 && DateTime.Compare (timeNow, endTime) <= 0)
		{
			// The state is checked again because it may change while the request is pending. It is
			// set to Done before granting, so the rewards go out once.
			if (m_act.m_mission.TasksStates [m_index] == (int)GameDefine.EN_MissionState.CanReward)
			{
				m_act.m_mission.TasksStates [m_index] = (int)GameDefine.EN_MissionState.Done;
				for (int i = 0; i < m_awards.Count; i++)
				{
					AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], ITEM_CHANGE_REASON.ACT_TASK_AWARD);
				}
				// If the rewards hold any weapon ids, a weapon tip shows instead of the generic
				// success popup.
				int[] weaponIdIsHave = BuyManager.GetInstance().GoodIsHaveWeapon(m_awards);
				//武器提示
				if (weaponIdIsHave.Length > 0)
				{
					PushManager.PushWeaponTip (weaponIdIsHave , EN_WEAPONTIPTYPE.e_GetSuccess);
				}else
				{
					PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, "领取成功");
				}
			}
			// Runs even when the state check fails, so the buttons match the current state after
			// any in-window response.
			Refresh(m_act , m_index);	
			UDActMgr.Instance.RefreshTaskState();
		}
		else
		{
			PopUiManager.GetInstance ().ShowPresentPopUI (PopUiManager.EN_PopType.e_CustomDialog,"活动已过期");
		}

		// Sent after both the in-window and the expired branch, but not after a failed request,
		// which returns early.
		vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
		
	}
	
}
