/*
 * Runs the death action. It plays the dead state and calls the controller's death handling; a
 * normal end of the action calls the controller's resurrection.
 */
using UnityEngine;
using static GameDefine;
/// <summary>
/// 死亡系列动作类
/// </summary>
public class ActionDead : BaseAction
{
    public ActionDead(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_Dead;
    }

    public override void ActionHandle()
    {
        ChangeStateRecover("State", m_ActionType, false, 0.2f);
        m_RoleController.DeadHandle();
    }

    public override void Update()
    { }
	//Action End Handle
    public override void ActionEndHandle()
    {
        m_RoleController.Resurgence();
    }


}
