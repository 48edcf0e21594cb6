/*
 * Controls which battle UI buttons the guide sequence has unlocked. GetInterfaceIsLock compares an
 * interface id with unlock_UI values from the guide table, and unLockUIButton enables the scene
 * object tied to one unlock step. Objects are found with GameObject.Find, which sees only active
 * objects, so a call does nothing when its target is inactive or absent.
 */
using UnityEngine;

public class LevelLockManager 
{
    protected static LevelLockManager m_Instance = null;

    /// <summary>
    /// Each id is the field's value, not the number in its name; btnId_index2 holds 3 and
    /// btnId_index3 holds 2.
    /// </summary>
    public static int btnId_index1 = 1;//射击
    public static int btnId_index2 = 3;//开镜
    public static int btnId_index3 = 2;//下蹲
    public static int btnId_index4 = 5;//右移
    public static int btnId_index5 = 6;//左移
    public static int btnId_index7 = 7;//大技能按钮
    public static int btnId_index11 = 10;//手雷按钮

    public static int btnId_BigSkill = 4;//土鹰5
    public static int btnId_ReloadSpecialBullet = 12;//专用子弹

    public static int btnId_Medikit = 8;//马拉注射器
    public static int btnId_bazooka = 11;//火箭筒按钮


    public static LevelLockManager Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new LevelLockManager();
            m_Instance.InitData();
        }
        return m_Instance;
    }

    private void InitData()
    {
    }

    public bool GetInterfaceIsLock(int interfaceType)
    {

        // With the guide switch off, nothing is locked.
        if (FunctionSwitch.m_isGuide == false)
        {
            return false;
        }
        // The unlocked level of mode group 1 is capped at 9 before guide rows are matched against
        // it.
        int endLevel = SaveManager.Instance.ModeGroup[1].GetUnlockLevel();
        if (endLevel > 9)
        {
            endLevel = 9;
        }

        int unLocking = 0;
        // Guide rows are read by ids "1" to num(). The first row whose level or level_out equals
        // that level supplies unlock_UI; with no match, the value stays 0.
        for (int i = 0; i < guide.Instance().num(); i++)
        {
            int startLevel = guide.Instance().getIntById((i + 1).ToString(), "level");
            int endlevel = guide.Instance().getIntById((i + 1).ToString(), "level_out");
            if (endLevel == startLevel || endLevel == endlevel)
            {
                unLocking = guide.Instance().getIntById((i + 1).ToString(), "unlock_UI");
                break;
            }
        }

        // The current guide step's unlock_UI wins if it is larger. Example: level 3 matches a row
        // with unlock_UI 4 and the current step has 2, so unLocking is 4; interface 4 is unlocked
        // and 5 is locked.
        if (unLocking < guide.Instance().getIntById(GuideManager.Instance().GetCurrentID().ToString(), "unlock_UI"))
        {
            unLocking = guide.Instance().getIntById(GuideManager.Instance().GetCurrentID().ToString(), "unlock_UI");
        }
        if (interfaceType <= unLocking)
        {
            return false;
        }
        return true;
    }



    public void setReloadSpecialBullet(bool isShow)
    {
    }

    /// <summary>
    /// Expects item_3 to carry AddHpButton. In setBazookaButton, item_1 is driven through
    /// ThrowGrenades, the same component that step 10 of unLockUIButton enables.
    /// </summary>
    public void setMedikitButton(bool isShow)
    {
        GameObject button = GameObject.Find("item_3");
        if (button)
        {
            button.GetComponent<AddHpButton>().SetButtonStatus(isShow);
        }
    }

    public void setBazookaButton(bool isShow)
    {
        GameObject button = GameObject.Find("item_1");
        if (button)
        {
            button.GetComponent<ThrowGrenades>().SetButtonStatus(isShow);
        }
    }


    /// <summary>
    /// Steps are tested one by one, and at most one matches. Values with no branch, such as 15 or
    /// anything above 17, do nothing. Steps 1 to 6 and 8 to 10 switch a button on through
    /// SetButtonStatus, while 7 and 12 to 14 hide a greyShader child found by path.
    /// </summary>
    public void unLockUIButton(int startUI)
    {
        if (startUI == 1)
        {
            if (GameObject.Find("joyStickControl") != null)
            {
                GameObject.Find("joyStickControl").GetComponent<Joystick>().SetButtonStatus(true);
            }
        }
        if (startUI == 2)
        {
            if (GameObject.Find("fireButton") != null)
            {
                GameObject.Find("fireButton").GetComponent<FireButtonPress>().SetButtonStatus(true);
            }
        }
        if (startUI == 3)
        {
            if (GameObject.Find("crouchButton") != null)
            {
                GameObject.Find("crouchButton").GetComponent<CrouchButtonPress>().SetButtonStatus(true);
            }
        }
        if (startUI == 4)
        {
            if (GameObject.Find("addBulletButton") != null)
            {
                GameObject.Find("addBulletButton").GetComponent<AddBulletButtonPress>().SetButtonStatus(true);
            }
        }
        if (startUI == 5)
        {
            if (GameObject.Find("rightDirection") != null)
            {
                GameObject.Find("rightDirection").GetComponent<RightDirectionButtonPress>().SetButtonStatus(true);
            }
        }
        if (startUI == 6)
        {
            if (GameObject.Find("leftDirection") != null)
            {
                GameObject.Find("leftDirection").GetComponent<LeftDirectionButtonPress>().SetButtonStatus(true);
            }
        }
        if (startUI == 7)
        {
            if (GameObject.Find("itemChooseBoard_4/greyShader") != null)
            {
                // Once the overlay is inactive, Find no longer sees it, so repeating this step
                // does nothing.
                GameObject.Find("itemChooseBoard_4/greyShader").gameObject.SetActive(false);
            }
        }
        if (startUI == 8)
        {
            if (GameObject.Find("item_2") != null)
            {
                GameObject.Find("item_2").GetComponent<ThrowGrenades>().SetButtonStatus(true);
            }
        }
        if (startUI == 9)
        {
            if (GameObject.Find("item_3") != null)
            {
                GameObject.Find("item_3").GetComponent<AddHpButton>().SetButtonStatus(true);
            }
        }
        if (startUI == 10)
        {
            if (GameObject.Find("item_1") != null)
            {
                GameObject.Find("item_1").GetComponent<ThrowGrenades>().SetButtonStatus(true);
            }
        }
        if (startUI == 11)
        {
        }
        if (startUI == 12)
        {
            if (GameObject.Find("itemChooseBoard_2/greyShader") != null)
            {
                GameObject.Find("itemChooseBoard_2/greyShader").gameObject.SetActive(false);
            }
        }
        if (startUI == 13)
        {
            if (GameObject.Find("itemChooseBoard_3/greyShader") != null)
            {
                GameObject.Find("itemChooseBoard_3/greyShader").gameObject.SetActive(false);
            }
        }
        if (startUI == 14)
        {
            if (GameObject.Find("itemChooseBoard_1/greyShader") != null)
            {
                GameObject.Find("itemChooseBoard_1/greyShader").gameObject.SetActive(false);
            }
        }

        if (startUI == 16)
        {
            // One of item 901 is added before the two events are sent, so their listeners see the
            // new count.
            ItemManager.instance.AddItem(901, 1);
            vp_GlobalEvent.Send(EventName.PLAYSKILLUPDATE);
            vp_GlobalEvent.Send(EventName.SHOW_BIG_SKILL);

        }
        if (startUI == 17)
        {
            // Step 17 asks for the player data through a global event, adds one of the current
            // weapon's BulletItem, and sends UPDATESPECIALBULLET after the count changes.
            PlayerData playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            ItemManager.instance.AddItem((int)playerData.WeaponData.BulletItem.item_ID, 1);
            Instance().setReloadSpecialBullet(true);
            vp_GlobalEvent.Send(EventName.UPDATESPECIALBULLET);
        }
    }
}
