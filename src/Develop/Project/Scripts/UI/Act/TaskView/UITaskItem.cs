/*
 * Shows one task row of an act's mission: the task description, a button for its state, and up to
 * two non-weapon rewards. Claiming fetches server time through HttpUtility. OnRquestTime accepts
 * the claim only inside the act's begin-end window and while the task can be rewarded. It then
 * marks the task done, grants the rewards, shows a popup and refreshes. CanGetAward runs the same
 * checks on a raw BestHTTP response and reads the time from its text body. Both callbacks use
 * m_act, m_index and m_awards from the last Refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using BestHTTP;
using UnityEngine.UI;

public class UITaskItem : MonoBehaviour {
	private Text m_titleText;
	private Button m_getButton;
	private Button m_gotButton;
	private Button m_uncompleteButton;
	
	private UDAct m_act;
	private int m_index;
	
	private GameObject m_reward_1_Go;
	private Image m_reward_1_bg;
	private Image m_reward_1_IconImage;
	private Text m_reward_1_Text;
	
	private GameObject m_reward_2_Go;
	private Image m_reward_2_bg;
	private Image m_reward_2_IconImage;
	private Text m_reward_2_Text;
	
	/// <summary>
	/// Null until Refresh finds rewards; TryGetValue also sets it back to null when the key is
	/// missing.
	/// </summary>
	private List<GameDefine.ObjectInfo> m_awards = null;
	
	void Awake()
	{
		m_awards = null;
		m_titleText = transform.Find("TitleText").GetComponent<Text>();
		
		m_getButton = transform.Find("GetButton").GetComponent<Button>();
		m_gotButton = transform.Find("GotButton").GetComponent<Button>();
		m_uncompleteButton = transform.Find("UncompleteButton").GetComponent<Button>();
		
		m_reward_1_Go = transform.Find("RewardItem_1").gameObject;
		m_reward_1_bg = transform.Find("RewardItem_1/Background").GetComponent<Image>();
		m_reward_1_IconImage = transform.Find("RewardItem_1/Icon").GetComponent<Image>();
		m_reward_1_Text = transform.Find("RewardItem_1/Text").GetComponent<Text>();
		
		
		m_reward_2_Go = transform.Find("RewardItem_2").gameObject;
		m_reward_2_bg = transform.Find("RewardItem_2/Background").GetComponent<Image>();
		m_reward_2_IconImage = transform.Find("RewardItem_2/Icon").GetComponent<Image>();
		m_reward_2_Text = transform.Find("RewardItem_2/Text").GetComponent<Text>();
		
		
		// Added once; Refresh only toggles visibility and interactable state.
		m_getButton.onClick.AddListener(GetAward);
	}
	
	public void Refresh(UDAct act , int index)
	{
		m_act = act;
		m_index = index;
		
		// The row uses the task description as its title.
		m_titleText.text = m_act.m_mission.m_tasks[index].m_Desciption;
		// One button shows, for CanReward, Done or Started; other states hide all three.
		m_getButton.gameObject.SetActive(m_act.m_mission.TasksStates[index] == (int)GameDefine.EN_MissionState.CanReward);
		m_gotButton.gameObject.SetActive(m_act.m_mission.TasksStates[index] == (int)GameDefine.EN_MissionState.Done);
		m_uncompleteButton.gameObject.SetActive(m_act.m_mission.TasksStates[index] == (int)GameDefine.EN_MissionState.Started);
		m_reward_1_Go.SetActive(false);
		m_reward_2_Go.SetActive(false);
		// Rewards are keyed from 1 while tasks index from 0, so task 2 uses key 3.
		if (act.m_rewards.TryGetValue(index + 1 , out m_awards))
		{
			
			for (int i = 0; i < m_awards.Count; i++)
			{
				// Weapons get no slot here but still count as positions, so a weapon at position 0
				// leaves slot 1 empty.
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
				
			}
			
		}
		// Re-enables the button, which GetAward disables while a request is pending.
		m_getButton.interactable = true;
	}
	
	public void GetAward()
	{
		AudioMusicManager.PlayEffectByID ("UI_button");
		
		HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);
		// Disabled until the callback re-enables it, so extra taps send no duplicate requests.
		m_getButton.interactable = false;
	}
	
	void OnRquestTime(object obj)
	{
		// A non-null result is the server time string.
		if (obj != null)
		{
			m_getButton.interactable = true;
			DateTime timeNow = HttpUtility.StrToDateTime((string)obj);
			DateTime startTime = Convert.ToDateTime(m_act.m_beginTime);
			DateTime endTime = Convert.ToDateTime(m_act.m_endTime);
			// The window is inclusive at both ends.
			if (DateTime.Compare (timeNow, startTime) >= 0 && DateTime.Compare (timeNow, endTime) <= 0)
			{
				// The state is checked again after the wait and set to Done before granting, so
				// one task pays out once.
				if (m_act.m_mission.TasksStates [m_index] == (int)GameDefine.EN_MissionState.CanReward)
				{
					m_act.m_mission.TasksStates [m_index] = (int)GameDefine.EN_MissionState.Done;
					for (int i = 0; i < m_awards.Count; i++)
					{
						AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], ITEM_CHANGE_REASON.ACT_TASK_AWARD);
					}
					
				
					// If any reward is a weapon, the weapon tip replaces the generic success
					// popup.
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
				// Refreshes even when the state check fails, so the buttons match the current
				// state.
				Refresh(m_act , m_index);	
				UDActMgr.Instance.RefreshTaskState();
			}
			else
			{
				PopUiManager.GetInstance ().ShowPresentPopUI (PopUiManager.EN_PopType.e_CustomDialog,"活动已过期");
			}
		}
		else
		{
			m_getButton.interactable = true;
			PopUiManager.GetInstance ().ShowPresentPopUI (PopUiManager.EN_PopType.e_CustomDialog,"联网失败\n\n请联网重新领取");
			// Returning here skips the player-data event at the end.
			return;
		}
		vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
	}
	
	
	void CanGetAward(HTTPRequest originalRequest, HTTPResponse response)
	{
		// With no response the button is re-enabled, and no popup is shown.
		if (response == null)
		{
			m_getButton.interactable = true;
			return;
		}
		m_getButton.interactable = true;
		// Server time is parsed from the response body text.
		DateTime timeNow = HttpUtility.StrToDateTime(response.DataAsText);
		DateTime startTime = Convert.ToDateTime(m_act.m_beginTime);
		DateTime endTime = Convert.ToDateTime(m_act.m_endTime);
		//判断是否是在t时间内
		if (DateTime.Compare (timeNow, startTime) >= 0 && DateTime.Compare (timeNow, endTime) <= 0)
		{
			// Same claim path as OnRquestTime: state set to Done first, then the rewards are
			// granted.
			if (m_act.m_mission.TasksStates [m_index] == (int)GameDefine.EN_MissionState.CanReward)
			{
				m_act.m_mission.TasksStates [m_index] = (int)GameDefine.EN_MissionState.Done;
				for (int i = 0; i < m_awards.Count; i++)
				{
					AddObjectManager.Instance.AddObjectByObjectInfo(m_awards[i], ITEM_CHANGE_REASON.ACT_TASK_AWARD);
				}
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
			// Refreshes this row and the manager's task state after any in-window response.
			Refresh(m_act , m_index);	
			UDActMgr.Instance.RefreshTaskState();
		}
		else
		{
			PopUiManager.GetInstance ().ShowPresentPopUI (PopUiManager.EN_PopType.e_CustomDialog,"活动已过期");
		}
		// Sent whenever a response arrived, whether in window or expired.
		vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
	}
	
	
}
