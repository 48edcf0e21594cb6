/*
 * Victory action started through the inherited OnStart. It plays the victory state, moves the
 * camera to third person, re-equips the weapon by current id and runs the success handling.
 */
using UnityEngine;

public class ActionVictory : BaseAction
{
    public ActionVictory(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_Vectory;
    }

    public override void ActionHandle()
    {
        ChangeStateRecover("State", m_ActionType, false, 0.2f);
        m_RoleController.CameraMoveThird();
        m_RoleController.ChangeWeaponByCurID();
        m_RoleController.GameSucessHandle();
    }

    public override void Update()
    {

    }
}
