/*
 * A lazily created singleton that unlocks battle buttons as the tutorial reaches certain steps and
 * reports whether a button should show. init registers GuideButtonUnblock on the event of the same
 * name. That handler maps the step to its StepID, scans the level_lock table for the row whose
 * tempCondition1 matches, and enables that row's button through ShowButton. GetIsShow uses the
 * same table and compares a row's alwaysCondition1 with the saved max level.
 */
using UnityEngine;
using static GameDefine;
using LogSystem;

public class ButtonUnblock
{
    protected static ButtonUnblock m_Instance = null;

    public ButtonUnblock()
    {
    }

    static ButtonUnblock()
    {
    }

    public static ButtonUnblock Instance()
    {
        if (m_Instance == null)
        {
            // Created on the first call and reused after that.
            m_Instance = new ButtonUnblock();
        }
        return m_Instance;
    }

    public void init()
    {
        // Must run once before the GuideButtonUnblock event can reach this object.
        vp_GlobalEvent<int>.Register("GuideButtonUnblock", GuideButtonUnblock);
    }

    private void GuideButtonUnblock(int stepID)
    {
        int tmpStepID = guide_manager.Instance().getIntById(stepID + string.Empty, "StepID");
        // Rows are numbered 1 through num(), hence the +1. Only the first matching row is
        // unlocked.
        for (int i = 1; i < level_lock.Instance().num() + 1; i++)
        {
            int tmpGateID = level_lock.Instance().getIntById(i + string.Empty, "tempCondition1");
            string tmpName = level_lock.Instance().getIDByString(i, "name");
            if (tmpGateID == tmpStepID)
            {
                ShowButton(tmpName);
                break;
            }
        }
    }

    public void ShowButton(string btnName)
    {
        GameObject obj;
        // BigSkill is looked up under the joystick root rather than by a global name.
        if (btnName!= "BigSkill")
        {
            obj = GameObject.Find(btnName);
        }
        else
        {
            obj = BattleUIManager.Instance.JoyRoot.Find(btnName).gameObject;
        }
        // Unity treats a missing object as false; the error is logged and nothing is unlocked.
        if (!obj)
        {
            LogSystem.Logger.LogError("button not find = " + btnName);
            return;
        }

        switch (btnName)
        {
            case "joystickImage":
                // The joystick component sits on joyStickControl, not on the image found above.
                obj = GameObject.Find("joyStickControl");
                obj.GetComponent<Joystick>().SetButtonStatus(true);
                break;
            case "fireButton":
                obj.GetComponent<FireButtonPress>().SetButtonStatus(true);
                break;
            case "crouchButton":
                obj.GetComponent<CrouchButtonPress>().SetButtonStatus(true);
                break;
            case "addBulletButton":
                obj.GetComponent<AddBulletButtonPress>().SetButtonStatus(true);
                break;
            case "itemChooseBoard_4":
            case "itemChooseBoard_2":
            case "itemChooseBoard_3":
            case "itemChooseBoard_1":
                // Item boards are unlocked by hiding their greyShader child; boards without one
                // are skipped.
                obj = GameObject.Find(btnName + "/greyShader");
                if(obj!=null)
                    obj.SetActive(false);
                break;
            // item_1 and item_2 both use the ThrowGrenades component.
            case "item_2":
                obj.GetComponent<ThrowGrenades>().SetButtonStatus(true);
                break;
            case "item_3":
                obj.GetComponent<AddHpButton>().SetButtonStatus(true);
                break;
            case "item_1":
                obj.GetComponent<ThrowGrenades>().SetButtonStatus(true);
                break;
            case "BigSkill":
                obj.GetComponent<PlaySkills>().showButton();
                break;
                default:
                break;
        }
    }

    public bool GetIsShow(string name)
    {
        // With the tutorial off, every button is shown.
        if (!GuideSystem.m_isOpen)
            return true;
        for (int i = 1; i < level_lock.Instance().num() + 1; i++)
        {
            string tmpName = level_lock.Instance().getIDByString(i, "name");
            int tmpNum = level_lock.Instance().getIntById(string.Empty + i, "alwaysCondition1");
            if (tmpName == name)
            {
                // For example, an alwaysCondition1 of 3 shows the button once the saved max level
                // is 3 or more.
                if (SaveManager.Instance.getGeneralMaxLevel() >= tmpNum)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        // Names absent from the table stay hidden while the tutorial is on.
        return false;
    }

}
