/*
 * Runs the grenade-throw action. It plays the fire state, throws through the controller and clears
 * m_IsCanChange. Ending the action switches back to the current weapon and clears the grenade
 * guide flag. Breaking it broadcasts the give-up event and switches weapons, and removes the
 * grenades only while m_IsCanChange is false.
 */
using UnityEngine;
using static GameDefine;
public class ActionGrendeFire : BaseAction
{

    public ActionGrendeFire(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_GrenadesFire;
    }

    //Action Handle
    public override void ActionHandle()
    {
        ChangeStateRecover("State", m_ActionType, false, 0.2f);

        m_RoleController.GrenadeFire();
        m_IsCanChange = false;
    }

    public override void Update()
    {}
    //Action End Handle
    public override void ActionEndHandle()
    {
        m_RoleController.ChangeWeaponByCurID();
        m_IsCanChange = false;
        GuideSystem.m_grenadeGuide = false;
    }
    //Action Break Handle
    public override void ActionBreakHandle()
    {
        if (!m_IsCanChange)
        {
            m_RoleController.DestoryGrenades();
        }
        vp_GlobalEvent.Send(EventName.GRENADE_GIVEUP);
        m_RoleController.ChangeWeaponByCurID();
        m_IsCanChange = false;
    }
}
