/*
 * Runs the crouch action. It plays the left or right crouch state, moves the camera to third
 * person, shows the aim cross, blocks firing and notifies the UI. Ending or breaking the action
 * sets firing back on 0.2 s later through a timer callback.
 */
using UnityEngine;
using static GameDefine;
/// <summary>
/// 蹲点 
/// </summary>
public class ActionCrouch : BaseAction
{
  
    public ActionCrouch(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_Crouch;
    }


    //Action Handle
    public override void ActionHandle()
    {
        // A negative direction picks the left crouch; zero or a positive value picks the right.
        if (GetDir() < 0)
        {
            ChangeStateRecover("State", GameDefine.RoleActionType.E_CrouchLeft, false, 0.2f);
        }
        else
        {
              ChangeStateRecover("State", GameDefine.RoleActionType.E_CrouchRight, false, 0.2f);
        }
        m_RoleController.CameraMoveThird(); 
        m_RoleController.ShowSniperAimCross();
        m_RoleController.m_IsCanFire = false;
        vp_GlobalEvent.Send(EventName.UICROUCH);
   }

    public override void Update()
    {}

    //Action End Handle
    public override void ActionEndHandle()
    {
        TimerUtil.In(0.2f, new TimerUtil.Callback(FireRecover));
    }
    //Action Break Handle
    public override void ActionBreakHandle()
    {
        TimerUtil.In(0.2f, new TimerUtil.Callback(FireRecover));
    }

    void FireRecover()
    {
        m_RoleController.m_IsCanFire = true;
    }

}
