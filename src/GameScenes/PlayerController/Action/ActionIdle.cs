/*
 * Runs the idle action. It plays the idle state, returns the camera to first person with argument
 * 0 and shows the sniper aim cross; m_IsCanFire is left unchanged.
 */
using UnityEngine;
using static GameDefine;
public class ActionIdle : BaseAction {

	public ActionIdle( Animator _animator)
	{
		m_animator = _animator;
		m_ActionType = GameDefine.RoleActionType.E_Idle;

	}

	//Action Handle
	public override void ActionHandle () {

        ChangeStateRecover("State", m_ActionType, false, 0.2f);
        m_RoleController.CameraMoveFirst(0);
        m_RoleController.ShowSniperAimCross();
	}
	
	public override void Update () {

	}
}
