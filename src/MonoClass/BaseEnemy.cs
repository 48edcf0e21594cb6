/*
 * Drives a non-monster character's Animator by cross-fading to clips looked up in
 * GameDefine.m_ActionDir by action type. Awake caches the transform, sets the facing to 1 and
 * calls the virtual RegisterAll hook, while Start fetches the Animator, so any use of m_animator
 * must come after Start. Update calls the virtual Controll each frame. Public Role* methods choose
 * a clip and some of them record the action in m_RoleActionType so that a repeated call is
 * skipped, while the Get* and CheckIsArrived methods expose state to a behaviour tree.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敌人的动作类，该敌人主要是指非怪物类游戏角色，包括商人，科学家，管理员等
/// </summary>
public class BaseEnemy : MonoBehaviour
{
    public Transform m_transform;
    //角色面向
    protected float runDir;

    //动画组件
    protected Animator m_animator;

    #region [行为树绑定][动画 层]
    public int m_RoleID;
    public bool m_IsDead;
    public bool m_IsShoot;
    public bool m_IsArrived;

    /// <summary>
    /// Only RoleActbyType, RoleRun, RoleSlide, RoleCrouch and RoleIdle write this field; the other
    /// Role* methods cross-fade without updating it, so it can differ from the clip actually
    /// playing.
    /// </summary>
    public GameDefine.RoleActionType m_RoleActionType;

    /// <summary>
    /// Name of the Animator integer parameter that GetRoleState reads.
    /// </summary>
    protected string Behave_state = "State";
    protected string behave_Upstate = "UpState";

    #endregion

    /// <summary>
    /// Subclass hooks; RegisterAll runs in Awake, before Start has fetched the Animator, so an
    /// override must not touch m_animator.
    /// </summary>
    public virtual void RegisterAll() { }
    public virtual void UnregisterAll() { }

    void Awake()
	{
        m_transform = transform;
        // RoleRun, RoleSlide and RoleCrouch pick their Right variants for any runDir of zero or
        // more and their Left variants below zero.
        runDir = 1;

        //初始化事件注册绑定
        RegisterAll();
    }

    void OnDestroy()
    {
        UnregisterAll();
    }
     
    void Start ()
	{
        //拿角色的当前动画管理器
        m_animator = GetComponent<Animator>();
        // Puts Animator layer index 1 at full weight; RoleReload sets it again before each reload.
        m_animator.SetLayerWeight(1, 1); 

    }

    void Update ()
    {
        Controll();

    }


    /// <summary>
    /// 绑定行为树中的角色动作状态值
    /// </summary>
    public int GetRoleState()
    {
        return m_animator.GetInteger(Behave_state);
    }


    public float GetTargetDis()
    {
        // A fixed distance of 10 is returned, whatever the target.
        return 10;
    }

    public bool GetIsShoot()
    {
        return m_IsShoot;
    }


    /// <summary>
    /// Compares only the horizontal x/z position of the Animator's transform with the target and
    /// ignores height: self at (0, 5, 0) and target (0.6, 0, 0.6) are about 0.85 apart, under 1, so
    /// the flag is set. The method only ever sets m_IsArrived to true, so once set it keeps
    /// returning true until other code clears the field.
    /// </summary>
    public bool CheckIsArrived(Vector3 _target)
    {
        Vector2 m_selfPos;
        Vector2 m_targetPos;

        Vector3 m_pos = m_animator.transform.position;
        m_selfPos = new Vector2(m_pos.x, m_animator.transform.position.z);

        m_targetPos = new Vector2(_target.x, _target.z);

        if (Vector2.Distance(m_selfPos, m_targetPos) < 1)
        {
            m_IsArrived = true;
        }

        return m_IsArrived;
    }




    public bool GetIsDead()
    {
        return m_IsDead;
    }


    #region 新动作系统[设置角色 动作接口]
    /// <summary>
    /// Passing the action type already recorded does nothing, so the current clip is not restarted.
    /// </summary>
    public void RoleActbyType(GameDefine.RoleActionType _RoleActionType)
    {
        if (m_RoleActionType != _RoleActionType)
        {
            m_RoleActionType = _RoleActionType; 
            ChangeStateRecover(m_RoleActionType);
        }
    }

    public void RoleWalk()
    {
        m_animator.CrossFade("movecover", 0.1f);//临时工作动作
    }

    /// <summary>
    /// Returns early if either run direction is already recorded, so repeated calls do not restart
    /// the cross-fade.
    /// </summary>
    public void RoleRun()
    {
        if (m_RoleActionType == GameDefine.RoleActionType.E_RunLeft || m_RoleActionType == GameDefine.RoleActionType.E_RunRight)
            return;

        if (runDir < 0)
        {
            ChangeStateRecover(GameDefine.RoleActionType.E_RunLeft);
            m_RoleActionType = GameDefine.RoleActionType.E_RunLeft;
        }
        else
        {
            ChangeStateRecover(GameDefine.RoleActionType.E_RunRight);
            m_RoleActionType = GameDefine.RoleActionType.E_RunRight;
        }
    }

    public void RoleDie()
    {
        ChangeStateRecover(GameDefine.RoleActionType.E_Dead);
    }

    public void RoleSlide()
    {
        if (m_RoleActionType == GameDefine.RoleActionType.E_SlideLeft || m_RoleActionType == GameDefine.RoleActionType.E_SlideRight)
            return;
        if (runDir < 0)
        {
            ChangeStateRecover(GameDefine.RoleActionType.E_SlideLeft);
            m_RoleActionType = GameDefine.RoleActionType.E_SlideLeft;
        }
        else
        {
            ChangeStateRecover(GameDefine.RoleActionType.E_SlideRight);
            m_RoleActionType = GameDefine.RoleActionType.E_SlideRight;

        }

    }
    /// <summary>
    /// With _Crouch true the role crouches toward runDir unless it is already crouching either way;
    /// with false it always cross-fades to idle and records E_Idle.
    /// </summary>
    public void RoleCrouch(bool _Crouch = true)
    {
        if (_Crouch && (m_RoleActionType == GameDefine.RoleActionType.E_CrouchLeft || m_RoleActionType == GameDefine.RoleActionType.E_CrouchRight))
            return;
        if (_Crouch)
        {
            if (runDir < 0)
            {
                ChangeStateRecover(GameDefine.RoleActionType.E_CrouchLeft);
                m_RoleActionType = GameDefine.RoleActionType.E_CrouchLeft;
            }
            else
            {
                ChangeStateRecover(GameDefine.RoleActionType.E_CrouchRight);
                m_RoleActionType = GameDefine.RoleActionType.E_CrouchRight;
            }
        }
        else
        {
            ChangeStateRecover(GameDefine.RoleActionType.E_Idle);
            m_RoleActionType = GameDefine.RoleActionType.E_Idle;
        }

    }


    /// <summary>
    /// Plays the swap clip, then the RecoverState coroutine cross-fades to the E_UpIdle clip about
    /// 0.15 seconds later.
    /// </summary>
    public void RoleSwapWeapon()
    {
        //先交换再恢复idle状态
        ChangeStateRecover(GameDefine.RoleActionType.E_SwapWeapon, 0.1f, GameDefine.RoleActionType.E_UpIdle, true);

    }

    public void RoleFire(bool _fire)
    {
        if (_fire)
        {
            ChangeStateRecover(GameDefine.RoleActionType.E_Fire);
        }
        else
        {
            ChangeStateRecover(GameDefine.RoleActionType.E_Idle);
        }
    }


    public void RoleDead()
    {
        ChangeStateRecover(GameDefine.RoleActionType.E_Dead);
    }


    public void RoleIdle()
    {
        if (m_RoleActionType == GameDefine.RoleActionType.E_Idle)
        {
            return;
        }
        ChangeStateRecover(GameDefine.RoleActionType.E_Idle);
        m_RoleActionType = GameDefine.RoleActionType.E_Idle;
    }


    public void RoleGrenadesAim()
    {
        ChangeStateRecover(GameDefine.RoleActionType.E_GrenadesAim);

    }

    public void RoleGrenadesFire()
    {
        ChangeStateRecover(GameDefine.RoleActionType.E_GrenadesFire);
    }

    public void RoleReload()
    {
        m_animator.SetLayerWeight(1, 1);
        // A negative runDir selects E_ReloadRight and any other value selects E_ReloadLeft, the
        // reverse of the run, slide and crouch mapping.
        if (runDir < 0)
        {
            ChangeStateRecover(GameDefine.RoleActionType.E_ReloadRight);
        }
        else
        {
            ChangeStateRecover(GameDefine.RoleActionType.E_ReloadLeft);
        }

    }




    #region RoleBaseAction


    /// <summary>
    /// Looks up the clip name for the action type in GameDefine.m_ActionDir and cross-fades to it
    /// over _time seconds, 0.1 by default.
    /// </summary>
    void ChangeStateRecover(GameDefine.RoleActionType _roleActionType, float _time = 0.1f)
    {
        m_animator.CrossFade(GameDefine.m_ActionDir[_roleActionType], _time);
    }


    /// <summary>
    /// With _isRecover true it also starts RecoverState to return later to the clip of
    /// _RecoverAction; with false it acts like the two-argument overload.
    /// </summary>
    void ChangeStateRecover(GameDefine.RoleActionType _roleActionType, float _time, GameDefine.RoleActionType _RecoverAction, bool _isRecover)
    {
        if (_isRecover)
        {
            m_animator.CrossFade(GameDefine.m_ActionDir[_roleActionType], _time);
            // The string form of StartCoroutine hands the recovery clip name to the coroutine as
            // its single argument.
            StartCoroutine("RecoverState", GameDefine.m_ActionDir[_RecoverAction]);
        }
        else
        {
            m_animator.CrossFade(GameDefine.m_ActionDir[_roleActionType], _time);
        }
    }

    IEnumerator RecoverState(string _name)
    {
        // Waits at least 0.15 seconds of scaled frame time, one frame per iteration; at 60 fps
        // deltaTime is about 0.0167, so the loop lasts about 9 frames.
        for (float tim = 0.15f; tim > 0; tim -= Time.deltaTime)
        {
            yield return null;
        }
        // Cross-fades to the recovery clip over 0.1 seconds, whatever other clip was started
        // during the wait.
        m_animator.CrossFade(_name, 0.1f);
    }
    #endregion

    #endregion

    #region  AnimEvent 动画事件

    //换武器
    public void ChangeClip()
    {

    }

    void AniGrenadeFireEnd()
    {

    }

    //瞄准音效
    void AniEventAimBegin()
    {

    }

    //射击音效
    void AniEventFireBegin()
    {


    }
    //射击音效
    void AniGrenadeAimEnd()
    {


    }

    //下蹲音效 
    void AniEventCrouchBegin()
    {

    }

    //换弹夹音效
    void AniEventReloadBegin()
    {

    }
    //射击音效结束
    void AniEventRPGFireEnd()
    {

    }
    /// <summary>
    /// 站立循环动作结束，切换动作
    /// </summary>
    public virtual void AniEventStandEnd()
    {


    }

    /// <summary>
    /// 射击结束
    /// </summary>
    public virtual void AniGrenadeFire()
    {

    }

    /// <summary>
    /// 射击结束
    /// </summary>
    public virtual void AniEventFireEnd()
    {


    }
    /// <summary>
    /// 成功结束
    /// </summary>
    public virtual void AniEventSucessEnd()
    {


    }

    /// <summary>
    /// 角色死亡结束
    /// </summary>
    public virtual void AniEventDieEnd()
    {


    }

    /// <summary>
    /// 换武器结束
    /// </summary>
    public virtual void AniEventSwapEnd()
    {


    }
    /// <summary>
    /// 下蹲结束
    /// </summary>
    public virtual void AniEventCrouchEnd()
    {


    }

    /// <summary>
    /// 使用投掷物
    /// </summary>
    public virtual void AniEventThrowEnd()
    {


    }

    //特殊处理状态[敌人管理类处理]
    public virtual void ThrowGrenades()
    {

    }



    /// <summary>
    /// 控制方法
    /// </summary>
    public virtual void Controll()
    {
        // Runs every frame from Update; ChangeClip is called only on the frame the c key goes
        // down, and releasing it does nothing here.
        if (Input.GetKeyDown("c"))
        {
            ChangeClip();
        }
        else if (Input.GetKeyUp("c"))
        {

        }
    }
    #endregion
}
