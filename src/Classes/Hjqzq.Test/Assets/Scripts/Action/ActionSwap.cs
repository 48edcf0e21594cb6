/*
 * Weapon-swap action on the upper-body layer. OnStart sets UpState with recovery enabled, swaps
 * the weapon on the role controller and tells the UI to refresh. 0.2 s later, StateRecover
 * broadcasts an upper-body idle event for this role. A normal end calls SwapWeaponEnd, while a
 * break does nothing.
 */
using UnityEngine;

public class ActionSwap : BaseAction
{
    public ActionSwap(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_SwapWeapon;
    }

    public override void OnStart()
    {
        m_Act = true;
        ChangeStateRecover("UpState", m_ActionType, true, 0.2f);
        ActionHandle();
    }

    public override void ActionHandle()
    {
        m_RoleController.SwapWeapon();
        vp_GlobalEvent.Send(EventName.UICHANGEWEAPON);
    }

    public override void StateRecover(object _value)
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_UpIdle, m_RoleID);
    }

    public override void EventUpReceve(GameDefine.ActionEvent _eventID, int _roleID)
    {
        if( _roleID == m_RoleID && m_Act )
        {
            m_EventID = _eventID;
        }
    }

    /// <summary>
    /// Left empty so lower-body events never overwrite m_EventID while a swap runs.
    /// </summary>
    public override void EventReceve(GameDefine.ActionEvent _eventID, int _roleID)
    {
    }

    public override void Update()
    {

    }

    public override void ActionEndHandle()
    {
        m_RoleController.SwapWeaponEnd();
    }

    public override void ActionBreakHandle()
    {
    }
}
