/*
 * Runs the avatar-skill action. It switches the animator State to the skill type and broadcasts
 * the skill and guide events. It then shakes the camera, moves it to third person, shows the
 * sniper aim cross and blocks firing. The end and break handlers are empty, so nothing here sets
 * m_IsCanFire back to true.
 */
using UnityEngine;
using static GameDefine;
public class ActionCall : BaseAction
{

    public ActionCall( Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_AvatarSkill;
    }


	//Action Handle
	public override void ActionHandle () {

        ChangeStateRecover("State", GameDefine.RoleActionType.E_AvatarSkill, false, 0.2f);

        vp_GlobalEvent.Send("SkillAct");
        // Reports the big-skill button click to the guide twice, once as a guide-option int and
        // once as a named click event.
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", (int)GuideDefine.GuideOption.BigSkill_ButtonClick);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", 
            "BigSkill");

        //抖动
        m_RoleController.AddShock();
        m_RoleController.CameraMoveThird(); 
        m_RoleController.ShowSniperAimCross();
        m_RoleController.m_IsCanFire = false;
	}

    private void ForceCrouch()
    {
          vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_ForceCrouch, (int)m_RoleID );
    }

	//Action End Handle
	public override void ActionEndHandle () {
        
	}
	//Action Break Handle
	public override void ActionBreakHandle () {
     
    }  
}
