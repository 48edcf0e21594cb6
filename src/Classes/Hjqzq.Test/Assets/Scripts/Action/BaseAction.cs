/*
 * Base for role actions that are driven by global events. The constructor registers four callbacks
 * keyed by EventName, and OnDestory unregisters the same four. An ACTIONBYID message whose role id
 * and action type both match starts the action. While the action is active, ACTIONEVENT messages
 * for its role are stored in m_EventID. OnEnd clears that state and dispatches to the end hook or
 * the break hook by end type. Subclasses set m_animator and m_ActionType in their constructors.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BaseAction
{
    public Animator m_animator;
    public GameDefine.RoleActionType m_ActionType; 
    public GameDefine.ActionEvent  m_EventID;

    public ObscuredInt m_RoleID;
    public bool m_Act;
    public RoleController m_RoleController;
    public bool m_IsCanChange = true;

    public BaseAction()
    {
        // Until a role id is assigned, only messages for role 0 match this action.
        m_RoleID = 0;
        m_Act = false;
        m_EventID = GameDefine.ActionEvent.Event_Empty;

        vp_GlobalEvent<GameDefine.RoleActionType, int>.Register(EventName.ACTIONBYID, new vp_GlobalCallback<GameDefine.RoleActionType, int>(EventActionReceve));
        vp_GlobalEvent<GameDefine.RoleActionType, int>.Register(EventName.UPACTIONBYID, new vp_GlobalCallback<GameDefine.RoleActionType, int>(EventUpActionReceve));
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Register(EventName.ACTIONEVENT, new vp_GlobalCallback<GameDefine.ActionEvent, int>(EventReceve));
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Register(EventName.UPACTIONEVENT, new vp_GlobalCallback<GameDefine.ActionEvent, int>(EventUpReceve));
    }

    public virtual void OnStart()
    {
        m_Act = true;
        ActionHandle();
    }

    public virtual void ActionHandle()
    {

    }

    public virtual void ActionEndHandle()
    {

    }

    public virtual void ActionBreakHandle()
    {

    }

    public virtual void Update()
    {

    }

    /// <summary>
    /// m_EventID is cleared so a stale event is not seen on the next start. End types other than
    /// T_End and T_Break only reset state and call no hook.
    /// </summary>
    public virtual void OnEnd(GameDefine.ActionEndType _type = GameDefine.ActionEndType.T_End)
    {
        m_Act = false;
        m_EventID = GameDefine.ActionEvent.Event_Empty;
        if (_type == GameDefine.ActionEndType.T_End)
        {
            ActionEndHandle();
        }
        else if (_type == GameDefine.ActionEndType.T_Break)
        {
            ActionBreakHandle();
        }
    }
    //上半身关联的动作
    public virtual void EventUpActionReceve(GameDefine.RoleActionType _actionID, int _roleID)
    {
    }
    //下半身关联的动作
    public virtual void EventActionReceve(GameDefine.RoleActionType _actionID, int _roleID)
    {
        // Every constructed action receives every broadcast, so this role-and-type check is what
        // picks the instance to start.
        if (_roleID == m_RoleID && m_ActionType == _actionID)
        {
            OnStart();
        }
    }

    public virtual void EventUpReceve(GameDefine.ActionEvent _eventID, int _roleID)
    {

    }

    public virtual void EventReceve(GameDefine.ActionEvent _eventID, int _roleID)
    {
        // Events are kept only while the action runs, and the latest one overwrites any earlier
        // one.
        if (_roleID == m_RoleID  && m_Act)
        {
            m_EventID = _eventID;
        }
    }

    public void OnDestory()
    {
        vp_GlobalEvent<GameDefine.RoleActionType, int>.Unregister(EventName.ACTIONBYID, new vp_GlobalCallback<GameDefine.RoleActionType, int>(EventActionReceve));
        vp_GlobalEvent<GameDefine.RoleActionType, int>.Unregister(EventName.UPACTIONBYID, new vp_GlobalCallback<GameDefine.RoleActionType, int>(EventUpActionReceve));
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Unregister(EventName.ACTIONEVENT, new vp_GlobalCallback<GameDefine.ActionEvent, int>(EventReceve));
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Unregister(EventName.UPACTIONEVENT, new vp_GlobalCallback<GameDefine.ActionEvent, int>(EventUpReceve));
    }

    //改变状态并且几秒后回到idle状态
    public void ChangeStateRecover(string _name, GameDefine.RoleActionType _state, bool _isRecover = false, float _delay = 0.2f)     //持续时间
    {
        // The animator parameter and the crossfade both take the same state. _delay matters only
        // when _isRecover is true. In ActionSwap, UpState is set to E_SwapWeapon and
        // StateRecover("UpState") fires 0.2 s later.
        m_animator.SetInteger(_name, (int)_state);
        ChangeState(_state, 0.1f);

        if (_isRecover)
        {
            TimerUtil.In(_delay, StateRecover, _name);
        }
    }

    //状态恢复为Idle
    public virtual void StateRecover( object _value )
    {

    }

    public void ChangeState( GameDefine.RoleActionType _state, float _time )
    {
        // The state's animator name comes from GameDefine.m_ActionDir, and the crossfade blends
        // into it over _time seconds.
        m_animator.CrossFade(GameDefine.m_ActionDir[_state], _time);
    }

    public float GetDir()
    {
        // Returns the sign of Dir: -0.3 gives -1, 0 gives 0, and 2.5 gives 1.
        if (m_animator.GetFloat("Dir") < 0)
        {
            return -1;
        }
        else if (m_animator.GetFloat("Dir") > 0)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
