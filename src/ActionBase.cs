/*
 * Runs one tutorial step: it loads a guide overlay prefab, reads the step's settings from
 * guide_manager by step id, grants the step's reward, and can pause combat and lift a named scene
 * button into the overlay so it draws above the shade. Subclasses set m_step and call init before
 * EnableGuide and Begin, because those read the overlay transforms and table values that init
 * fills. Lifting a button saves its parent, sibling index, scale and position in the m_orgin
 * fields, and HighlightButtonBack puts them back. End then destroys the overlay. Lifting and
 * restoring both run only when BtnName is not "-1" and the show type is "ButtonGuide".
 */
using UnityEngine;
using System;
using static GameDefine;
using CodeStage.AntiCheat.ObscuredTypes;
using LogSystem;

public class ActionBase
{
    public int m_tipsType;
    public string BtnName = string.Empty;
    public string guide_word = string.Empty;
    public string m_showType = string.Empty;

    public int m_step;
    public int dialog;
    public int dialog_X;
    public int dialog_Y;
    public int finger_X;
    public int finger_Y;
    /// <summary>
    /// Stays -1 until init reads IsPause; only the value 1 makes PauseGame and ResumeGame do
    /// anything.
    /// </summary>
    public int m_pause = -1;

    public GameObject m_guideSystem;
    public Transform m_closeUp;

    public Transform m_guideSystemChild;
    /// <summary>
    /// Chooses the reward branch in SendItemStart and SendItemEnd; m_GiveNumber is that branch's
    /// argument: a count, an item id, or "id|star" for a weapon.
    /// </summary>
    public string m_GiveType;
    public string m_GiveNumber;
    string m_musicName;

    public Transform m_hand;
    public Transform m_Highlightbutton;
    public Vector3 m_value;
    /// <summary>
    /// Saved by showHighlightButton so that HighlightButtonBack can return the button to the same
    /// place in the hierarchy.
    /// </summary>
    public Transform m_orginParent;
    public int m_orginIndex;
    public Vector3 m_orginLocalScale;
    public Vector3 m_orginLocalPos;

    public string m_actionCloseName;
    public int m_specialType;
    /// <summary>
    /// 创建引导指示节点
    /// </summary>
    public void init()
    {
        // The overlay is instantiated for each step and destroyed in End, so each step owns its
        // own copy.
        m_guideSystem = UnityEngine.Object.Instantiate(Resources.Load("items/guideSystemNew")) as GameObject;
        m_guideSystemChild = m_guideSystem.transform.Find("guideCanvas/guideSystem").transform;
        m_closeUp = m_guideSystem.transform.Find("closeUp").transform;
        m_hand = m_guideSystemChild.transform.Find("hand").transform;
        // Int and text settings are looked up with the step number as a string key; getIDByString
        // takes the int step directly.
        dialog = guide_manager.Instance().getIntById(m_step.ToString(), "dialog");
        dialog_X = guide_manager.Instance().getIntById(m_step.ToString(), "dialog_X");
        dialog_Y = guide_manager.Instance().getIntById(m_step.ToString(), "dialog_Y");
        finger_X = guide_manager.Instance().getIntById(m_step.ToString(), "finger_X");
        finger_Y = guide_manager.Instance().getIntById(m_step.ToString(), "finger_Y");
        BtnName = guide_manager.Instance().getById(m_step.ToString(), "BtnName");
        guide_word = guide_manager.Instance().getById(m_step.ToString(), "guide_word");
        m_pause = guide_manager.Instance().getIntById(m_step.ToString(), "IsPause");
        m_showType = guide_manager.Instance().getById(m_step.ToString(), "ShowType");
        m_tipsType = guide_manager.Instance().getIntById(m_step.ToString(), "tipsType");
        m_GiveType = guide_manager.Instance().getIDByString(m_step, "GiveType");
        m_GiveNumber = guide_manager.Instance().getIDByString(m_step, "GiveNumber");
        m_actionCloseName = guide_manager.Instance().getIDByString(m_step, "actionCloseName");
        m_musicName = guide_manager.Instance().getIDByString(m_step, "musicName");
        m_specialType = guide_manager.Instance().getIntById(m_step.ToString(), "specialType");
        // Music starts as soon as the step is initialised, before any subclass shows its UI.
        GuideSystem.Instance().playMusic(m_musicName);
    }

    /// <summary>
    /// 引导开始
    /// </summary>
    public void Begin(int step)
    {
        // The step argument is not used here; subclasses store it in m_step before calling this,
        // so the start reward comes after their UI is shown.
        SendItemStart();
    }

    /// <summary>
    /// 激活新手引导
    /// </summary>
    public void EnableGuide()
    {
        // Pauses first, so combat stops before the button is lifted into the overlay.
        PauseGame();
        showHighlightButton();
    }
    /// <summary>
    /// 失活新手引导
    /// </summary>
    public void DisableGuide()
    {
        PauseGame();
        // Reactivates the overlay that HideGuide turned off.
        m_guideSystem.SetActive(true);
        // m_isMoveHid chooses between a fresh lift, which saves the original placement again, and
        // a lift that reapplies the placement saved earlier. The flag is cleared afterwards in
        // both cases, so it affects only one call.
        if(GuideSystem.m_isMoveHid)
        {
            showHighlightButton();
        }
        else
        {
            showHighlightButtonToHide();
        }
        GuideSystem.m_isMoveHid = false;
    }
    /// <summary>
    /// 隐藏新手引导
    /// </summary>
    public void HideGuide()
    {
        // Resumes and restores the button before hiding, so the control is back in its own UI
        // while the overlay is off.
        ResumeGame();
        HighlightButtonBack();
        m_guideSystem.SetActive(false);
    }

    /// <summary>
    /// 引导结束
    /// </summary>
    public void End()
    {
        // Order: resume, give the end reward, put the button back, then destroy the overlay that
        // the button was parented to.
        ResumeGame();
        SendItemEnd();
        HighlightButtonBack();
        UnityEngine.Object.Destroy(m_guideSystem);
    }

    /// <summary>
    /// 新手引导结束送道具
    /// </summary>
    public void SendItemEnd()
    {
        // Only "wpn" gives anything at the end; the other give types are handled in SendItemStart.
        switch (m_GiveType)
        {
            case "wpn":
                ChangeWeapon();
            break;
            default:
                break;
        }
    }
    /// <summary>
    /// 新手引导开始送道具
    /// </summary>
    public void SendItemStart()
    {
        ObscuredInt giveNum = 0;
        int num;
        GameDefine.ObjectInfo info;
        switch (m_GiveType)
        {
            // Item 901 is given only when the player has none, so repeating the step does not
            // stack it. NoActionClose is sent whether or not anything was given.
            case "bigSkill":
                num = ItemManager.instance.getItemNumById(901);
                if (num < 1)
                {
                    // int.Parse throws if GiveNumber is not a plain integer.
                    giveNum = int.Parse(m_GiveNumber);
                    ItemManager.instance.AddItem(901, giveNum);
                    vp_GlobalEvent.Send(EventName.PLAYSKILLUPDATE);
                }
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "NoActionClose", string.Empty);
            break;
            case "diamond":
                giveNum = int.Parse(m_GiveNumber);
                // Diamonds are added every time this branch runs; the GuideStateManager call
                // records that it has happened.
                PlayerDataManager.GetInstance().DiamondsChange(giveNum);
                GuideStateManager.Instance().setYetSendDiamond1();
                break;
            case "item":
                // Gives one unit of the item whose id is GiveNumber; 22 is passed as it stands to
                // AddObjectManager.
                info = new GameDefine.ObjectInfo();
                info.objectType = GameDefine.EN_ObjectType.ObjectItem;
                info.objectNum = (ObscuredInt)1;
                info.objectId = int.Parse(m_GiveNumber);
                AddObjectManager.Instance.AddObjectByObjectInfo(info, 22);
                GuideStateManager.Instance().setYetSendTimedWpn();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 切枪
    /// </summary>
    public void ChangeWeapon()
    {
        // GiveNumber holds the weapon id and the star separated by '|'. For example, "12|3" sets
        // id 12 and star 3 on every weapon slot.
        string[] weaponData = m_GiveNumber.Split('|');
        // Weapon switching is turned off through the event before the slots are overwritten.
        vp_GlobalEvent<bool>.Send(EventName.SET_CHANGE_WPN,false);
        PlayerData tmpPlayerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        for (int loopi = 0; loopi < tmpPlayerData.P_weapondata.Length; loopi++)
        {
            tmpPlayerData.P_weapondata[loopi].m_weaponID = int.Parse(weaponData[0]);
            tmpPlayerData.P_weapondata[loopi].m_weaponStar = int.Parse(weaponData[1]);
        }
        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_ChangeWeapon);
        // overChangeWeapon closes the change-weapon effect five seconds later.
        TimerUtil.In(5f, overChangeWeapon);
        vp_GlobalEvent<int>.Send(EventName.SWAPWEAPON,1);
    }

    public void overChangeWeapon()
    {
        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECTCLOSE, GameDefine.E_EffectType.E_ChangeWeapon);
    }

    /// <summary>
    /// 暂停战斗
    /// </summary>
    public void PauseGame()
    {
        if (m_pause == 1)
        {
            PauseGameManager.Instance().PauseGame();
        }
    }
    /// <summary>
    /// 继续战斗
    /// </summary>
    public void ResumeGame()
    {
        if (m_pause == 1)
        {
            PauseGameManager.Instance().ResumeGame();
        }
    }

    public Transform ReturnHighLightButton()
    {
        // Searches the whole scene by name and logs the name and step when nothing is found.
        GameObject obj = GameObject.Find(BtnName);
        if(obj==null)
        {
            Debug.LogError("obj is null = " + BtnName + "  step = " + m_step);
        }
            
        return GameObject.Find(BtnName).transform;
    }

    public void showHighlightButton()
    {
        // "-1" in BtnName marks a step with no button; m_Highlightbutton is then left unchanged.
        if (BtnName != "-1")
            m_Highlightbutton = ReturnHighLightButton();

        if ((BtnName != "-1") && (m_showType == "ButtonGuide"))
        {
            // The placement is recorded before reparenting so HighlightButtonBack can undo it. The
            // hand is also moved under the overlay so it draws with the button.
            m_orginParent = m_Highlightbutton.parent;
            m_orginIndex = m_Highlightbutton.GetSiblingIndex();
            m_orginLocalScale = m_Highlightbutton.localScale;
            m_orginLocalPos = m_Highlightbutton.localPosition;
            m_Highlightbutton.SetParent(m_guideSystemChild);

            m_hand.SetParent(m_guideSystemChild);
        }
    }

    public void showHighlightButtonToHide()
    {
        if (BtnName != "-1")
            m_Highlightbutton = ReturnHighLightButton();

        if ((BtnName != "-1") && (m_showType == "ButtonGuide"))
        {
            // Unlike showHighlightButton, this does not save the placement again. Because
            // SetParent keeps the world position, the scale and position saved by the earlier lift
            // are reapplied.
            m_Highlightbutton.SetParent(m_guideSystemChild);
            m_Highlightbutton.localScale = m_orginLocalScale;
            m_Highlightbutton.localPosition = m_orginLocalPos;

            m_hand.SetParent(m_guideSystemChild);
        }
    }

    public void HighlightButtonBack()
    {
        if ((BtnName != "-1") && (m_showType == "ButtonGuide"))
        {
            // SetParent keeps the world position, so the saved local scale and position are
            // reapplied after the sibling index is restored.
            m_Highlightbutton.SetParent(m_orginParent);
            m_Highlightbutton.SetSiblingIndex(m_orginIndex);
            m_Highlightbutton.localScale = m_orginLocalScale;
            m_Highlightbutton.localPosition = m_orginLocalPos;
        }
    }

    public void updateButton()
    {
    }
}
