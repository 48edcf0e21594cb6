/*
 * Slide action that picks a left or right slide animation from the sign of the animator's Dir
 * value. It schedules no recovery timer, and 0.15 s later it broadcasts a crouch action event for
 * the same role.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ActionSlide : BaseAction
{
    public ActionSlide(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_Slide;
    }

    public override void OnStart()
    {
        m_Act = true;
        ActionHandle();
    }

    public override void ActionHandle()
    {
        // A Dir of zero counts as right, because only a negative value picks the left slide.
        if (GetDir() < 0)
        {
            ChangeStateRecover("State", GameDefine.RoleActionType.E_SlideLeft, false, 0.2f);
        }
        else
        {
            ChangeStateRecover("State", GameDefine.RoleActionType.E_SlideRight, false, 0.2f);
        }

        TimerUtil.In(0.15f, SlideStateRecover);
    }

    public void SlideStateRecover()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
    }

    public override void Update()
    {

    }
}
