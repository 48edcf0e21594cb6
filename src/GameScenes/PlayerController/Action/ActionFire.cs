/*
 * Runs the fire action. Each time it is handled it switches the animator State to the fire type
 * and fires one shot through the role controller; update, end and break do nothing.
 */
using UnityEngine;
using static GameDefine;
/// <summary>
/// 开火动作类
/// </summary>
public class ActionFire : BaseAction
{
  

    public ActionFire(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_Fire;
    }

	//Action Handle
	public override void ActionHandle () {
        ChangeStateRecover("State", m_ActionType, false, 0.2f);
                m_RoleController.Shoot();
	} 
	
	public override void Update () {
	}
	//Action End Handle
	public override void ActionEndHandle () {
	}
	//Action Break Handle
	public override void ActionBreakHandle () {
	}
}
