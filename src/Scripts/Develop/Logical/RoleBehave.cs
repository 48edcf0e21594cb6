/*
 * Drives a character's Animator through two integer parameters: "State" for whole-body actions and
 * "UpState" for upper-body actions, with RoleActionType values as the codes. The Role helpers
 * write those codes and pick left or right variants from the sign of runDir. Upper-body actions
 * are cleared back to 0 by a short coroutine. Each frame Update calls the virtual Controll, which
 * here maps held keys to flags and to those helpers. Animation events raise global action events
 * carrying m_RoleID, and virtual hooks let subclasses register, unregister and react to clip ends.
 * m_animator is set only in Start, so the helpers rely on Start having run.
 */
using UnityEngine;
using System.Collections;

public class RoleBehave : MonoBehaviour
{
    public PlayerData RoleData;
    protected Animator m_animator;
    /// <summary>
    /// Names of Animator integer parameters; they must match parameters in the controller, or the
    /// SetInteger and GetInteger calls have nothing to act on.
    /// </summary>
    protected string Behave_state = "State";
    protected string behave_Upstate = "UpState";

    public Transform m_transform;
    public Vector3 m_targetPosition;
    /// <summary>
    /// Direction sign for the left/right variants: a negative value selects the Left action, and
    /// zero or a positive value selects the Right one.
    /// </summary>
    protected float runDir;
    public bool m_IsChangeCover;
    public int m_RoleID;
    public bool m_IsDead;
    public bool m_IsShoot;
    public bool m_IsArrived;

    public AnimationClip newClip;

    public virtual void RegisterAll() { }
    public virtual void UnregisterAll() { }


    // Use this for initialization
    void Awake()
    {
        // Caches the transform and, when RoleData was not assigned, takes it from this GameObject
        // before the RegisterAll hook runs, so subclasses can use both while registering.
        m_transform = transform;
        if (RoleData == null)
            RoleData = m_transform.GetComponent<PlayerData>();
        RegisterAll();
    }

    void OnDestroy()
    {
        UnregisterAll();
    }
    void Start()
    {
        // Layer 1 gets full weight so its animations take effect over the base layer.
        m_animator = GetComponent<Animator>();
        m_animator.SetLayerWeight(1, 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        Controll();
    }

    /// <summary>
    /// Reads only the whole-body "State" code, not "UpState".
    /// </summary>
    public int GetRoleState() { return m_animator.GetInteger(Behave_state); }

    public float GetTargetDis()
    {
        // Straight-line world distance from the current position to m_targetPosition.
        return Vector3.Distance(m_targetPosition, m_transform.position);
    }
    public bool GetIsShoot() { return m_IsShoot; }

    public bool GetIsArrived() { return m_IsArrived; }

    public bool GetIsDead() { return m_IsDead; }


    ////////////////////////////////动画事件/////////////////////////////////////
    void AniGrenadeFireEnd() //扔手雷结束
    {
        // When the grenade throw clip ends, broadcasts a crouch action event tagged with this
        // role's id so listeners can tell which role finished.
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
    }
    void AniEventAimBegin() //开始瞄准
    {

    }

    void AniEventFireBegin() //开始射击
    {

    }

    void AniGrenadeAimEnd()    //瞄准结束
    {

    }

    void AniEventCrouchBegin()    //开始蹲下
    {

    }
    void AniEventReloadBegin()    //开始换弹
    {

    }

    void AniEventRPGFireEnd()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
    }
    ///////////////////////////////辅助方法////////////////////////////////////
    public void RoleWalk()
    {
        //行走
        m_animator.CrossFade("move_cover",0.1f);
    }

    public void RoleRun()
    {
        //奔跑
        if (runDir < 0)
            ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_RunLeft);//奔跑状态
        else
            ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_RunRight);//奔跑状态
    }
    public void RoleDie()
    {
        //死亡
        ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_Dead);
    }

    public void RoleSlide()
    {
        //队友按Run时，队友左右方向快速闪一下
        if (runDir < 0)
            ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_SlideLeft);
        else
            ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_SlideRight);
    }

    public void RoleCrouch(bool _Crouch = true)
    {
        //蹲下
        if (_Crouch)
        {
            if (runDir < 0)
                ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_CrouchLeft);
            else
                ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_CrouchRight);
        }
        else
        {
            ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_Idle);
        }
    }

    /// <summary>
    /// Upper-body action with recovery, so UpState returns to 0 about 0.15 seconds later.
    /// </summary>
    public void RoleSwapWeapon()
    {
        //切换武器
        ChangeStateRecover(behave_Upstate, GameDefine.RoleActionType.E_SwapWeapon, true);
    }

    public void RoleFire(bool _fire)
    {
        // Whole-body codes set without recovery persist until another helper writes State, so
        // releasing fire must explicitly set Idle.
        if (_fire)
        {
            ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_Fire);
        }
        else
        {
            ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_Idle);

        }
    }

    public void RoleDead()
    {
        ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_Dead);
    }

    public void RoleIdle()
    {
        ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_Idle);
    }

    public void RoleGrenadesAim()
    {
        ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_GrenadesAim);
    }

    public void RoleGrenadesFire()
    {
        ChangeStateRecover(Behave_state, GameDefine.RoleActionType.E_GrenadesFire);
    }

    public void RoleReload()
    {
        // Restores full weight on layer 1 before the reload code is written to UpState.
        m_animator.SetLayerWeight(1, 1f);

        ChangeStateRecover(behave_Upstate, GameDefine.RoleActionType.E_Reload, true);
    }
    ////////////////////////////状态改变方法//////////////////////////////////
    void ChangeStateRecover(string _name, GameDefine.RoleActionType _state)
    {
        // Sets the code with no automatic return; it stays until the next write to that parameter.
        m_animator.SetInteger(_name, (int)_state);
    }
    /// <summary>
    /// 改变状态(_isRecover为ture时采用Idle状态直接回退,为false时手动回退
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_state"></param>
    /// <param name="_isRecover"></param>
    void ChangeStateRecover(string _name, GameDefine.RoleActionType _state, bool _isRecover)
    {
        // With _isRecover set, RecoverState later resets the parameter to 0; the coroutine is
        // started by name, so StopCoroutine("RecoverState") can cancel it.
        if (_isRecover)
        {
            m_animator.SetInteger(_name, (int)_state);
            StartCoroutine("RecoverState", _name);
        }
        else
        {
            m_animator.SetInteger(_name, (int)_state);
        }
    }
    /// <summary>
    /// Counts down 0.15 seconds of frame time, one frame per iteration: at 60 frames per second
    /// deltaTime is about 0.0167, so roughly nine frames pass before the reset.
    /// </summary>
    IEnumerator RecoverState(string _name)
    {
        //间隔0.15秒
        for (float tim = 0.15f; tim > 0.0f; tim -= Time.deltaTime)
        {
            yield return null;
        }
        // Writes 0 to the same parameter whatever code it holds by then, so a later action set
        // during the wait is cleared as well.
        m_animator.SetInteger(_name, 0);
    }

    public void ChangeClip()
    {
        // Wraps the current controller so that one clip can be swapped without changing the
        // controller asset; the clip named "die_stand" is replaced by newClip.
        AnimatorOverrideController animatorOverrideController = new AnimatorOverrideController();
        animatorOverrideController.runtimeAnimatorController = m_animator.runtimeAnimatorController;
        animatorOverrideController["die_stand"] = newClip;
        // Assigning the override makes the Animator use it; calling again wraps whatever
        // controller is current, including an earlier override.
        m_animator.runtimeAnimatorController = animatorOverrideController;
    }
    //////////////////////动画事件/////////////////////////////////////
    public virtual void AniEventStandEnd() { }
    //扔手雷
    public virtual void AniGrenadeFire() { }
    public virtual void AniEventFireEnd() { }
    public virtual void AniEventSucessEnd() { }
    public virtual void AniEventDieEnd() { }
    public virtual void AniEventSwapEnd() { }
    public virtual void AniEventCrouchEnd() { }
    public virtual void AniEventThrowEnd() { }

    public virtual void ThrowGrenades() //投掷手雷
    {

    }
    ///////////////////////辅助方法/////////////////////////////////////////
    public virtual void Controll()
    {
        // Holding A marks the role as arrived; the flag clears on release.
        if (Input.GetKeyDown("a"))
            m_IsArrived = true;
        else if (Input.GetKeyUp("a"))
            m_IsArrived = false;

        // Pressing S enters grenade aim and releasing it throws.
        if (Input.GetKeyDown("s"))
            RoleGrenadesAim();
        else if (Input.GetKeyUp("s"))
            RoleGrenadesFire();

        if (Input.GetButtonDown("Fire1"))
        {
        }

        if (Input.GetKeyDown("space"))
            RoleCrouch();
        else if (Input.GetKeyUp("space"))
            RoleCrouch(false);

        // Pressing F sets m_IsShoot and fires; releasing F returns State to Idle but leaves
        // m_IsShoot true until K is pressed.
        if (Input.GetKeyDown("f"))
        {
            m_IsShoot = true;
            RoleFire(true);
        }
        else if (Input.GetKeyUp("f"))
            RoleFire(false);

        if (Input.GetKeyDown("k"))
            m_IsShoot = false;

        if (Input.GetKeyDown("r"))
            RoleReload();

        // Each press of C applies the die_stand clip override from ChangeClip.
        if (Input.GetKeyDown("c"))
        {
            ChangeClip();
        }
        else if (Input.GetKeyUp("c"))
        {

        }
        // Holding D marks the role dead for GetIsDead only; it does not play the death animation.
        if (Input.GetKeyDown("d"))
            m_IsDead = true;
        else if (Input.GetKeyUp("d"))
            m_IsDead = false;
    }

}
