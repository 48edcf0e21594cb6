/*
 * Upper-body idle action that sets UpState to its own type without scheduling a recovery. While it
 * is active, it records only upper-body events for its role and ignores lower-body events.
 */
using UnityEngine;

public class ActionUpIdle : BaseAction
{
    public ActionUpIdle( Animator _animator )
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_UpIdle;
    }

    public override void OnStart()
    {
        m_Act = true;
        ChangeStateRecover("UpState", m_ActionType, false, 0.2f);
        ActionHandle();
    }

    public override void EventUpReceve(GameDefine.ActionEvent _eventID, int _roleID)
    {
        if( _roleID == m_RoleID && m_Act )
        {
            m_EventID = _eventID;
        }
    }

    public override void EventReceve(GameDefine.ActionEvent _eventID, int _roleID)
    {
    }

    public override void Update()
    {

    }
}
