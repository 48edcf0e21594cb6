/*
 * Locks or unlocks a level's on-screen controls from saved progress. Start finds each control by
 * its path under this object, then reads a saved status for six unlock keys and switches off the
 * matching controls when that status is below 2. Later, unLockUIButton switches one control back
 * on for codes 6 to 9, so Start must have filled the fields first.
 */
using UnityEngine;

public class SceneUIManager : MonoBehaviour 
{
    private Transform m_joystick;
    private Transform m_addBulletButton;
    private Transform m_fireButton;
    private Transform m_crouchButton;
    private Transform m_itemRpg;
    private Transform m_itemGrenade;
    private Transform m_itemAddHp;
    private Transform m_leftDirection;
    private Transform m_rightDirection;
    private Transform m_wpChange;

    void Start () 
    {
        // The joystick component sits on this object itself, while the other controls are children
        // found by relative path; a missing child leaves its field null, and the GetComponent call
        // on it below would throw.
        m_joystick = transform;
        m_addBulletButton = transform.Find("addBulletButton");
        m_fireButton = transform.Find("fireButton");
        m_crouchButton = transform.Find("crouchButton");

        m_itemRpg = transform.Find("itemManager/item_1");
        m_itemGrenade = transform.Find("itemManager/item_2");
        m_itemAddHp = transform.Find("itemManager/item_3");

        m_leftDirection = transform.Find("leftDirection");
        m_rightDirection = transform.Find("rightDirection");
        m_wpChange = transform.Find("wp_change/wp_change_button");

        // A stored status of 0 or 1 turns these four controls off; 2 or more leaves them in their
        // starting state.
        if (SaveManager.Instance.loadLevelStatusForLevel(GlobalData.LEVEL_FINISH_OPEN_JOSTICK) < 2)
        {
            m_joystick.GetComponent<Joystick>().SetButtonStatus(false);
            m_addBulletButton.GetComponent<AddBulletButtonPress>().SetButtonStatus(false);
            m_fireButton.gameObject.GetComponent<FireButtonPress>().SetButtonStatus(false);
            m_crouchButton.gameObject.GetComponent<CrouchButtonPress>().SetButtonStatus(false);
        }

        if (SaveManager.Instance.loadLevelStatusForLevel(GlobalData.LEVEL_FINISH_OPEN_DIRECTORY) < 2)
        {
            m_leftDirection.GetComponent<LeftDirectionButtonPress>().SetButtonStatus(false);
            m_rightDirection.GetComponent<RightDirectionButtonPress>().SetButtonStatus(false);
        }

        if (SaveManager.Instance.loadLevelStatusForLevel(GlobalData.LEVEL_FINISH_OPEN_GRENADES) < 2)
        {
            m_itemGrenade.GetComponent<ThrowGrenades>().SetButtonStatus(false);
        }

        if (SaveManager.Instance.loadLevelStatusForLevel(GlobalData.LEVEL_FINISH_OPEN_CHANGEGUN) < 2)
        {
            m_wpChange.GetComponent<ChangeWeapon>().SetButtonStatus(false);
        }

        if (SaveManager.Instance.loadLevelStatusForLevel(GlobalData.LEVEL_FINISH_OPEN_RPG) < 2)
        {
            // The RPG slot uses the ThrowGrenades component too, so it is switched off the same
            // way as the grenade slot.
            m_itemRpg.GetComponent<ThrowGrenades>().SetButtonStatus(false);
        }

        if (SaveManager.Instance.loadLevelStatusForLevel(GlobalData.LEVEL_FINISH_OPEN_HP) < 2)
        {
            m_itemAddHp.GetComponent<AddHpButton>().SetButtonStatus(false);
        }
    }

    /// <summary>
    /// Each code switches on one control (6 joystick, 7 fire, 8 crouch, 9 add-bullet), and any
    /// other value does nothing; the direction, grenade, RPG, weapon-change and HP controls are
    /// never switched back on here.
    /// </summary>
    public void unLockUIButton(int finishConditions)
    {
        if (finishConditions == 6)
        {
            m_joystick.gameObject.GetComponent<Joystick>().SetButtonStatus(true);
        }

        if (finishConditions == 7)
        {
            m_fireButton.gameObject.GetComponent<FireButtonPress>().SetButtonStatus(true);
        }

        if (finishConditions == 8)
        {
            m_crouchButton.gameObject.GetComponent<CrouchButtonPress>().SetButtonStatus(true);
        }

        if (finishConditions == 9)
        {
            m_addBulletButton.GetComponent<AddBulletButtonPress>().SetButtonStatus(true);
        }
    }
}
