/*
 * Runs the grenade-aim action. It plays the aim state, moves the camera to third person and starts
 * grenade aiming, with assist aim off while it lasts. A normal end only turns assist aim back on.
 * A break also removes the grenades, switches back to the current weapon and broadcasts that the
 * grenade was given up.
 */
using UnityEngine;
using static GameDefine;
public class ActionGrendeAim : BaseAction
{

    public ActionGrendeAim(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_GrenadesAim;
    }

    //Action Handle
    public override void ActionHandle()
    {
      ChangeStateRecover("State", m_ActionType, false, 0.2f);
      m_RoleController.CameraMoveThird();
      m_RoleController.GrenadeAim();
      PlayerDataManager.GetInstance().SetIsAssistAim(false);
    }

    public override void Update()
    { 

    }
    //Action End Handle
    public override void ActionEndHandle()
    {
        PlayerDataManager.GetInstance().SetIsAssistAim(true);
    }
    //Action Break Handle
    public override void ActionBreakHandle()
    {
        m_RoleController.DestoryGrenades();
        m_RoleController.ChangeWeaponByCurID();
        vp_GlobalEvent.Send(EventName.GRENADE_GIVEUP);
        PlayerDataManager.GetInstance().SetIsAssistAim(true);
    }
}
