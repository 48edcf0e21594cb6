/*
 * Drives the mode-3 activity panel, which shows the activity's date range, tips and picture and
 * offers a shop, a claim or a claimed button. Refresh shows only the shop button while
 * WeaponDataManager.IsNoHaveGunById(1205) is true; otherwise the first task's state decides.
 * Claiming requests the server time, and OnRquestTime grants the cached rewards when that time
 * lies inside the activity window. CanGetAward applies the same check to a BestHTTP response body.
 */
using static GameDefine;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using BestHTTP;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Runtime.CompilerServices;

public class ActModeThree : UIActMode
{
    private Text m_timeText;
    private Text m_describeText;
    private Text m_tipText;
    private Image m_picImage;
    private Button m_gotoButton;
    private Button m_getButton;
    private Button m_gotButton;

    private UDAct m_act;
    private List<ObjectInfo> m_awards;


    public override void Awake()
    {
        base.Awake();
        m_modeID = 3;

        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_describeText = m_trans.Find("DescribeText").GetComponent<Text>();
        m_tipText = m_trans.Find("TipsText").GetComponent<Text>();
        m_picImage = m_trans.Find("PicImage").GetComponent<Image>();
        m_gotoButton = m_trans.Find("GotoButton").GetComponent<Button>();
        m_getButton = m_trans.Find("GetButton").GetComponent<Button>();
        m_gotButton = m_trans.Find("GotButton").GetComponent<Button>();

        m_gotoButton.onClick.AddListener(GotoShop);
        m_getButton.onClick.AddListener(GetAward);
    }

    public void Refresh(UDAct act)
    {
        m_act = act;
        // Both ends are shown as dates only, and their times of day are dropped.
        m_timeText.text = string.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}", Convert.ToDateTime(act.m_beginTime), Convert.ToDateTime(act.m_endTime));
        m_tipText.text = act.m_tips;
        m_describeText.text = act.m_description;
        if (!string.IsNullOrEmpty(act.m_pic))
        {
            m_picImage.sprite = IconManager.Instance.GetSpriteByImgName(act.m_pic);
        }

        // All three buttons are hidden first so that at most one is shown below; a task state with
        // no matching branch leaves all three hidden.
        m_gotoButton.gameObject.SetActive(false);
        m_getButton.gameObject.SetActive(false);
        m_gotButton.gameObject.SetActive(false);

        // m_awards becomes null when m_rewardNum is not a key in m_rewards.
        m_act.m_rewards.TryGetValue(m_act.m_rewardNum, out m_awards);

        // This check comes before the task state, so the shop button is shown instead of the claim
        // or claimed button whenever it is true.
        if (WeaponDataManager.instance.IsNoHaveGunById(1205))
        {
            m_gotoButton.gameObject.SetActive(true);
        }
        else if (act.m_mission.TasksStates[0]== (int)E_MissionState.FinishedNoAward)
        {
            m_getButton.gameObject.SetActive(true);
        }
        else if (act.m_mission.TasksStates[0] == (int)E_MissionState.Award)
        {
            m_gotButton.gameObject.SetActive(true);
        }
        m_getButton.interactable = true;
    }

    public void GotoShop()
    {
        // Opens the shop on the weapon good type with kind e_SVD, then hides the activity menu.
        MainFunc.GotoShopGood(EN_GoodType.GoodWeapen, BuyManager.EN_KindType.e_SVD);
        MainFunc.m_activityMenu.gameObject.SetActive(false);
    }

    public void GetAward()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        HttpUtility.Instance.HttpRequestTime(3, false, true, OnRquestTime);
        // Every branch of OnRquestTime enables it again once the time reply arrives.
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
            // Unlike mode 10, only the activity window is checked here, with no task time check
            // and no comparison against the device date; both bounds are inclusive.
            if (DateTime.Compare(current, start) >= 0 && DateTime.Compare(current, end) <= 0)
            {
                if (m_act.m_mission.TasksStates[0] == (int)E_MissionState.FinishedNoAward)
                {
                    // The state becomes Award before the rewards are added, so a repeated reply
                    // cannot grant them twice.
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
                // The redraw and the task-state refresh run on every in-window reply, even when
                // nothing was claimed.
                Refresh(m_act);
                UDActMgr.Instance.RefreshTaskState();
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已过期");
            }

            // Sent for in-window and expired replies alike, but not when the request failed.
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }
        else
        {
            m_getButton.interactable = true;
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "联网失败\n\n请联网重新领取");
        }
    }

    /// <summary>
    /// Reads the server time from the response body text and then follows the same path as
    /// OnRquestTime. A null response only enables the claim button again and shows no failure
    /// popup.
    /// </summary>
    private void CanGetAward(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null)
        {
            m_getButton.interactable = true;
            DateTime current = HttpUtility.StrToDateTime(response.DataAsText);
            DateTime start = Convert.ToDateTime(m_act.m_beginTime);
            DateTime end = Convert.ToDateTime(m_act.m_endTime);
            if (DateTime.Compare(current, start) >= 0 && DateTime.Compare(current, end) <= 0)
            {
                if (m_act.m_mission.TasksStates[0] == (int)E_MissionState.FinishedNoAward)
                {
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
                Refresh(m_act);
                UDActMgr.Instance.RefreshTaskState();
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已过期");
            }

            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }
        else
        {
            m_getButton.interactable = true;
        }
    }
}
