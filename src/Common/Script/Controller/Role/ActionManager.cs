/*
 * Drives one role's actions from global events. Init builds a fixed list of BaseAction objects
 * that share the role's Animator and RoleController, then registers handlers on the global event
 * bus. Events carrying this role's ID are queued in m_EventList. On each frame, Update ticks every
 * action and checks the oldest queued event against the parallel lists in StateData (event,
 * current action, condition, target action). That check decides which active actions end or break
 * and which target action receives the event, and one event is removed from the queue per frame.
 * Animator callbacks (the Ani* methods) feed events back into the same bus, and the BaseAction
 * subclasses after ActionManager implement the individual actions.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

/// <summary>
/// 角色控制类
/// 角色行为列表
/// </summary>
public class ActionManager : MonoBehaviour {

    /// <summary>
    /// 动画机
    /// </summary>
    public Animator m_animator;
    /// <summary>
    /// 角色行为中变动的部分
    /// </summary>
    private ActionFire m_actFire;
    /// <summary>
    /// Each concrete action below is also stored in m_ActionList, and only that list drives Update,
    /// transitions and lookup by action type.
    /// </summary>
    private ActionIdle m_actIdle;
    private ActionGrendeAim m_actGrendeAim;
    private ActionGrendeFire m_actGrendeFire;
    private ActionRun m_actRun;
    private ActionSlide m_actSlide;
    private ActionCrouch m_actCrouch;
    private ActionDead m_actDead;
    private ActionReload m_actReload;
    private ActionRPGAim m_actRPGAim;
    private ActionRPGFire m_actRPGFire;
    private ActionSwap m_actSwap;
    private ActionVictory m_actVictory;
    private ActionUpIdle m_actUpIdle;
    private ActionUpEmpty m_actUpEmpty;
    private ActionCall m_ActionCall;
    private ActionSkill m_ActionSkill;
    private ActionSceneRun m_ActionSceneRun;
    private ActionRunSimple m_ActionRunSimple;
    /// <summary>
    /// Master list filled in Init. Its order sets the order in which actions are ticked and checked
    /// in Update, so a rejecting action early in the list stops later ones from being ticked that
    /// frame.
    /// </summary>
    private List<BaseAction> m_ActionList = new List<BaseAction>();
    /// <summary>
    /// Copied into every action during Init, which runs in Awake, so it must already hold its final
    /// value then; later changes are not passed on to the actions.
    /// </summary>
    public int m_RoleID;
    public RoleController m_RoleController;
    /// <summary>
    /// Result of the last CheckList in Update. When false, the frame's transitions are skipped. It
    /// keeps its old value on frames with no queued event.
    /// </summary>
    public bool m_AllowAct = true;

    /// <summary>
    /// Mirrors the head of m_EventList, or Event_Empty when the queue is empty; CheckList and
    /// ActList compare against it.
    /// </summary>
    public GameDefine.ActionEvent m_EventID;
    private bool m_IsFire;

    /// <summary>
    /// FIFO queue of events for this role. EventReceve appends and Update removes one from the
    /// front per frame.
    /// </summary>
    private List<GameDefine.ActionEvent> m_EventList = new List<GameDefine.ActionEvent>();
    /// <summary>
    /// Parallel per-frame lists rebuilt in Update: ActionIndexList[i] is a row index into the
    /// StateData lists and ActionList[i] is the active action that row applies to.
    /// </summary>
    private List<int> ActionIndexList = new List<int>();
    private List<BaseAction> ActionList = new List<BaseAction>();

    /// <summary>
    /// 若为false 则不进行复活
    /// </summary>
    private bool m_reborn=true;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        // Because Init runs from Awake, every new ActionManager clears the shared game-over flag,
        // which re-enables EventReceve and the reload and call-end callbacks.
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        m_animator = this.GetComponent<Animator>();
        m_RoleController = this.GetComponent<RoleController>();

        // All actions share this one Animator, so their parameter writes ("State", "UpState",
        // "Dir") act on the same controller.
        m_actFire = new ActionFire(m_animator);
        m_actIdle = new ActionIdle(m_animator);
        m_actGrendeAim = new ActionGrendeAim(m_animator);
        m_actGrendeFire = new ActionGrendeFire(m_animator);
        m_actRun = new ActionRun(m_animator);
        m_actSlide= new ActionSlide(m_animator);
        m_actCrouch = new ActionCrouch(m_animator);
        m_actDead= new ActionDead(m_animator);
        m_actReload= new ActionReload(m_animator);
        m_actRPGAim= new ActionRPGAim(m_animator);
        m_actRPGFire= new ActionRPGFire(m_animator);
        m_actSwap = new ActionSwap(m_animator);
        m_actVictory = new ActionVictory(m_animator);
        m_actUpIdle = new ActionUpIdle(m_animator);
        m_ActionCall = new ActionCall(m_animator);
        m_ActionSkill = new ActionSkill(m_animator);
        m_ActionSceneRun = new ActionSceneRun(m_animator);      
        m_ActionRunSimple = new ActionRunSimple(m_animator);

        // These two get the controller before the loop below assigns it to all actions, because
        // OnStart runs on them first and may need it.
        m_actUpIdle.m_RoleController = m_RoleController;
        m_actIdle.m_RoleController = m_RoleController;

        m_actUpIdle.OnStart();
        m_actIdle.OnStart();

        // The order added here is the tick and check order used by Update.
        m_ActionList.Add(m_actIdle);
        m_ActionList.Add(m_actFire);
        m_ActionList.Add(m_actGrendeAim);
        m_ActionList.Add(m_actGrendeFire);
        m_ActionList.Add(m_actRun);
        m_ActionList.Add(m_actSlide);
        m_ActionList.Add(m_actCrouch);
        m_ActionList.Add(m_actDead);
        m_ActionList.Add(m_actReload);
        m_ActionList.Add(m_actRPGAim);
        m_ActionList.Add(m_actRPGFire);
        m_ActionList.Add(m_actSwap);
        m_ActionList.Add(m_actVictory);
        m_ActionList.Add(m_actUpIdle);
        m_ActionList.Add(m_ActionCall);
        m_ActionList.Add(m_ActionSkill);
        m_ActionList.Add(m_ActionSceneRun);
        m_ActionList.Add(m_ActionRunSimple);

        for(int i=0;i<m_ActionList.Count;i++)
        {
            // Each action stores the role ID as an ObscuredInt and compares it with incoming event
            // IDs.
            m_ActionList[i].m_RoleID = (ObscuredInt)m_RoleID;
            m_ActionList[i].m_RoleController = this.m_RoleController;
        }
        // The same EventReceve handles both ACTIONEVENT and UPACTIONEVENT, so both buses feed the
        // one queue.
        RegisterAll1();
        m_reborn = true;
    }

    public void RegisterAll1()
    {
        vp_GlobalEvent<float,int>.Register(EventName.ROLEACTIONDIR, this.EventSetRoleDir);
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Register(EventName.ACTIONEVENT, this.EventReceve);
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Register(EventName.UPACTIONEVENT, this.EventReceve);
        vp_GlobalEvent.Register(EventName.NO_REBORN, this.NoReborn);
        vp_GlobalEvent.Register(EventName.COUNTDOWNEND, this.PveDelayReborn);
    }
    void OnDestroy()
    {
        // Mirrors RegisterAll1 handler for handler, so the global event tables stop pointing at
        // this destroyed component. Each action then gets its own teardown.
        UnregisterAll();
        for (int i = 0; i < m_ActionList.Count; i++)
        {
            m_ActionList[i].OnDestory();
        }
    }

    private void EventSetRoleDir(float _dir,int _roleID)
    {
        // Global events reach every role, so only the one matching m_RoleID updates this Animator.
        if(_roleID==m_RoleID)
        {
            m_animator.SetFloat("Dir", _dir);
        }
    }

    private void UnregisterAll()
    {
        vp_GlobalEvent<float, int>.Unregister(EventName.ROLEACTIONDIR, this.EventSetRoleDir);
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Unregister(EventName.ACTIONEVENT, this.EventReceve);
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Unregister(EventName.UPACTIONEVENT, this.EventReceve);
        vp_GlobalEvent.Unregister(EventName.NO_REBORN, this.NoReborn);
        vp_GlobalEvent.Unregister(EventName.COUNTDOWNEND, this.PveDelayReborn);
    }
    

    void Start()
    {
        
    }

    #region AniEvent

    void AniGrenadeFireEnd()
    {
        // Layer 0 is the base layer; crouch is sent only if the grenade-fire tree is still the
        // current state there when the callback fires.
        if(m_animator.GetCurrentAnimatorStateInfo(0).IsName("FireGrenadeTree"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
        }
    }

    void AniEventAimBegin()
    {

    }

    void AniEventFireBegin()
    {
        m_animator.SetFloat("FireSpeed", 4);
    }

    void AniEventCrouchBegin()
    {

    }
    void AniEventReloadBegin()
    {

    }
    void AniEventReloadEnd()
    {

    }

    void AniAvatarCallEnd()
    {
        // Skipped after game over; EventReceve would drop the event in that case anyway.
        if(!PlayerDataManager.GetInstance().m_IsGameOver)
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
        }
    }

    void AniEventRPGAimEnd()
    {
        // Opens the RPG aim action to graceful C_NO/C_Allow transitions, which ActList refuses
        // while m_IsCanChange is false.
        m_actRPGAim.m_IsCanChange = true;
    }

    void AniEventRPGFireEnd()
    {

    }
    public virtual void AniEventStandEnd()
    {

    }

    public void AniGrenadeAimEnd()
    {

    }
    public virtual void AniGrenadeFire()      
    {

    }

    public void GrenadeThrowOut()
    {
        // Same gate as above, for the grenade-fire action once the grenade leaves the hand.
        m_actGrendeFire.m_IsCanChange = true;
    }

    public virtual void AniEventFireEnd()
    {

    }

    public virtual void AniEventSucessEnd()
    {
        vp_GlobalEvent.Send(EventName.POPSUCESSBOARD);
    }

    #endregion

    private void NoReborn()
    {
        // Cleared for the rest of this component's life; only Init sets it back to true.
        m_reborn=false;
    }

    public virtual void AniEventDieEnd()
    {
        // Robot, PUBG and BossCLG modes do nothing here on death.
        if(!GlobalLevelData.Instance.IsRobotMode()
            && !GlobalLevelData.Instance.IsPUBG()&& !GlobalLevelData.Instance.IsBossCLG())
        {
            // Example: with m_DeadNum 1, the first death lowers it to 0 and shows a revive popup;
            // the next death ends the battle.
            if (m_reborn && m_RoleController.m_DeadNum > 0)
            {
                m_RoleController.m_DeadNum--;

                if (GlobalLevelData.Instance.IsBase())
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PVPRebon, true);
                }
                else
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ReBorn, true);
                }
            }
            else
            {
                PlayerDataManager.GetInstance().BattleOver();
                // In golden mode the battle still ends, but no fail board is shown.
                if (!GlobalLevelData.Instance.IsGolden())
                {
                    vp_GlobalEvent.Send(EventName.POPFAILBOARD);
                }
            }
        }
    }

    public virtual void AniEventSwapEnd()
    {
        // Returns the upper-body layer to idle when the swap animation finishes.
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_UpIdle, m_RoleID);
    }

    public virtual void AniEventCrouchEnd()
    {
       
    }

    public virtual void AniEventThrowEnd()
    {

    }

    public virtual void ThrowGrenades()
    {

    }

    void Update()
    {
        if(m_RoleID == 11 && FunctionSwitch.m_isDebug)
        {
            Controll();  
        }

        // With no queued event, actions are only ticked and no transition is checked.
        if (m_EventID == GameDefine.ActionEvent.Event_Empty)
        {
            for (int i = 0; i < m_ActionList.Count; i++)
            {
                m_ActionList[i].Update();
            }
            return;
        }

        // Each action is ticked, and each active one is checked against the current event. The
        // first rejection stops the loop, so later actions miss their tick this frame.
        for (int i = 0; i < m_ActionList.Count; i++)
        {
            m_ActionList[i].Update();
            if(m_ActionList[i].m_Act)
            {
                m_AllowAct = CheckList(m_ActionList[i]);
                if (!m_AllowAct)
                {
                    break;
                }
            }
        }

        if(m_AllowAct)
        {
            // Collects every StateData row that applies to an active action, then resolves them in
            // list order.
            ActionList.Clear();
            ActionIndexList.Clear();
            for (int i = 0; i < m_ActionList.Count; i++)
            {
                if (m_ActionList[i].m_Act)
                {
                    ActList(m_ActionList[i]);
                }
            }
            ActList();
        }

        // The head event is removed whether it was accepted or rejected, so a rejected event is
        // dropped and not retried. The next one becomes current on the following frame.
        if(m_EventList.Count>0)
        {
            m_EventList.RemoveAt(0);
            if (m_EventList.Count > 0)
            {
                m_EventID = m_EventList[0];
            }
            else
            {
                m_EventID = GameDefine.ActionEvent.Event_Empty;
            }
        }
    }

    /// <summary>
    /// 事件触发 进行判定 
    /// </summary>
    /// <param name="_eventID"></param>
    /// <param name="_roleID"></param>
    public void EventReceve(GameDefine.ActionEvent _eventID,int _roleID)
    {
        if(PlayerDataManager.GetInstance().m_IsGameOver)
        {
            return;
        }

        // Only events for this role are queued; m_EventID is re-read from index 0 so it stays on
        // the oldest unprocessed event.
        if(_roleID ==m_RoleID)
        {
            m_EventList.Add(_eventID);
            m_EventID = m_EventList[0];
        }
    }

    /// <summary>
    /// 检查全部的状态 如果当前动作满足该动作的触发 则触发 如果打断不在动作列表中的动作 则动作无法被触发
    /// </summary>
    /// <param name="_Action"></param>
    /// <returns></returns>
    public bool CheckList(BaseAction _Action)
    {
        // The first row whose event and current-action columns match decides: condition 0 rejects
        // and any other value allows. With no matching row the event is allowed. Example: if a row
        // lists (current event, this action) with condition 0, the event is blocked while this
        // action is active.
        for (int i = 0; i < StateData.GetInstance().m_EventList.Count; i++)
        {
            if (StateData.GetInstance().m_EventList[i] == (int)m_EventID && StateData.GetInstance().m_ActionList[i] == (int)_Action.m_ActionType)
            {
                if ((int)StateData.GetInstance().m_ConditionIDList[i] == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }         
            }
        }
        return true;    
    }

    /// <summary>
    /// 对于满足收到指定的当前动作的所有行为进行添加
    /// </summary>
    /// <param name="_Action"></param>
    public void ActList(BaseAction _Action)
    {
        // Unlike CheckList, this adds every matching row, so one action can contribute several
        // rows and appear several times in ActionList.
        for (int i = 0; i < StateData.GetInstance().m_EventList.Count; i++)
        {
            if (StateData.GetInstance().m_EventList[i] == (int)m_EventID && StateData.GetInstance().m_ActionList[i] == (int)_Action.m_ActionType)
            {
                ActionIndexList.Add(i);
                ActionList.Add(_Action);
            }
        }
    }

    /// <summary>
    /// 解析列表
    /// </summary>
    public void ActList()
    {
        // Rows are resolved in collection order. The C_NO and C_Allow cases end the action
        // gracefully only if its m_IsCanChange is set, and otherwise abandon the remaining rows.
        // C_Force and C_Break interrupt it unconditionally, and C_Reject abandons the rest. A
        // condition value matched by no case falls through and still triggers the target action.
        for(int i=0;i<ActionIndexList.Count;i++)
        {
            int index = ActionIndexList[i];
            switch (StateData.GetInstance().m_ConditionIDList[index])
            {
                case GameDefine.ConditiopnID.C_NO:
                    if (ActionList[i].m_IsCanChange)
                    {
                        ActionList[i].OnEnd(GameDefine.ActionEndType.T_End);
                    }
                    else
                    {
                        return;
                    }                 
                    break;
                case GameDefine.ConditiopnID.C_Force:
                    ActionList[i].OnEnd(GameDefine.ActionEndType.T_Break);
                    break;
                case GameDefine.ConditiopnID.C_Allow:
                    if (ActionList[i].m_IsCanChange)
                    {
                        ActionList[i].OnEnd(GameDefine.ActionEndType.T_End);
                    }
                    else
                    {
                        return;
                    }   
                    break;
                case GameDefine.ConditiopnID.C_Break:
                    ActionList[i].OnEnd(GameDefine.ActionEndType.T_Break);
                    break;
                case GameDefine.ConditiopnID.C_Reject:
                    return;
            }
            // The row's target action type from m_EndActionList receives the event once the
            // current action has been ended or broken.
            ActByActionID(StateData.GetInstance().m_EndActionList[index]);
        }
    }

    public void ActByActionID(GameDefine.RoleActionType _actionID)
    {
        // Every action whose type matches is notified, not only the first one.
        for (int i = 0; i < m_ActionList.Count; i++)
        {
            if (m_ActionList[i].m_ActionType == _actionID)
            {
                m_ActionList[i].EventActionReceve(_actionID, m_RoleID);
            }
        }
    }

    /// <summary>
    /// 只供测试用
    /// </summary>
    public virtual void Controll()
    {
        // Keyboard test harness: each key sends one action or UI event for this role. It runs from
        // Update only when the debug switch is on and the role ID matches.
        if (Input.GetKeyDown("a"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Run, m_RoleID);
        }
        if (Input.GetKeyDown("c"))
        {
            LeaseWeaponData leasedata = WeaponDataManager.instance.GetMaxCeWithLeaseWeapon();
            if (leasedata != null)
            {
                int m_WeaponID = WeaponStarManager.Instance.GetWeaponID(leasedata.wpnStarID) * 1000 + 40; ;
                int weaponstar = WeaponStarManager.Instance.GetWeaponStar(leasedata.wpnStarID);
                vp_GlobalEvent<int, int, int>.Send(EventName.SENDGUIDEAWARD, 1, m_WeaponID, weaponstar);
            }
            else
            {
                vp_GlobalEvent<int, int, int>.Send(EventName.SENDGUIDEAWARD, 1, 1106040, 3);
            }
        }
        if (Input.GetKeyDown("d"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
        }
        if (Input.GetKeyUp("e"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Idle, m_RoleID);
        }
        if (Input.GetKeyDown("f"))
        {
            // Pressing F sends one fire event through a zero-delay timer on UPACTIONEVENT. While
            // the key is held, fire is also sent on ACTIONEVENT every frame until it is released.
            SendMessageDelay(GameDefine.ActionEvent.Event_Fire, 0f);
            m_IsFire = true;
        }
        else if (Input.GetKeyUp("f"))
        {
            m_IsFire = false;
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Idle, m_RoleID);
        }
        if (m_IsFire)
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Fire, m_RoleID);
        }
        if (Input.GetKeyDown("g"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_GrendeAim, m_RoleID);
        }
        if (Input.GetKeyDown("h"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_SceneRun, m_RoleID);
        }
        if (Input.GetKeyDown("j"))
        {
            GameObject effect = Resources.Load("effect/GoldEffect3D") as GameObject;
            effect = Instantiate(effect, this.gameObject.transform.position + this.transform.up * 5f, this.gameObject.transform.rotation) as GameObject;
        }
        if (Input.GetKeyDown("m"))
        {
            BattleUIManager.Instance.ShowTips("z_zuanshi", "获得xxxx  X5");
        }
        if (Input.GetKeyUp("n"))
        {
            vp_GlobalEvent.Send(EventName.NEWLEVEL);
        }
        if (Input.GetKeyUp("o"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, m_RoleID);
        }
        if (Input.GetKeyUp("p"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Reborn, m_RoleID);
        }
        if (Input.GetKeyUp("q"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_Swap, m_RoleID);
        }
        if (Input.GetKeyDown("r"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_RPGAim, m_RoleID);
        }
        if (Input.GetKeyDown("s"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Slide, m_RoleID);
        }
        if (Input.GetKeyDown("t"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_RPGFire, m_RoleID);
        }
        if (Input.GetKeyUp("u"))
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SCENECHANGE, 2);
        }
        if (Input.GetKeyUp("v"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Victory, m_RoleID);
        }
        if (Input.GetKeyUp("w"))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_Reload, m_RoleID);
        }
        if (Input.GetKeyUp("x"))
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_CHECKENEMYISINSNAPER, "null");
        }
        if (Input.GetKeyUp("y"))
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_HIDEMASK, "HIDE MASK");
        }
        if (Input.GetKeyUp("z"))
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SHOWUIMASK, "SHOW MASK");
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_GrendeFire, m_RoleID);
        }
    }

    private void SendMessageDelay(GameDefine.ActionEvent _type, float _delay = 0.2f)
    {
        // Schedules SendMsg through TimerUtil after _delay seconds, passing the event as the timer
        // value.
        TimerUtil.In(_delay, SendMsg, _type);
    }

    private void SendMsg(object _value)
    {

        // The boxed event is unboxed through int before being turned back into the enum, then sent
        // on the upper-body bus for this role.
        GameDefine.ActionEvent action = (GameDefine.ActionEvent)(int)_value;
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, action, m_RoleID);
    }

    private void PveDelayReborn()
    {
        // Converts the countdown-end event into a RESURGENCE broadcast.
        vp_GlobalEvent.Send(EventName.RESURGENCE);
    }
}

public class ActionRPGAim : BaseAction
{
    public ActionRPGAim(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_RPG_Aim;
    }

    public override void ActionHandle()
    {
        // Hands the Animator parameter "State" and this action's type to the base helper.
        ChangeStateRecover("State", m_ActionType, false, 0.2f);
        // Graceful transitions stay blocked until AniEventRPGAimEnd sets this back to true; forced
        // and break conditions still apply.
        m_IsCanChange = false;
        m_RoleController.RPGAim();
        m_RoleController.CameraMoveFirst(1);
        vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, false);
        // Assist aim is off while aiming and is restored on both end and break.
        PlayerDataManager.GetInstance().SetIsAssistAim(false, false);
    }

    public override void Update()
    {
        
    }

    public override void ActionEndHandle()
    {
        PlayerDataManager.GetInstance().SetIsAssistAim(true, false);
    }

    public override void ActionBreakHandle()
    {
        // Interrupting the aim gives up the RPG, removes it and restores the weapon the role had
        // before. It also resets the change gate.
        vp_GlobalEvent.Send(EventName.RPG_GIVEUP);
        m_RoleController.DestoryRPG();
        m_RoleController.ChangeWeaponByCurID();
        m_IsCanChange = false;
        PlayerDataManager.GetInstance().SetIsAssistAim(true, false);
    }
}

public class ActionRPGFire : BaseAction
{
    public ActionRPGFire(Animator _animator)
    {
        m_animator = _animator;

        m_ActionType = GameDefine.RoleActionType.E_RPG_Fire;
    }

    public override void ActionHandle()
    {
        ChangeStateRecover("State", m_ActionType, false, 0.2f);
        
        m_RoleController.RPGFire();
    }

    public override void Update()
    {
        
    }

    public override void ActionEndHandle()
    {
        // The normal end and the break both remove the RPG and restore the previous weapon; only a
        // break also sends RPG_GIVEUP.
        m_RoleController.DestoryRPG();
        m_RoleController.ChangeWeaponByCurID();
    }

    public override void ActionBreakHandle()
    {
        vp_GlobalEvent.Send(EventName.RPG_GIVEUP);
        m_RoleController.DestoryRPG();
        m_RoleController.ChangeWeaponByCurID();
    }
}

public class ActionReload : BaseAction
{
    /// <summary>
    /// m_timeCount is a 5-second timeout reset by each reload. m_IsActUI makes sure the bullet UI
    /// event is sent once per reload cycle. m_RecoverTime is the recover delay passed to the base
    /// helper.
    /// </summary>
    private float m_ReloadCount;
    private float m_timeCount;
    private AnimatorStateInfo m_aniInfo;
    private bool m_IsActUI = true;
    private float m_RecoverTime = 1f;

    public ActionReload(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_Reload;
		m_timeCount = 5;
		m_ReloadCount = -1f;
    }

    public override void OnStart()
    {
        // Marks the action active and starts a reload at once, without waiting for a transition.
        m_Act = true;
        ActionHandle();
    }

    public override void ActionHandle()
    {
        // A positive return from Reload doubles the recover delay: 2 seconds instead of 1.
        m_ReloadCount = m_RoleController.Reload();
        if (m_ReloadCount > 0)
        {
            m_RecoverTime = 2f;
        }
        else
        {
            m_RecoverTime = 1f;
        }
		
        // A negative direction picks the ReloadRight animation on the "UpState" layer, and any
        // other value picks ReloadLeft.
        if (GetDir() < 0f)
        {
            ChangeStateRecover("UpState", GameDefine.RoleActionType.E_ReloadRight, true, m_RecoverTime);
        }
        else
        {
            ChangeStateRecover("UpState", GameDefine.RoleActionType.E_ReloadLeft, true, m_RecoverTime);
        }

		m_timeCount = 5;
        if (m_IsActUI)
        {
            // Sent only on the first reload after the flag was rearmed by CheckReload,
            // ActionEndHandle or ActionBreakHandle.
            vp_GlobalEvent<int>.Send(EventName.UIADDBULLET, m_RoleController.m_ReloadType);
            m_IsActUI = false;
        }
    }

    public override void StateRecover(object _value)
    {
        // Unless the game is over, the recover callback completes the reload through CheckReload.
        if (!PlayerDataManager.GetInstance().m_IsGameOver)
        {
            CheckReload();
        }
    }

    public override void EventUpReceve(GameDefine.ActionEvent _eventID, int _roleID)
    {

        // While active, this action records upper-body events meant for its role.
        if (_roleID == (int)m_RoleID && m_Act)
        {
            m_EventID = _eventID;
        }
    }

    /// <summary>
    /// Body-layer events are ignored by reload.
    /// </summary>
    public override void EventReceve(GameDefine.ActionEvent _eventID, int _roleID)
    {
    }

    public override void Update()
    {
        if (m_Act)
        {
            // Once the 5-second timeout runs out, UpIdle is sent every frame until the action is
            // no longer active or a new reload resets the timer.
            m_timeCount -= Time.deltaTime;
            if (m_timeCount < 0)
            {
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_UpIdle, (int)m_RoleID);
            }
        }
        
        m_aniInfo = m_animator.GetCurrentAnimatorStateInfo(1);
        if (m_aniInfo.IsName("ReloadRight") || m_aniInfo.IsName("ReloadLeft"))
        {
            if (m_animator.GetInteger("UpState") !=(int) GameDefine.RoleActionType.E_ReloadRight && 
                m_animator.GetInteger("UpState") != (int)GameDefine.RoleActionType.E_ReloadLeft)
            {
            }
        }
        
    }
    
  
    public void CheckReload()
    {
        // Completes a reload: the upper layer returns to idle, the controller's reload timer is
        // reset and the UI event is rearmed.
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_UpIdle, (int)m_RoleID);
        m_RoleController.ReloadTimeReset();
        m_IsActUI = true;
    }
    public override void ActionEndHandle()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_UpIdle, (int)m_RoleID);
        // Cancels pending "StateRecover" timers so that a late recover cannot run CheckReload
        // after the reload has already ended. The break handler below does the same.
        TimerUtil.CancelAll("StateRecover");
        m_ReloadCount = 0;
        m_IsActUI = true;
    }

    public override void ActionBreakHandle()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_UpIdle, (int)m_RoleID);
        TimerUtil.CancelAll("StateRecover");
        m_ReloadCount = 0;
        m_IsActUI = true;
    }
}


public class ActionRun : BaseAction
{
    public ActionRun(Animator _animator)
    {
        m_animator = _animator;

        m_ActionType = GameDefine.RoleActionType.E_Run;
    }

    public override void ActionHandle()
    {
        // The sign of m_DirMove chooses the controller's move call, and the sign of GetDir chooses
        // the animation and UI event. Example: GetDir -0.5 plays E_RunLeft and sends UILEFTMOVE,
        // while 0 plays E_SceneRun with no UI event.
        if (m_RoleController.m_DirMove > 0)
        {
            m_RoleController.RightMoveAct();
        }
        else if (m_RoleController.m_DirMove < 0)
        {
            m_RoleController.LeftMoveAct();
        }
        else
        {
            m_RoleController.MoveAct();
        }

        if (GetDir() < 0f)
        {
            ChangeStateRecover("State", GameDefine.RoleActionType.E_RunLeft, false, 0.2f);
            vp_GlobalEvent.Send(EventName.UILEFTMOVE);        
        }
        else if (GetDir() > 0f)
        {
            vp_GlobalEvent.Send(EventName.UIRIGHTMOVE);
            ChangeStateRecover("State", GameDefine.RoleActionType.E_RunRight, false, 0.2f);
        }
        else
        {
            ChangeStateRecover("State", GameDefine.RoleActionType.E_SceneRun, false, 0.2f);
        }

        // On every path the agent-move event, the third-person camera and RunByDirection follow.
        vp_GlobalEvent.Send(EventName.AGENTMOVE);

        m_RoleController.CameraMoveThird();

        m_RoleController.RunByDirection();
    }

    public override void Update()
    {
       
    }
}


public class ActionRunSimple : BaseAction
{
    public ActionRunSimple(Animator _animator)
    {
        m_animator = _animator;

        m_ActionType = GameDefine.RoleActionType.E_RunForward;
    }

    public override void ActionHandle()
    {       
        // Only switches the animation; the role is not moved and the camera is not changed.
        ChangeStateRecover("State", GameDefine.RoleActionType.E_SceneRun, false, 0.2f);
    }
   
}

public class ActionSceneRun : BaseAction
{
    public ActionSceneRun(Animator _animator)
    {
        m_animator = _animator;

        m_ActionType = GameDefine.RoleActionType.E_SceneRun;
    }

    public override void ActionHandle()
    {
		// In base, PVE, PUBG and Golden1 modes the scene run only plays the animation and shows
		// the UI mask, with no move-act call. Other modes mirror ActionRun but always use the
		// E_SceneRun animation; only the UI events follow the direction.
		if(GlobalLevelData.Instance.IsBase()||GlobalLevelData.Instance.IsPve()||
            GlobalLevelData.Instance.IsPUBG()
            ||GlobalLevelData.Instance.CurModeType==EN_MODETYPE.E_Golden1
            )
		{
			ChangeStateRecover("State", GameDefine.RoleActionType.E_SceneRun, false, 0.2f);
            vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SHOWUIMASK, "SHOW MASK");
		}
		else{
			if (m_RoleController.m_DirMove > 0)
			{
			    m_RoleController.RightMoveAct();
			}
			else if (m_RoleController.m_DirMove < 0)
			{
			    m_RoleController.LeftMoveAct();
			}
			else
			{
			    m_RoleController.MoveAct();
			}

			if (GetDir() < 0f)
			{
			    ChangeStateRecover("State", GameDefine.RoleActionType.E_SceneRun, false, 0.2f);
			    vp_GlobalEvent.Send(EventName.UILEFTMOVE);        
			}
			else if (GetDir() > 0f)
			{
			    vp_GlobalEvent.Send(EventName.UIRIGHTMOVE);
			    ChangeStateRecover("State", GameDefine.RoleActionType.E_SceneRun, false, 0.2f);
			}
			else
			{
			    ChangeStateRecover("State", GameDefine.RoleActionType.E_SceneRun, false, 0.2f);
			}
		}
		// Shared by both branches: agent move, third-person camera and RunByDirection.
		vp_GlobalEvent.Send(EventName.AGENTMOVE);
        m_RoleController.CameraMoveThird();

        m_RoleController.RunByDirection();
    }

    public override void ActionEndHandle()
    {
    }

    public override void ActionBreakHandle()
    {
          
    }
}

public class ActionSkill : BaseAction
{
    public ActionSkill(Animator _animator)
    {
        m_animator = _animator;
        m_ActionType = GameDefine.RoleActionType.E_SkillRelease;
    }
    private bool m_IsCount = false;
    /// <summary>
    /// Default skill length of 2 seconds. SetSkillTime replaces it with the configured duration
    /// only for LightAttack and SplitBullet.
    /// </summary>
    private float m_counttime = 2.0f;
    public override void ActionHandle()
    {
        ChangeStateRecover("State", GameDefine.RoleActionType.E_SkillRelease, false, 0.2f);
        m_counttime = 2.0f;
        m_IsCount = true;
        SetSkillTime();
        // The release message goes out 0.25 seconds after the skill animation starts.
        TimerUtil.In(0.25F, this.DelaySendMSG);
    }

    private void DelaySendMSG()
    {
        vp_GlobalEvent.Send("SkillReleaseMSG");
    }

    public override void ActionEndHandle()
    {
        // A normal end tears down the laser attack and breaks the skill, while an interrupt only
        // breaks it; both return the camera to third person.
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SKILLDESTORYLASERATTACK, "State");
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_BREAKSKILL, "State");
        m_RoleController.CameraMoveThird();
    }

    public override void ActionBreakHandle()
    {
        m_RoleController.CameraMoveThird();
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_BREAKSKILL, "State");
    }
    public override void Update()
    {
        if (m_IsCount)
        {
            m_counttime -= Time.deltaTime;
            // When the countdown expires, a forced crouch is sent once, and m_IsCount stays false
            // until the next ActionHandle.
            if (m_counttime <= 0)
            {
                m_IsCount = false;

                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_ForceCrouch, (int)m_RoleID);
            }
        }
    }

    private void SetSkillTime()
    {
        // Without skill info the default 2-second duration stays and the camera is left unchanged.
        if (m_RoleController.m_PlayerData.m_skillinfo==null)
            return;
        switch (m_RoleController.m_PlayerData.m_skillinfo.m_skill_type)
        {
            case GameDefine.SkillType.E_LightAttack:
                m_counttime = m_RoleController.m_PlayerData.m_skillinfo.m_skill_duration;
                // LightAttack, BloodSucking and Chainlightning switch the camera to first person
                // with argument 0; SplitBullet only changes the duration.
                m_RoleController.CameraMoveFirst(0);
                break;
            case GameDefine.SkillType.E_SplitBullet:
                m_counttime = m_RoleController.m_PlayerData.m_skillinfo.m_skill_duration;
                break;
            case GameDefine.SkillType.E_BloodSucking:
                m_RoleController.CameraMoveFirst(0);
                break;
            case GameDefine.SkillType.E_Chainlightning:
                m_RoleController.CameraMoveFirst(0);
                break;
        }
    }

}
