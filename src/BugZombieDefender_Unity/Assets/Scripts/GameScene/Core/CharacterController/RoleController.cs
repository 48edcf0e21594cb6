/*
 * Drives the player character in battle: it loads and equips weapons from PlayerData, moves the
 * role between cover points supplied by CoversManager, and turns global events into animation
 * action events. Awake runs Init, which prepares data, equips the starting weapon and registers
 * the event handlers that OnDestroy later unregisters. Each frame Update advances cover running
 * and orientation while the role is alive, and FixedUpdate smooths turning toward a target point.
 * Gun changes share one gun object parented to the right hand and one reused path builder, while
 * grenades and the RPG hide that gun and afterwards restore the hero's current weapon.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

public class RoleController : MonoBehaviour {

    private UnityEngine.GameObject GrenadesPrefab;
    private UnityEngine.GameObject RPGPrefab;
    private AddBulletButtonPress bullet;
    /// <summary>
    /// Local euler angles captured in Start; UpdatePlayer adds offsets to them in first-person
    /// view, and GameSucessHandle restores them.
    /// </summary>
    private Vector3 m_limitOrgAngles;
    /// <summary>
    /// World point a grenade is thrown toward, stored by GrenadeFire(Vector3) from the
    /// GETSIGHTPOINT query and read by ThrowGrenades.
    /// </summary>
    private Vector3 m_GrenadeFireTarget;
    /// <summary>
    /// Height offset passed with every grenade throw; Init sets it to (0, 3, 0).
    /// </summary>
    private Vector3 m_GrenadeHight;
    /// <summary>
    /// Per-hero angle offset loaded in Init and added in first-person view only while RunDir is 1.
    /// </summary>
    private Vector3 m_RightAngles;
    public PlayerData m_PlayerData;
    /// <summary>
    /// Set to -1 by left moves and the first-cover run, 1 by right moves, and 0 by the center,
    /// random and back-to-original cover runs.
    /// </summary>
    public int m_DirMove = -1;                         //run hand Position
    /// <summary>
    /// True while the role is settled at a cover; the left and right move handlers do nothing while
    /// it is false, and reachTarget sets it back to true.
    /// </summary>
    public bool m_IsReachEnd = true;
    public bool m_IsReload_Done = true;
    public CoversManager m_coversManager;
    public CannonsManager m_cannonManager;
    private UnityEngine.GameObject m_rightHand;
    private UnityEngine.GameObject m_leftHand;
    private UnityEngine.GameObject m_playerGun;
    private ActionManager m_ActionManager;
    /// <summary>
    /// Backing field of RunDir; GrenadeAim and GrenadeFire write it directly, which skips the
    /// CoversManager update and the direction event that the property setter performs.
    /// </summary>
    private int runDir = 1;
    /// <summary>
    /// True from the start of a scene, center or random cover run until the first arrival; while
    /// true, FixedUpdate keeps turning the role toward its target.
    /// </summary>
    protected bool m_IsFirstTarget = true;
    public int m_ReloadType = 0;
    protected UnityEngine.NavMeshAgent agent;

    /// <summary>
    /// Cover entry the role is currently heading to, taken from CoversManager.getNextItem.
    /// </summary>
    private CoversManager.CoverPointEntry m_Nextitem = new CoversManager.CoverPointEntry();
    /// <summary>
    /// Scratch entry refreshed each frame in UpdateRunToTarget from the target position and stop
    /// flag held in PlayerData.
    /// </summary>
    private CoversManager.CoverPointEntry m_Curitem = new CoversManager.CoverPointEntry();
    private Vector3 m_relativePos = Vector3.zero;
    private Vector3 m_RotatetargettPosition = Vector3.zero;
    private bool m_arrived = false;
    /// <summary>
    /// Yaw added to the look-at rotation in FixedUpdate; every cover run resets it to 0.
    /// </summary>
    private float m_RunAngleOffset = 0;
    public CurWeapon m_curweapon;
    /// <summary>
    /// Reused builder for resource paths of the form "items/" + model name; each user appends to it
    /// and must clear it afterwards or the next path would be concatenated onto the old one.
    /// </summary>
    private StringBuilder m_weaponPath;
    public bool m_IsGameOver = false;
    /// <summary>
    /// Guards against throwing twice: InitGrenades clears it, and AniGrenadeFire and
    /// DestoryGrenades set it.
    /// </summary>
    public bool m_IsThrowDone = false;
    protected AudioSource m_Audio;
    /// <summary>
    /// Set when RoleRunToTarget starts a cover change and cleared in RunStateRecover; the RUNSTATE
    /// query returns it.
    /// </summary>
    public bool m_IsChangeCover = false;
    /// <summary>
    /// True while the role is moving to m_PlayerData.m_TargetPos; it pauses UpdatePlayer's
    /// orientation and makes RoleRunToTarget return early.
    /// </summary>
    public bool IsRunToTarget = false;

    protected bool IsFirstTarget
    {
        get { return m_IsFirstTarget; }
        set { m_IsFirstTarget = value; }
    }

    /// <summary>
    /// Set only by RunToOriginalCover and cleared on arrival; while true, FixedUpdate keeps turning
    /// the role.
    /// </summary>
    private bool IsRunBack { get; set; }
    /// <summary>
    /// run direction 
    /// </summary>
    public int RunDir
    {
        get
        {
            return runDir;
        }
        // Keeps the cover manager's run direction in step and announces the new direction, as a
        // float, on ROLEACTIONDIR with this role's ID.
        set
        {
            runDir = value;
            m_coversManager.RunDir = runDir;
            vp_GlobalEvent<float, int>.Send(EventName.ROLEACTIONDIR, runDir, m_RoleID);
        }
    }

    protected UnityEngine.Animator m_animator;
    /// <summary>
    /// Sent with every action event so receivers can tell which role acts; Init sets it to 11 and
    /// compares it with m_PlayerControllerID.
    /// </summary>
    public int m_RoleID = 11;
    public int m_PlayerControllerID = 11;
    /// <summary>
    /// Cover index the role is leaving; it is released in RoleRunToTarget and range-checked before
    /// chaining in UpdateRunToTarget.
    /// </summary>
    public int curIndex = 0;
    /// <summary>
    /// Weapon slot for the parameterless SwapWeapon, written by the SWAPWEAPON event through
    /// SetChangeWeaponPos.
    /// </summary>
    private int m_SwapPos = 0;
    /// <summary>
    /// Reload counter set to the weapon's reload speed and lowered by 3 on each Reload call.
    /// </summary>
    public float m_ReloadCount;
    public bool m_IsCanFire = false;
    /// <summary>
    /// Set in Init to 2 in base levels and 5 in all other levels.
    /// </summary>
    public int m_DeadNum = 0;

    /// <summary>
    /// Written in UpdateRunToTarget with the target's XZ position, then read by AniEventRPGFireEnd.
    /// </summary>
    private Vector2 m_CurPosition;
    /// <summary>
    /// Written in UpdateRunToTarget with the animator's XZ position, then read by
    /// AniEventRPGFireEnd.
    /// </summary>
    private Vector2 m_TargetPosition;
    /// <summary>
    /// 镜头控制器
    /// </summary>
    public FPSCameraController CameraController;



    /// <summary>
    /// 角色差值转向
    /// </summary>
    private bool m_IsSmoothRotate = false;

    /// <summary>
    /// 差值角色转身的目标值
    /// </summary>
    private Quaternion m_targetRotation;

    /// <summary>
    /// Set to 1 by EventGameSucess so a later Resurgence plays the victory action; Resurgence and
    /// GameSucessHandle set it back to 0.
    /// </summary>
    private int m_SucessState = 0;

    /// <summary>
    /// Seconds spent in a run animation while not running to a target; UpdateRunToTarget forces a
    /// run toward the target once it reaches 6.
    /// </summary>
    private float m_countRunTime = 0f;

    private void Awake()
    {
        // Init runs in Awake so that data, the weapon and event handlers are ready before any
        // other object's Start sends events to this role.
        Init();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    void Init()
    {
        // GameBegin runs first because the P_playerData, P_weaponData and P_itemData read below
        // come from the same manager.
        PlayerDataManager.GetInstance().GameBegin();
        m_RoleID = 11;
        m_PlayerControllerID = 11;
        // Must be found before any weapon change, because ChangeWeaponByID calls
        // CameraController.ChangeWeapon.
        CameraController = GameObject.Find("Main Camera").GetComponent<FPSCameraController>();
        m_animator = GetComponent<Animator>();
        m_coversManager = GetComponent<CoversManager>();
        m_cannonManager = GetComponent<CannonsManager>();
        m_GrenadeHight = new Vector3(0, 3f, 0);
        m_RightAngles = HeroData.GetHeroRightAngle(SaveManager.Instance.LoadRole());
        m_weaponPath = new StringBuilder();

        // A PlayerData assigned in the inspector is kept; otherwise the one on this object is
        // used.
        if (m_PlayerData == null)
        {
            m_PlayerData = transform.GetComponent<PlayerData>();
        }

        m_curweapon = CurWeapon.E_Gun;

        // PlayerData must be filled before the weapon code below reads P_weapondata and
        // WeaponData.
        m_PlayerData.initAll(PlayerDataManager.GetInstance().P_playerData, PlayerDataManager.GetInstance().P_weaponData, PlayerDataManager.GetInstance().P_itemData);
        m_IsGameOver = false;

        m_Audio = GetComponent<AudioSource>();

        // Both hands are located before equipping, since ChangeWeaponByID parents the new gun to
        // m_rightHand.
        m_rightHand = gameObject.transform.GetComponentInChildren<RightHand>().gameObject;
        m_leftHand = gameObject.transform.GetComponentInChildren<LeftHand>().gameObject;

        // The gun already under the role becomes m_playerGun so the first weapon change destroys
        // and replaces it.
        m_playerGun = gameObject.transform.GetComponentInChildren<PlayerGun>().gameObject;
        // In golden mode the table's wpn_type chooses the start weapon: -1 or any unlisted value
        // keeps the hero's current weapon, 0 equips the weapon and star from the table into slot
        // 0, and 1, 2 or 3 equip slot 1, 2 or 0 respectively.
        if (GlobalLevelData.Instance.IsGolden())
        {
            int _gMode = golden_mode.Instance().getIntById(((int)GlobalLevelData.Instance.CurModeType).ToString(), "wpn_type");
            switch (_gMode)
            {
                case -1:
                    {
                        ChangeWeaponByCurID();
                    }
                    break;
                case 0:
                    {
                        int _wpnId = golden_mode.Instance().getIntById(((int)GlobalLevelData.Instance.CurModeType).ToString(), "wpn_ID");
                        m_PlayerData.P_weapondata[0].m_weaponID = _wpnId;
                        m_PlayerData.P_weapondata[0].m_weaponStar = golden_mode.Instance().getIntById(((int)GlobalLevelData.Instance.CurModeType).ToString(), "wpn_star");
                        ChangeWeaponByID(_wpnId, m_PlayerData.P_weapondata[0].m_weaponStar);
                    }
                    break;
                case 1:
                    {
                        // An empty slot only logs a warning, leaving the gun found in the
                        // hierarchy in the hand.
                        if (m_PlayerData.P_weapondata[1].m_weaponID > 0)
                        {
                            ChangeWeaponByID(m_PlayerData.P_weapondata[1].m_weaponID, m_PlayerData.P_weapondata[1].m_weaponStar);
                        }
                        else
                        {
                            LogSystem.Logger.LogWarning("snap weapon is null");
                        }
                    }
                    break;
                case 2:
                    {
                        if (m_PlayerData.P_weapondata[2].m_weaponID > 0)
                        {
                            ChangeWeaponByID(m_PlayerData.P_weapondata[2].m_weaponID, m_PlayerData.P_weapondata[2].m_weaponStar);
                        }
                        else
                        {
                            LogSystem.Logger.LogWarning("jiguanqiang weapon is null");
                        }
                    }
                    break;
                case 3:
                    {
                        if (m_PlayerData.P_weapondata[0].m_weaponID > 0)
                        {
                            ChangeWeaponByID(m_PlayerData.P_weapondata[0].m_weaponID, m_PlayerData.P_weapondata[0].m_weaponStar);
                        }
                        else
                        {
                            LogSystem.Logger.LogWarning("tujiqiang weapon is null");
                        }
                    }
                    break;
                default:
                    ChangeWeaponByCurID();
                    break;
            }
        }
        else
        {
            ChangeWeaponByCurID();
        }
        // Handlers are registered after the weapon is equipped; the matching unregister runs in
        // OnDestroy.
        RegisterAll1();
        if (GlobalLevelData.Instance.IsPve())
        {
            // In PVE the first player team entry records this role's slot-0 weapon ID as a string.
            PveManager.Instance.PlayerTeam[0].m_weaponID = m_PlayerData.P_weapondata[0].m_weaponID.ToString();
        }
        for (int i = 1; i <= 3; i++)
        {
            GameStatistics.setOnlyUseWeapon(i, true);
        }

        // Leaves a Ride state in place; any other state becomes GamePlay.
        ReBornToNormal();
        PopUiManager.GetInstance().m_exeLv = (int)m_PlayerData.P_playerdata.m_level;

        if (GlobalLevelData.Instance.IsBase())
        {
            m_DeadNum = 2;
        }
        else
        {
            m_DeadNum = 5;
        }
        // A positive counter is reset so LevelStartReach can grant the timed weapon again in this
        // scene.
        if (TimedWpnMgr.TimedWpnLoadTime > 0)
        {
            TimedWpnMgr.TimedWpnLoadTime = 0;
        }

        if (GlobalLevelData.Instance.IsBossCLG())
        {
            // Boss challenge levels cache the first child as the player body; heroes whose
            // resource ID is not "4" also cache the second and third children as hair and face.
            BossCLGGameMgr.Instance.AddToCache("Player", transform.GetChild(0).gameObject);
            int _selectRoleInt = SaveManager.Instance.LoadRole();
            if (HeroData.GetHeroResourceId(_selectRoleInt) != "4")
            {
                BossCLGGameMgr.Instance.AddToCache("Player_hair", transform.GetChild(1).gameObject);
                BossCLGGameMgr.Instance.AddToCache("Player_face", transform.GetChild(2).gameObject);
            }
        }
    }

    private void Start()
    {
        // Captured in Start, after Init has equipped the weapon, and used as the base for
        // first-person orientation.
        m_limitOrgAngles = transform.localEulerAngles;
        m_ActionManager = GetComponent<ActionManager>();
        // The NavMeshAgent comes from the PlayerRootController on the object named "Player";
        // UpdateRunToTarget checks whether it is active.
        var s = GameObject.Find("Player").GetComponent<PlayerRootController>();
        agent = s.agent;
        InitSkillData();

        if (GlobalLevelData.Instance.IsStory() || GlobalLevelData.Instance.IsInfinite())
        {
            // In story and infinite levels a drone is created only when the saved drone value is
            // nonzero, and that value is passed with the create message.
            if (SaveManager.Instance.CurDrone() != 0)
            {
                vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_CREATE_PLAYERUAC, SaveManager.Instance.CurDrone());
            }
        }
    }

    /// <summary>
    /// Only calls the empty InitActionClip.
    /// </summary>
    private void InitSkillData()
    {
        InitActionClip();
    }

    private void InitActionClip()
    {
    }

    /// <summary>
    /// set covers run speed 
    /// </summary>
    private void SetCovers()
    {
        // Runs on NEWLEVEL: pending "RemoveShock" timers are cancelled and the shock is removed at
        // once so touch input is enabled before the level's opening run.
        TimerUtil.CancelAll("RemoveShock");
        RemoveShock();
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_ForceCrouch, m_RoleID);
        // Covers are added before choosing a run, because every run path reads cover indices and
        // positions from m_coversManager.
        m_coversManager.AddSceneCovers();
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            m_cannonManager.AddSceneCannons();
        }
        // Robot mode picks a random cover and, in PVE, also sends a scene-run action; boss
        // challenge levels run to the center cover; all other levels run to the first cover.
        if (GlobalLevelData.Instance.IsRobotMode())
        {
            if (GlobalLevelData.Instance.IsPve())
            {
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_SceneRun, m_RoleID);
            }
            RunToRandomCover();
        }
        else if(GlobalLevelData.Instance.IsBossCLG())
        {
            RunToCenterCover();
        }
        else
        {
            RunToFirstCover();
        }
      
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing moves or turns once the game is over or the hero has no HP left.
        if (!m_IsGameOver && m_PlayerData.Hero_CurHP > 0)
        {
            // Cover running is updated before orientation, so an arrival this frame lets
            // UpdatePlayer orient the role in the same frame.
            UpdateRunToTarget();
            UpdatePlayer();
        }
    }

    private void UpdatePlayer()
    {
        // While running, orientation is left to FixedUpdate's smooth turn.
        if (IsRunToTarget)
        {
            return;
        }
        // In first-person view the angles are the captured start angles plus the player's current
        // aim angles, plus the hero's right-angle offset only when RunDir is 1.
        if (m_PlayerData.m_IsFirst)
        {
            if (RunDir == 1)
            {
                transform.localEulerAngles = m_limitOrgAngles + m_PlayerData.m_cureentOrAngles + m_RightAngles;
            }
            else
            {
                transform.localEulerAngles = m_limitOrgAngles + m_PlayerData.m_cureentOrAngles;
            }
        } else
        {
            // Outside first-person view the role faces the cover's angles with yaw turned by 180
            // degrees, for example a cover yaw of 90 gives a role yaw of 270.
            transform.eulerAngles = new Vector3(m_PlayerData.m_TarAngle.x,m_PlayerData.m_TarAngle.y+180,m_PlayerData.m_TarAngle.z);
        }
    }

    private void EventReachTarget()
    {
        // Ends the run at once when the role was not settled at a cover or the animator's State
        // parameter shows skill release, avatar skill or death.
        if (!m_IsReachEnd || m_animator.GetInteger("State") == (int)GameDefine.RoleActionType.E_SkillRelease || m_animator.GetInteger("State") == (int)GameDefine.RoleActionType.E_AvatarSkill || m_animator.GetInteger("State") == (int)GameDefine.RoleActionType.E_Dead)
        {
            IsRunToTarget = false;
            reachTarget();
        }
    }

    /// <summary>
    /// 角色达到终点
    /// </summary>
    public void reachTarget()
    {
        // Marks the role as settled, then runs the arrival steps in RunStateRecover.
        m_IsReachEnd = true;
        RunStateRecover();
    }
    private void delayReach()
    {
        vp_GlobalEvent<int>.Send("GUIDE_START", 4);
    }

    /// <summary>
    /// 关卡开始达到后执行的函数
    /// </summary>
    private void LevelStartReach()
    {
        // The timed weapon is granted in story levels when the counter is 0, level 15 of mode
        // group 1 is unlocked and the player level is at least 10 or debug is on; the counter is
        // raised inside the 0.2-second callback.
        if (GlobalLevelData.Instance.IsStory() && TimedWpnMgr.TimedWpnLoadTime == 0 && SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(15))
        {
            if (FunctionSwitch.m_isDebug || PlayerDataManager.GetInstance().GetPlayerLevel() >= 10)
            {
                TimerUtil.In(0.2f, () =>
                {
                    TimedWpnMgr.Instance.ChangeWeapon();
                    TimedWpnMgr.TimedWpnLoadTime++;
                });
            }
        }


        /** PUGB 继承枪械信息**/
        if (PUBGDataMag.Instance.PUBGInheritBool)
        {
            if (GlobalLevelData.Instance.IsPUBG())
            {
                // The PlayerData returned by GETPLAYERDATA has every weapon slot cleared, then the
                // last PUBG gun is given as a battle gun with star 1.
                var _tempPlayerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
                for (int i = 0; i < _tempPlayerData.P_weapondata.Length; i++)
                {
                    _tempPlayerData.P_weapondata[i].m_weaponID = 0;
                    _tempPlayerData.P_weapondata[i].m_UniqueID = 0;
                    _tempPlayerData.P_weapondata[i].m_owner = 0;
                    _tempPlayerData.P_weapondata[i].m_weaponStar = 0;
                }
                if (PUBGDataMag.Instance.MyPubgLastGunstruct.m_GunId!= 0)
                {
                    var police = GameObject.Find("Police").GetComponent<RoleController>();
                    // The battle gun ID is the stored gun ID times 1000 plus 1, so a stored ID of
                    // 12 gives 12001.
                    var currId = PUBGDataMag.Instance.MyPubgLastGunstruct.m_GunId * 1000 + 1;
                    police.SetBattleGun(PUBGDataMag.Instance.MyPubgLastGunstruct.m_GunId * 1000 + 1, 1);
                }
            }
            // Cleared even outside PUBG levels, so the inheritance is tried only on the first
            // arrival after it is set.
            PUBGDataMag.Instance.PUBGInheritBool = false;
        }
    }


    private void RunStateRecover()
    {
        // Clears the RUNSTATE flag set by RoleRunToTarget.
        m_IsChangeCover = false;
        // The first arrival sends ROTATETOCENTER with tag 2, which this class's
        // EventRotateToCenter ignores because it handles only tag 1, and PLAYER_FIRST_ARRIVED is
        // sent once because IsFirstTarget is cleared here.
        if (IsFirstTarget)
        {
            vp_GlobalEvent<int>.Send(EventName.ROTATETOCENTER, 2);
            IsFirstTarget = false;
            vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        }
        if (IsRunBack)
        {
            // Clearing IsRunBack lets FixedUpdate stop the smooth turn after its next step.
            IsRunBack = false;
        }
        AudioMusicManager.StopEffectByID("player_footstep1");
        LevelStartReach();
        // Every arrival ends in a crouch action and a PLAYARRIVE event.
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
        vp_GlobalEvent.Send(EventName.PLAYARRIVE);
    }



    /// <summary>
    /// RPG相关逻辑
    /// </summary>

    private void InitRPG()
    {
        // The RPG object is instantiated once at the right hand and reused; later aims only
        // reactivate it.
        if (RPGPrefab == null)
        {
            RPGPrefab = Instantiate(Resources.Load("items/RPG_Gun"), m_rightHand.transform.position, m_rightHand.transform.rotation) as UnityEngine.GameObject;
        }
        // While riding in a boss challenge its first child is cached as "RPGGun"; when not riding
        // that child is made active instead.
        if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
        {
            UnityEngine.GameObject _rpgGun = RPGPrefab.transform.GetChild(0).gameObject;
            BossCLGGameMgr.Instance.AddToCache("RPGGun", _rpgGun);
        }
        RPGPrefab.SetActive(true);

        if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState != GameDefine.E_GameState.E_Ride)
        {
            GameObject _rpgMesh = RPGPrefab.transform.GetChild(0).gameObject;
            _rpgMesh.SetActive(true);
        }

        var remoteForce = RPGPrefab.transform.GetComponent<RPGGun>();
        if (remoteForce != null)
        {
            // The RPG always uses the right hand, unlike grenades, whose hand depends on the
            // animator's Dir.
            remoteForce.initRPG(m_rightHand, DamageInfo.DamageType.PlayerExplosion, m_PlayerData.ItemData2, m_PlayerData);
        }
        else
        {
            LogSystem.Logger.LogError("get RPG Component failed!!");
        }
    }

    /// <summary>
    /// fire rpg 
    /// </summary>
    private void FireRPG()
    {
        if (RPGPrefab != null)
        {
            var remoteForce = RPGPrefab.transform.GetComponentInChildren<RPGGun>();
            if (remoteForce != null)
            {
                remoteForce.FireRPG(Vector3.zero);
                // Once fired, the hero's current weapon is re-equipped after 0.2 seconds.
                TimerUtil.In(0.2f, ChangeWeaponByCurID);

                // PVE and PVP decrease the RPG count of the first player team entry, and debug
                // builds refresh the debug panel; ride mode drops the cached "RPGGun".
                if (GlobalLevelData.Instance.IsPve())
                {
                    PveManager.Instance.PlayerTeam[0].m_rpgCount--;
                    if (FunctionSwitch.m_isDebug)
                    {
                        vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, PveManager.Instance.PlayerTeam[0]);
                    }
                }
                else if (GlobalLevelData.Instance.IsPvp())
                {
                    PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0].m_rpgCount--;
                    if (FunctionSwitch.m_isDebug)
                    {
                        vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0]);
                    }
                }
                else if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
                {
                    BossCLGGameMgr.Instance.RemoveFormCache("RPGGun");
                }
            }
            else
            {
                LogSystem.Logger.LogError("get RPG Component failed!!");
            }
        }
    }
    /// <summary>
    /// destory rpg component
    /// </summary>
    public void DestoryRPG()
    {
        // Does nothing when no RPG has been created or it has no RPGGun component.
        if (RPGPrefab != null)
        {
            RPGGun remoteForce = RPGPrefab.transform.GetComponentInChildren<RPGGun>();
            if (remoteForce != null)
            {
                remoteForce.RPGDestoryByCustom();
            }
        }
    }

    /// <summary>
    /// Grenade related logic
    /// </summary>
    /// <returns></returns>

    bool InitGrenades()
    {
        // Returns false when the loader or the instance is missing, so GrenadeAim can fall back to
        // the gun.
        if (ResoucesLoading.Instance == null)
        {
            LogSystem.Logger.LogError("ResoucesLoading.Instance is null !");
            return false;
        }
        GrenadesPrefab = ResoucesLoading.Instance.Instantiate(ResoucesLoading.PLAYERGRENADE, Vector3.zero, Quaternion.identity);
        if (GrenadesPrefab == null)
        {
            LogSystem.Logger.LogError("GrenadesPrefab init failed !");
            return false;
        }
        Grenades remoteForce = GrenadesPrefab.transform.GetComponent<Grenades>();
        // A new aim allows exactly one throw until AniGrenadeFire or DestoryGrenades sets the
        // flag.
        m_IsThrowDone = false;
        // The hand comes from EventGethand, which also rewrites RunDir from the animator's Dir
        // value.
        bool _intState = remoteForce.initGrenades(EventGethand(), DamageInfo.DamageType.PlayerExplosion, m_PlayerData.ItemData1, m_PlayerData);
        return _intState;
    }

    /// <summary>
    /// Fire the Grenades
    /// </summary>
    public void ThrowGrenades()
    {
        if (GrenadesPrefab != null)
        {
            // The weapon flag returns to gun before the throw, and the hero's current weapon is
            // re-equipped even when no grenade object exists.
            m_curweapon = CurWeapon.E_Gun;
            Grenades remoteForce = GrenadesPrefab.transform.GetComponent<Grenades>();
            // The grenade goes toward the point stored by GrenadeFire with the fixed height offset
            // from Init.
            remoteForce.ThrowGrenades(m_GrenadeFireTarget, m_GrenadeHight);

            // PVE and PVP decrease the grenade count of the first player team entry, with a debug
            // panel refresh in debug builds.
            if (GlobalLevelData.Instance.IsPve())
            {
                PveManager.Instance.PlayerTeam[0].m_grenadeCount--;
                if (FunctionSwitch.m_isDebug)
                {
                    vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, PveManager.Instance.PlayerTeam[0]);
                }
            }
            else if (GlobalLevelData.Instance.IsPvp())
            {
                PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0].m_grenadeCount--;
                if (FunctionSwitch.m_isDebug)
                {
                    vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam][0]);
                }
            }
        }
        ChangeWeaponByCurID();
    }
    /// <summary>
    /// Destory the Trajectory of Grenades
    /// </summary>
    public void DestoryGrenades()
    {
        if (GrenadesPrefab != null)
        {
            Grenades remoteForce = GrenadesPrefab.transform.GetComponent<Grenades>();
            if (remoteForce != null)
            {
                remoteForce.OnDestroyByCustom();
            }
        }
        // Set even with no grenade object, so a pending animation event cannot throw afterwards.
        m_IsThrowDone = true;
    }

    public bool CheckIsPlayRole()
    {
        // Init sets both IDs to 11, so this is true unless one of the public IDs is changed
        // elsewhere.
        if (m_RoleID == m_PlayerControllerID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// fire the correct Gun
    /// </summary>
    public void Shoot()
    {
        if (CheckIsPlayRole())
        {
            // The fire sound plays first; when time runs slower than 0.8 all effects are then
            // paused, including that sound.
            AudioMusicManager.Play3DEffectByID(m_PlayerData.WeaponData.sound_fire, this.audio);
            if (Time.timeScale < 0.8)
            {
                AudioMusicManager.PauseAllEffect();
            }
            CameraController.ShootFire();
        }
    }

    /// <summary>
    /// sniper aim corss hide ,shotgun aim glass
    /// </summary>
    public void ShowSniperAimCross()
    {
        if (m_PlayerData != null)
        {
            // Weapon type 2 is the sniper case: in first-person view the scope opens, the player
            // model hides and the sniper aim shows; otherwise the scope closes and the model
            // shows.
            if ((int)m_PlayerData.WeaponData.wpn_type == 2)
            {
                if (m_PlayerData.m_IsFirst)
                {
                    vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, true);
                    vp_GlobalEvent<bool>.Send(EventName.SHOWPLAYER, false);
                    vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, true);
                }
                else
                {
                    vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, false);
                    vp_GlobalEvent<bool>.Send(EventName.SHOWPLAYER, true);
                }
            }
            else
            {
                // Every other weapon type shows the model and hides both the scope and the sniper
                // aim.
                vp_GlobalEvent<bool>.Send(EventName.SHOWPLAYER, true);
                vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, false);
                vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, false);
            }
        }
    }

    /// <summary>
    /// camera Move to first ,because of only player has more render components 
    /// </summary>

    public void CameraMoveFirst(int _type = 0)
    {
        if (CheckIsPlayRole())
        {
            // When the camera is not yet first-person it always moves there; when it already is,
            // it moves again only for a nonzero type, showing the player first.
            if (!CameraController.IsFirst)
            {
                // A nonzero type is passed on to the camera and hides the sniper aim.
                if (_type != 0)
                {
                    CameraController.CameraMoveFirst(_type);
                    vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, false);
                }
                else
                {
                    CameraController.CameraMoveFirst();
                }
            }
            else
            {
                if (_type != 0)
                {
                    vp_GlobalEvent<bool>.Send(EventName.SHOWPLAYER, true);
                    CameraController.CameraMoveFirst(_type);
                    vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, false);
                }
            }
        }
    }
    /// <summary>
    /// hide sniper aim and gun aim
    /// </summary>
    public void CameraMoveThird()
    {
        if (CheckIsPlayRole())
        {
            // Resets the model, scope and sniper aim before the camera leaves first-person view.
            vp_GlobalEvent<bool>.Send(EventName.SHOWPLAYER, true);
            vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, false);
            vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, false);
            CameraController.CameraMoveThird();
        }
    }

    public void RegisterAll1()
    {
        // SWAPWEAPON has two handlers: SetChangeWeaponPos stores the slot and EventSwapWeapon
        // starts the swap action.
        vp_GlobalEvent<int>.Register(EventName.SWAPWEAPON, SetChangeWeaponPos);
        vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", EventMessageHandle);

        vp_GlobalEvent<bool>.Register(EventName.CROUCH, EventRoleCrouch);
        vp_GlobalEvent<int>.Register(EventName.RELOADCLIP, EventReloadClip);
        vp_GlobalEvent<bool>.Register(EventName.RELOADSPECIALCLIP, EventReloadSpecialClip);

        vp_GlobalEvent.Register(EventName.LEFTMOVE, EventLeftMove);
        vp_GlobalEvent.Register(EventName.RIGHTMOVE, EventRightMove);

        vp_GlobalEvent.Register(EventName.GRENADE_AIM, EventGrenadeAim);
        vp_GlobalEvent<Vector3>.Register(EventName.GRENADE_FIRE, EventGrenadeFire);
        vp_GlobalEvent.Register(EventName.GRENADE_GIVEUP, EventGrenadeGiveUp);

        vp_GlobalEvent<bool>.Register(EventName.OPENSNIPEGLASS, EventSniperFireAim);
        vp_GlobalEvent<bool>.Register(EventName.SHOWPLAYER, EventShowPlayer);

        vp_GlobalEvent.Register(EventName.FIRE, EventFire);
        vp_GlobalEvent.Register(EventName.FIREUP, EventFireUp);
        vp_GlobalEvent.Register(EventName.IDLE, EventIdle);
        // The Return registrations answer queries, so other objects can read run state, weapon,
        // player data, right hand and role state from this instance.
        vp_GlobalEventReturn<bool>.Register(EventName.RUNSTATE, EventRunState);
        vp_GlobalEvent<int>.Register(EventName.SWAPWEAPON, EventSwapWeapon);

        vp_GlobalEventReturn<int>.Register(EventName.WEAPONTYPE, GetWeaponType);
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, GetPlayerData);
        vp_GlobalEvent.Register(EventName.SKILLADDHP, EventSkillAddHp);
        vp_GlobalEvent.Register(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent.Register(EventName.GAMEFAIL_ROLEDEAD, EventRoleDead);

        vp_GlobalEvent.Register(EventName.RPG_AIM, EventRPGAim);
        vp_GlobalEvent.Register(EventName.RPG_FIRE, EventRPGFire);
        vp_GlobalEvent.Register(EventName.RPG_GIVEUP, EventRPGGiveUp);
        vp_GlobalEventReturn<UnityEngine.GameObject>.Register(EventName.RIGHTHAND, EventGethand);
        vp_GlobalEvent.Register(EventName.RESURGENCE, EventResurgence);
        vp_GlobalEvent<int, int, int>.Register(EventName.SENDGUIDEAWARD, EventGUIDEAWARD);
        vp_GlobalEvent.Register(EventName.REACHTARGET, EventReachTarget);

        // NEWLEVEL starts the opening cover run through SetCovers.
        vp_GlobalEvent.Register(EventName.NEWLEVEL, SetCovers);
        vp_GlobalEvent.Register(EventName.PLAYER_RANDOM_RUN, RunToRandomCover);
        vp_GlobalEvent<int>.Register(EventName.ROTATETOCENTER, EventRotateToCenter);
        vp_GlobalEvent.Register(EventName.RELEASSKILL, EventAvatarSkill);
        vp_GlobalEventReturn<GameDefine.RoleActionType>.Register(EventName.ROLESTATE, GetCurState);

        vp_GlobalEvent<int>.Register("GUIDE_STATE", GuideState);
        vp_GlobalEvent.Register(EventName.RUNBACK, RunToOriginalCover);
    }

    private void OnDestroy()
    {
        // Handlers are removed when the role is destroyed so the global events do not call into a
        // destroyed object.
        UnregisterAll1();
    }

    private void UnregisterAll1()
    {
        vp_GlobalEvent<int>.Unregister(EventName.SWAPWEAPON, SetChangeWeaponPos);
        vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", EventMessageHandle);

        vp_GlobalEvent<bool>.Unregister(EventName.CROUCH, EventRoleCrouch);
        vp_GlobalEvent<int>.Unregister(EventName.RELOADCLIP, EventReloadClip);
        vp_GlobalEvent<bool>.Unregister(EventName.RELOADSPECIALCLIP, EventReloadSpecialClip);

        vp_GlobalEvent.Unregister(EventName.LEFTMOVE, EventLeftMove);
        vp_GlobalEvent.Unregister(EventName.RIGHTMOVE, EventRightMove);

        vp_GlobalEvent<bool>.Unregister(EventName.OPENSNIPEGLASS, EventSniperFireAim);
        vp_GlobalEvent<bool>.Unregister(EventName.SHOWPLAYER, EventShowPlayer);

        vp_GlobalEvent.Unregister(EventName.FIRE, EventFire);
        vp_GlobalEvent.Unregister(EventName.FIREUP, EventFireUp);
        vp_GlobalEvent.Unregister(EventName.IDLE, EventIdle);

        vp_GlobalEvent.Unregister(EventName.GRENADE_AIM, EventGrenadeAim);
        vp_GlobalEvent<Vector3>.Unregister(EventName.GRENADE_FIRE, EventGrenadeFire);
        vp_GlobalEvent.Unregister(EventName.GRENADE_GIVEUP, EventGrenadeGiveUp);
        vp_GlobalEvent<int>.Unregister(EventName.SWAPWEAPON, EventSwapWeapon);
        vp_GlobalEventReturn<bool>.Unregister(EventName.RUNSTATE, EventRunState);

        vp_GlobalEventReturn<int>.Unregister(EventName.WEAPONTYPE, GetWeaponType);
        vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, GetPlayerData);
        vp_GlobalEvent.Unregister(EventName.SKILLADDHP, EventSkillAddHp);
        vp_GlobalEvent.Unregister(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent.Unregister(EventName.GAMEFAIL_ROLEDEAD, EventRoleDead);

        vp_GlobalEvent.Unregister(EventName.RPG_AIM, EventRPGAim);
        vp_GlobalEvent.Unregister(EventName.RPG_FIRE, EventRPGFire);
        vp_GlobalEvent.Unregister(EventName.RPG_GIVEUP, EventRPGGiveUp);
        vp_GlobalEventReturn<UnityEngine.GameObject>.Unregister(EventName.RIGHTHAND, EventGethand);
        vp_GlobalEvent.Unregister(EventName.RESURGENCE, EventResurgence);
        vp_GlobalEvent<int, int, int>.Unregister(EventName.SENDGUIDEAWARD, EventGUIDEAWARD);
        vp_GlobalEvent.Unregister(EventName.REACHTARGET, EventReachTarget);

        vp_GlobalEvent.Unregister(EventName.NEWLEVEL, SetCovers);
        vp_GlobalEvent.Unregister(EventName.PLAYER_RANDOM_RUN, RunToRandomCover);
        vp_GlobalEvent<int>.Unregister(EventName.ROTATETOCENTER, EventRotateToCenter);
        vp_GlobalEvent.Unregister(EventName.RELEASSKILL, EventAvatarSkill);
        vp_GlobalEventReturn<GameDefine.RoleActionType>.Unregister(EventName.ROLESTATE, GetCurState);

        vp_GlobalEvent<int>.Unregister("GUIDE_STATE", GuideState);
        vp_GlobalEvent.Unregister(EventName.RUNBACK, RunToOriginalCover);
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_SKILLRELEASECLICK:
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_SkillRelease, m_RoleID);
                break;
            case GameDefine.MessageType.MSG_SUCKINGBLOOD:
                // MSG_SUCKINGBLOOD carries an HP change; the argument must be a boxed int or the
                // cast throws.
                m_PlayerData.ChangeHp((int)_arg);
                break;
        }
    }

    /// <summary>
    /// Set the Change Weapon Position
    /// </summary>
    /// <param name="_pos"></param>
    private void SetChangeWeaponPos(int _pos)
    {
        // Read later by the parameterless SwapWeapon.
        m_SwapPos = _pos;
    }

    private int EventGetPlayerCurState()
    {
        return m_animator.GetInteger("State");
    }

    private void GuideState(int _step)
    {
        // Guide step 33 forces a crouch on the upper-body action channel; other steps are ignored.
        switch (_step)
        {
            case 33:
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_ForceCrouch, m_RoleID);
                break;
        }
    }

    /// <summary>
    /// Changing the Junior HP
    /// </summary>
    /// <param name="_value"></param>
    public virtual void ChangeHp(ObscuredInt _value)
    {
        m_PlayerData.ChangeHp(_value);
    }
    /// <summary>
    /// resurgence the Junior HP
    /// </summary>
    public virtual void Resurgence()
    {
        // Revival makes the hero invulnerable (E_God), cancels an active grenade or RPG, and later
        // returns to normal play through ReBornToNormal.
        m_PlayerData.ResurgenceInit();
        PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_God;
        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_Resurgence);
        vp_GlobalEvent.Send(EventName.GRENADE_GIVEUP);
        vp_GlobalEvent<bool>.Send(EventName.UIHPEFEECT, false);
        EventRPGGiveUp();
        m_IsReachEnd = true;
        AudioMusicManager.ClearPool();
        // After a boss challenge ruin the role runs to a random cover and invulnerability lasts 6
        // seconds instead of 3.
        if (GlobalLevelData.Instance.IsBossCLG() && BossCLGGameMgr.Instance.IsRuin)
        {
            vp_GlobalEvent.Send(EventName.PLAYER_RANDOM_RUN);
            BossCLGGameMgr.Instance.IsRuin = false;
            TimerUtil.In(6.0f, ReBornToNormal);
        }
        else
        {
            TimerUtil.In(3.0f, ReBornToNormal);
        }
      

        // A victory reached before revival is replayed; otherwise the role runs when more than
        // 1.55 units from its target and crouches when closer.
        if (m_SucessState == 1)
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Victory, m_RoleID);
            m_SucessState = 0;
        }
        else
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_UpIdle, m_RoleID);

            if (Vector3.Distance(m_PlayerData.m_TargetPos, m_animator.transform.position) > 1.55f)
            {
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_Run, m_RoleID);
            }
            else
            {
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
            }

        }
    }

    /// <summary>
    /// Sending SWAPWEAPON with 1 stores slot 1 in m_SwapPos before SwapWeapon() reads it; the given
    /// weapon ID and star then replace that weapon, the role crouches if not already crouched, and
    /// first-person view is left.
    /// </summary>
    public void SetBattleGun(int _wpnId, int _star)         //GM新手引导结束 设置战斗枪支
    {
        vp_GlobalEvent<bool>.Send(EventName.SET_CHANGE_WPN,false);
        vp_GlobalEvent<int>.Send(EventName.SWAPWEAPON, 1);
        SwapWeapon();
        ChangeWeaponByID(_wpnId,_star);
        if (!CrouchButtonPress.m_isCrouch)
        {
            vp_GlobalEvent<bool>.Send(EventName.CROUCH, true);
        }
        m_PlayerData.m_IsFirst = false;
    }
    /// <summary>
    /// The Role Get Gun by Guide
    /// </summary>
    /// <param name="_value"></param>
    /// <param name="_wpnId"></param>
    private void EventGUIDEAWARD(int _value, int _wpnId, int _star)
    {
        // Only story levels accept guide weapon awards; other values of _value are ignored.
        if (GlobalLevelData.Instance.IsStory() == false)
        {
            return;
        }
        switch (_value)
        {
            case 1:
                vp_GlobalEvent<bool>.Send(EventName.CROUCH, true);
                // The weapon type tested below is that of the weapon equipped before this award,
                // because the hand model is not yet changed.
                m_PlayerData.P_weapondata[0].m_weaponID = _wpnId;
                m_PlayerData.P_weapondata[0].m_weaponStar = _star;
                // When a sniper is equipped, only the data is updated and slot 0 is requested
                // through SWAPWEAPON; otherwise data and hand model are both switched now.
                if ((int)m_PlayerData.WeaponData.wpn_type == 2)
                {
                    m_PlayerData.ChangeWeaponByID(_wpnId, _star);
                    vp_GlobalEvent<int>.Send(EventName.SWAPWEAPON, 0);
                }
                else
                {
                    m_PlayerData.ChangeWeaponByID(_wpnId, _star);
                    ChangeWeaponByID(_wpnId, _star);
                }

                // Value 1 also stores the star and announces the finished guide weapon change;
                // value 2 does neither and, with a sniper equipped, leaves the data unchanged.
                vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_GUIDECHANGEWEAPONDONE, gameObject);
                vp_GlobalEvent.Send(EventName.REFRESHBULLETNUM);
                if (m_PlayerData.m_IsFirst)
                {
                    CameraController.CameraMoveFirst();
                }
                else
                {
                    CameraController.CameraMoveThird();
                }
                vp_GlobalEvent.Send(EventName.UNUSESPECIALBULLET);
                break;
            case 2:
                vp_GlobalEvent<bool>.Send(EventName.CROUCH, true);

                m_PlayerData.P_weapondata[0].m_weaponID = _wpnId;
                if ((int)m_PlayerData.WeaponData.wpn_type == 2)
                {
                    vp_GlobalEvent<int>.Send(EventName.SWAPWEAPON, 0);
                }
                else
                {
                    m_PlayerData.ChangeWeaponByID(_wpnId, _star);
                    ChangeWeaponByID(_wpnId, _star);
                }

                vp_GlobalEvent.Send(EventName.REFRESHBULLETNUM);
                if (m_PlayerData.m_IsFirst)
                {
                    CameraController.CameraMoveFirst();
                }
                else
                {
                    CameraController.CameraMoveThird();
                }
                vp_GlobalEvent.Send(EventName.UNUSESPECIALBULLET);
                break;
        }

    }

    private float EventGetplayerDistence()
    {
        // Straight-line distance from the animator to the run target in PlayerData.
        return Vector3.Distance(m_PlayerData.m_TargetPos, m_animator.transform.position);
    }

    private void ReBornToNormal()
    {
        // A Ride state is kept; only other states are returned to GamePlay.
        if (PlayerDataManager.GetInstance().m_gameState != GameDefine.E_GameState.E_Ride)
        {
            PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_GamePlay;
        }

    }

    /// <summary>
    /// Player Crouch
    /// </summary>
    public virtual void Crouch()
    {

    }

    /// <summary>
    /// Get the Right Hand
    /// </summary>
    /// <returns></returns>
    protected virtual UnityEngine.GameObject EventGethand()
    {
        // Reading the hand also updates RunDir through the property: a negative Dir gives the
        // right hand, zero or positive gives the left.
        RunDir = (int)m_animator.GetFloat("Dir");
        if (RunDir < 0)
        {
            return m_rightHand;
        }
        else
        {
            return m_leftHand;
        }
    }


    public virtual void ReloadTimeReset()
    {
        // Sets the counter to the equipped weapon's reload speed, which Reload then lowers.
        m_ReloadCount = (float)m_PlayerData.WeaponData.Weapon_reload_speed;
    }
    /// <summary>
    /// Player reloaing
    /// </summary>
    /// <returns></returns>
    public float Reload()
    {
        // Each call lowers the counter by 3, so a reload speed of 9 yields 6, 3 and then 0 over
        // three calls.
        m_ReloadCount -= 3.0f;
        if (m_Audio != null)
        {
            // The reload clip restarts from the beginning when the AudioSource currently holds a
            // clip whose name matches the weapon's reload sound.
            if(m_Audio.clip && m_Audio.clip.name.Equals(m_PlayerData.WeaponData.sound_reload.ToString()))
            {
                m_Audio.Stop();
            }
            AudioMusicManager.PlayEffectByID(m_PlayerData.WeaponData.sound_reload, m_Audio, 0, false, false);
        }
        return m_ReloadCount;
    }

    /// <summary>
    /// Aim the Grenades
    /// </summary>
    public void GrenadeAim()
    {
        // Sets the field directly, so the cover manager and listeners are not told of the
        // direction change.
        runDir = (int)m_animator.GetFloat("Dir");
        // On success the gun is hidden by the grenade ID 401; on failure the grenade is dropped,
        // the hero's weapon is re-equipped and the role crouches.
        if (InitGrenades())
        {
            ChangeWeaponByID(401, 0);
            vp_GlobalEvent.Send(EventName.UITAKEGRENADE);
        }
        else
        {
            m_curweapon = CurWeapon.E_Gun;
            GrenadeGiveUp();
            ChangeWeaponByCurID();
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
        }
    }
    /// <summary>
    /// Fire the Grenades
    /// </summary>
    public void GrenadeFire()
    {
        vp_GlobalEvent.Send(EventName.UITHROWGRENADE);
        runDir = (int)m_animator.GetFloat("Dir");
        // The zero vector is a placeholder; the overload replaces it with the sight point.
        GrenadeFire(Vector3.zero);
    }
    /// <summary>
    /// Fire the Grenades
    /// </summary>
    protected virtual void GrenadeFire(Vector3 _value)
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_GrendeFire, m_RoleID);
        // The throw target is whatever the GETSIGHTPOINT query returns at the moment of firing.
        _value = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
        m_GrenadeFireTarget = _value;
    }
    /// <summary>
    /// give up Grenades
    /// </summary>
    public virtual void GrenadeGiveUp()
    {
        AudioMusicManager.StopEffectByID("fight_grenade_throw");
        // Sets m_IsThrowDone so a pending animation event cannot throw the dropped grenade.
        DestoryGrenades();
        ChangeWeaponByCurID();
    }

    /// <summary>
    /// AniEvent fire Grenades
    /// </summary>
    private void AniGrenadeFire()
    {
        // Called from the fire animation; the flag limits it to one throw per aim.
        if (!m_IsThrowDone)
        {
            ThrowGrenades();
            m_ActionManager.GrenadeThrowOut();
            vp_GlobalEvent.Send(EventName.GRENADE_THROWOUT);
            m_IsThrowDone = true; ;

            if (!AudioMusicManager.CheckIsPlayingEffect("fight_grenade_throw"))
            {
                AudioMusicManager.PlayEffectByID("fight_grenade_throw", this.audio);
            }
        }
    }

    public virtual void RPGAim()
    {
        // Fire is released first, and the RPG UI shows only when not riding.
        vp_GlobalEvent.Send(EventName.BUTTONFIREUP);
        if (PlayerDataManager.GetInstance().m_gameState != GameDefine.E_GameState.E_Ride)
        {
            vp_GlobalEvent.Send(EventName.UITAKERPG);
        }
        // ID 402 hides the gun before the RPG object is shown.
        ChangeWeaponByID(402, 0);
        InitRPG();
    }


    public virtual void RPGFire()
    {
        // In boss challenge ride mode the fire is announced as a ride fire; otherwise the UI RPG
        // throw is announced.
        if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
        {
            vp_GlobalEvent.Send(EventName.RPG_FIRE_RIDE);
        }
        else
        {
            vp_GlobalEvent.Send(EventName.UITHROWRPG);
        }
        AudioMusicManager.PlayEffectByID("fight_rocket",this.audio);
        FireRPG();

    }
    private void RPGRecover()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
    }

    public void AniEventRPGFireEnd()
    {
        // Uses the XZ positions stored by the last running frame of UpdateRunToTarget; closer than
        // 1.5 units means the role is at its cover and crouches.
        float distance = Vector2.Distance(m_CurPosition, m_TargetPosition);
        if (distance < 1.5f)
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
        }
        // While riding in a boss challenge the next aim starts right after each fire.
        if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
        {
            vp_GlobalEvent.Send(EventName.RPG_AIM);
        }
    }


    /// <summary>
    /// Player run to original Cover when move
    /// </summary>
    public virtual void RunToOriginalCover()
    {
        // The setter and the following event both announce direction 0.
        m_DirMove = 0;
        RunDir = 0;
        curIndex = m_coversManager.curIndex;
        vp_GlobalEvent<float, int>.Send(EventName.ROLEACTIONDIR, 0, m_RoleID);
        RoleRunToTarget();
        // Set after RoleRunToTarget so FixedUpdate keeps turning toward the cover center until
        // arrival clears it.
        IsRunBack = true;

        Vector3 _forward = m_coversManager.GetCoverCenterPointByIndex(curIndex, EnemyModel.E_TEAM.Player);
        TurnToTarget(_forward);
    }

    /// <summary>
    /// Player run to the Frist Cover
    /// </summary>
    public virtual void RunToFirstCover()
    {
        m_DirMove = -1;
        m_RunAngleOffset = 0;
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_SceneRun, m_RoleID);
        IsFirstTarget = true;
        IsRunToTarget = false;
        // The manager's index and direction are reset to 0 before RoleRunToTarget reads them to
        // pick the first target.
        m_coversManager.curIndex = 0;
        m_coversManager.RunDir = 0;
        RoleRunToTarget();

        TurnToTarget(m_PlayerData.m_TargetPos);
    }
    /// <summary>
    /// the run direction recover 
    /// </summary>
    void DirRecover()
    {

        // Resets the run direction to 1 and sends -1 on MOVEDIR.
        RunDir = 1;
        vp_GlobalEvent<int>.Send(EventName.MOVEDIR, -1);
    }

    protected void TurnToTarget(Vector3 _taegetposition)
    {
        // Starts FixedUpdate's smooth turn toward the given point.
        m_RotatetargettPosition = _taegetposition;
        m_IsSmoothRotate = true;
    }
    private void EventRotateToCenter(int _tag)
    {
        // Only tag 1 turns toward the run target; other tags, such as the 2 sent by
        // RunStateRecover, do nothing here.
        if (_tag == 1)
        {
            TurnToTarget(m_PlayerData.m_TargetPos);
        }

    }
    private void FixedUpdate()
    {
        //smooth to target
        if (m_IsSmoothRotate)
        {
            m_relativePos = m_RotatetargettPosition - transform.position;
            // A zero offset is skipped because LookRotation has no direction to face.
            if (m_relativePos != Vector3.zero)
            {
                m_targetRotation = Quaternion.LookRotation(m_relativePos);
                m_targetRotation = Quaternion.Euler(m_targetRotation.eulerAngles.x, m_targetRotation.eulerAngles.y + m_RunAngleOffset, m_targetRotation.eulerAngles.z);
                // In FixedUpdate Time.deltaTime is the fixed step, so at 0.02 seconds each step
                // closes 10 percent of the remaining angle.
                transform.rotation = Quaternion.Lerp(transform.rotation, m_targetRotation, Time.deltaTime * 5f);
            }
            // Outside the first run and a run back, the flag clears after one step, so a later
            // TurnToTarget turns the role only partway.
            if (!IsFirstTarget && !IsRunBack)
            {
                m_IsSmoothRotate = false;
            }

        }

    }

    /// <summary>
    /// the role dead hanlde 
    /// </summary>
    public void DeadHandle()
    {
         AudioMusicManager.Play3DEffectByID("player_Dead",this.audio);
        // The Dead state is set before the camera and sight are reset and fire is stopped.
        PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_Dead;
        CameraMoveThird();
        vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, false);
        vp_GlobalEvent<bool>.Send(EventName.SHOWPLAYER, true);
        vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
    }

    private void GameOverHandle()
    {
        // Drops any grenade, which also re-equips the hero's weapon, and clears pooled audio.
        GrenadeGiveUp();
        AudioMusicManager.ClearPool();
    }

    /// <summary>
    /// running the player by direction
    /// </summary>
    public void RunByDirection()
    {
        RoleRunToTarget();
        if (CheckIsPlayRole())
        {
            // Only the player-controlled role reports its direction on MOVEDIR.
            vp_GlobalEvent<int>.Send(EventName.MOVEDIR, RunDir);
        }
    }

    public  void RoleRunToTarget()
    {
        // The flag is set before the early return, so RUNSTATE reports a cover change even when a
        // run is already in progress.
        m_IsChangeCover = true;

        if (m_IsChangeCover)
        {
            if (IsRunToTarget)
            {
                return;
            }

            //release the cover sub position
            m_coversManager.ReleaseCoverSubPos(curIndex, EnemyModel.E_TEAM.Player, "Player");
            // The manager's index and direction are copied after the old cover spot is released;
            // the callers set them first to choose the next cover.
            curIndex = m_coversManager.curIndex;
            RunDir = m_coversManager.RunDir;

            m_Nextitem = m_coversManager.getNextItem(RunDir, curIndex);
            /**************calculate the runTarget**********/
            m_PlayerData.m_TargetPos = m_Nextitem.UseSubPoint("Player") + m_Nextitem.targetTransform.forward * 1.0f * m_Nextitem.targetTransform.localScale.z / 4.0f * 3.0f;
            m_PlayerData.m_ShouldStop = m_Nextitem.ShouldStop;
            m_PlayerData.m_TarAngle = m_Nextitem.targetTransform.eulerAngles;


            /**************calculate the runTarget**********/
            if (Vector3.Distance(m_PlayerData.m_TargetPos, m_animator.transform.position) > 1.0f)
            {
                IsRunToTarget = true;
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Run, m_RoleID);
            }
        }
    }

    /// <summary>
    /// 跑到场景中心
    /// </summary>
    public  void RunToCenterCover()
    {
        m_DirMove = 0;
        m_RunAngleOffset = 0;
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_SceneRun, m_RoleID);

        // For an odd count the middle cover is picked; for an even count one of the two middle
        // covers at random: 5 covers give index 1 + 1 = 2, and 6 covers give 2 + 0 or 2 + 1.
        int _coverCount = CoversManager.Instance.GetCoverCount(EnemyModel.E_TEAM.Player);
        int _lastCoverReaminder = _coverCount % 2;
        int _centerCoverIndex = _coverCount / 2 - 1;
        if (_lastCoverReaminder == 0)
        {
            System.Random r = new System.Random();
            int _rIndex = r.Next(0, 2);
            _centerCoverIndex += _rIndex;
        }
        else
        {
            _centerCoverIndex += 1;
        }
        IsFirstTarget = true;
        IsRunToTarget = false;
        RunDir = 0;
        // curIndex is 0 so that RoleRunToTarget releases spot 0; the center index is written to
        // the manager, which RoleRunToTarget then reads.
        curIndex = 0;
        m_coversManager.curIndex = _centerCoverIndex;
        RoleRunToTarget();
        TurnToTarget(m_PlayerData.m_TargetPos);
    }

    /// <summary>
    /// 跑到随机的掩体点
    /// </summary>
    public void RunToRandomCover()
    {
        m_RunAngleOffset = 0;
        curIndex = m_coversManager.curIndex;
        int _rIndex = 0;

        if (GlobalLevelData.Instance.IsBossCLG())
        {
            // Area index n excludes covers 2n-2 and 2n-1, so area 3 rejects 4 and 5; -1 disables
            // the check, and the loop ends only when another index is drawn.
            int _invalidIndex = (BossCLGSceneMgr.Ins.m_AreaIndex - 1) * 2;
            _rIndex = m_coversManager.GetRandomCoverIndex(EnemyModel.E_TEAM.Player);
            if (BossCLGSceneMgr.Ins.m_AreaIndex != -1)
                while (_rIndex == _invalidIndex || _rIndex == _invalidIndex + 1)
                {
                    _rIndex = m_coversManager.GetRandomCoverIndex(EnemyModel.E_TEAM.Player);
                }
        }
        else
        {
            _rIndex = m_coversManager.GetRandomCoverIndex(EnemyModel.E_TEAM.Player);
        }
        IsFirstTarget = true;
        IsRunToTarget = false;
        RunDir = 0;
        m_DirMove = 0;
        // The chosen index and direction 0 are written to the manager before RoleRunToTarget picks
        // the next item from them.
        m_coversManager.curIndex = _rIndex;
        m_coversManager.RunDir = RunDir;
        RoleRunToTarget();
        TurnToTarget(m_PlayerData.m_TargetPos);
    }

    private void UpdateRunToTarget()
    {
        // The run clock only counts in a run animation with an active agent; after 6 seconds a run
        // toward the stored target is forced.
        m_arrived = false;
        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("SceneRun") || m_animator.GetCurrentAnimatorStateInfo(0).IsName("RunLeft") || m_animator.GetCurrentAnimatorStateInfo(0).IsName("RunRight"))
        {
            if (agent.isActiveAndEnabled)
            {
                if (m_countRunTime >= 6)
                {
                    IsRunToTarget = true;
                    m_arrived = true;
                    TestInfoBoard.Log("--------------------Run---------------------");
                }
                m_countRunTime += Time.deltaTime;
            }
        }

        if (IsRunToTarget)
        {
            // Every running frame resets the clock, so it only builds up while a run animation
            // plays without a target run.
            m_countRunTime = 0;
            m_Curitem.targetPosition = m_PlayerData.m_TargetPos;
            m_Curitem.ShouldStop = m_PlayerData.m_ShouldStop;
            // Arrival is measured on the ground plane: X and Z of target and animator, ignoring
            // height.
            m_CurPosition.x = m_Curitem.targetPosition.x;
            m_CurPosition.y = m_Curitem.targetPosition.z;
            m_TargetPosition.x = m_animator.transform.position.x;
            m_TargetPosition.y = m_animator.transform.position.z;
            float distance = Vector2.Distance(m_CurPosition, m_TargetPosition);
            // Within 0.5 units the run ends with a slide.
            if (distance < 0.5f)
            {
                m_countRunTime = 0;
                IsRunToTarget = false;
                vp_GlobalEvent.Send(EventName.SLIDEBEGIN);
                vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Slide, m_RoleID);
            }

            if (!IsRunToTarget)
            {
                // When the cover is not a stop point and the index is valid, the next cover's
                // angles, position and stop flag are stored in PlayerData; otherwise the role is
                // marked as arrived.
                if (!m_Curitem.ShouldStop && curIndex >= 0 && curIndex < m_coversManager.GetPosListCount())
                {
                    m_Nextitem = m_coversManager.getNextItem(RunDir, curIndex);

                    curIndex = m_coversManager.curIndex;
                    RunDir = m_coversManager.RunDir;
                    m_PlayerData.m_TarAngle = m_Nextitem.targetTransform.localEulerAngles;
                    m_coversManager.ReleaseCoverSubPos(curIndex, EnemyModel.E_TEAM.Player, "Player");
                    m_PlayerData.m_TargetPos = m_Nextitem.UseSubPoint("Player") + m_Nextitem.targetTransform.forward * 1.0f * m_Nextitem.targetTransform.localScale.z / 4.0f * 3.0f;
                    m_PlayerData.m_ShouldStop = m_Nextitem.ShouldStop;
                }
                else
                {
                    IsRunToTarget = false;
                    reachTarget();
                }
            }
        }
    }


    /// <summary>
    /// switch the Weapon
    /// </summary>
    public void SwapWeapon()
    {
        // Uses the slot stored by the last SWAPWEAPON event, then moves the camera to match the
        // view mode.
        SwapWeapon(m_SwapPos);
        if (m_PlayerData.m_IsFirst)
        {
            CameraController.CameraMoveFirst();
        }
        else
        {
            CameraController.CameraMoveThird();
        }
    }
    public void SwapWeaponEnd()
    {
        // A sniper shows its aim only in first-person view; any other weapon hides it.
        if ((int)m_PlayerData.WeaponData.wpn_type == 2)
        {
            if (m_PlayerData.m_IsFirst)
            {
                vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, true);
            }
        }
        else
        {
            vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, false);
        }
        vp_GlobalEvent.Send(EventName.CHANGEWEAPONFINISH);
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_CHANGEWEAPONDONE, gameObject);
        InitActionClip();
    }
    /// <summary>
    /// Switch the weapon
    /// </summary>
    /// <param name="_value"></param>
    public virtual void SwapWeapon(int _value)
    {
        // Fire is released before the swap so the old weapon stops firing.
        vp_GlobalEvent.Send(EventName.BUTTONFIREUP);
        AudioMusicManager.PlayEffectByID("wpn_switch", this.audio);
        m_PlayerData.ChangeWeapon(_value);
        // Switching weapons starts the reload counter over from the new weapon's reload speed.
        m_ReloadCount = (float)m_PlayerData.WeaponData.Weapon_reload_speed;
        m_weaponPath.Append("items/");
        m_weaponPath.Append(m_PlayerData.WeaponData.wpn_model);
        if (m_playerGun)
        {
            // In boss challenge ride mode the cached "SelfGun" is replaced along with the gun
            // object.
            if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
            {
                BossCLGGameMgr.Instance.RemoveFormCache("SelfGun");
            }
            Destroy(m_playerGun);
        }
        // The new model is loaded from the builder's path, parented to the right hand with zero
        // local position and rotation, and placed on the Police layer.
        m_playerGun = Instantiate(Resources.Load(m_weaponPath.ToString())) as UnityEngine.GameObject;
        m_playerGun.layer = Layers.Police;
        m_playerGun.transform.SetParent(m_rightHand.transform);
        m_playerGun.transform.localPosition = Vector3.zero;
        m_playerGun.transform.localEulerAngles = Vector3.zero;

        if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
        {
            UnityEngine.GameObject _gunObj = m_playerGun.gameObject;
            BossCLGGameMgr.Instance.AddToCache("SelfGun", _gunObj);
        }
        // The builder is cleared so the next path starts empty.
        m_weaponPath.Remove(0, m_weaponPath.Length);
        ShowSniperAimCross();
        CameraController.ChangeWeapon();
    }

    public void ChangeWeaponByCurID()
    {
        ChangeWeaponByID((int)m_PlayerData.HeroData1.hero_cur_weaponID, (int)m_PlayerData.HeroData1.hero_cur_weaponStar);
    }

    public void ChangeWeaponByID(int _weaponID, int _star)
    {
        // ID 401 is treated as the grenade and 402 as the RPG: each hides the current gun without
        // replacing it.
        if (_weaponID == 401)
        {
            m_curweapon = CurWeapon.E_Grenade;
            Renderer _renderer = m_playerGun.transform.GetComponent<Renderer>();
            _renderer.enabled = false;
            m_playerGun.SetActive(false);
        }
        else if (_weaponID == 402)
        {
            if (m_playerGun == null)
            {
                LogSystem.Logger.LogError("m_playerGun is null");
                return;
            }
            m_curweapon = CurWeapon.E_RPG;
            Renderer _renderer = m_playerGun.transform.GetComponent<Renderer>();
            if (_renderer != null)
            {
                _renderer.enabled = false;
            }
            else
            {
                LogSystem.Logger.LogError("m_playerGun get Render failed!");
            }
            m_playerGun.SetActive(false);
        }
        else
        {
            if (m_PlayerData == null)
            {
                UnityEngine.Debug.Log("ChangeWeaponByID m_PlayerData is null");
            }
            // Weapon data is switched before the model is loaded, since the path comes from the
            // new WeaponData.
            m_PlayerData.ChangeWeaponByID(_weaponID, _star);
            CameraController.ChangeWeapon();
            // Returns before appending, so the path builder stays empty when no model is set.
            if (m_PlayerData.WeaponData.wpn_model == null)
            {
                LogSystem.Logger.LogError("m_PlayerData.WeaponData.wpn_model is null !");
                return;
            }
            m_weaponPath.Append("items/");
            m_weaponPath.Append(m_PlayerData.WeaponData.wpn_model);
            // Type 2 sets the sniper flag; every other type counts as a gun.
            if ((int)m_PlayerData.WeaponData.wpn_type == 2)
            {
                m_curweapon = CurWeapon.E_Sniper;
            }
            else
            {
                m_curweapon = CurWeapon.E_Gun;
            }

            if (m_playerGun)
            {
                if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
                {
                    BossCLGGameMgr.Instance.RemoveFormCache("SelfGun");
                }
                Destroy(m_playerGun);
            }
            m_playerGun = Instantiate(Resources.Load(m_weaponPath.ToString())) as UnityEngine.GameObject;
            m_playerGun.layer = Layers.Police;
            m_playerGun.transform.SetParent(m_rightHand.transform);
            m_playerGun.transform.localPosition = Vector3.zero;
            m_playerGun.transform.localEulerAngles = Vector3.zero;
            m_weaponPath.Remove(0, m_weaponPath.Length);

            if (GlobalLevelData.Instance.IsBossCLG() && PlayerDataManager.GetInstance().m_gameState == GameDefine.E_GameState.E_Ride)
            {
                UnityEngine.GameObject _gunObj = m_playerGun.gameObject;
                BossCLGGameMgr.Instance.AddToCache("SelfGun", _gunObj);
            }
            // The new gun's renderer and object are switched on, undoing a hide from a grenade or
            // RPG.
            Renderer _renderer = m_playerGun.transform.GetComponent<Renderer>();
            _renderer.enabled = true;
            m_playerGun.SetActive(true);
        }
    }

    /// <summary>
    /// play the reload load special clip
    /// </summary>
    /// <param name="_IsLoad"></param>
    public void ReloadSpecialClip(bool _IsLoad)
    {
        // Writes the flag directly into the equipped weapon's data.
        m_PlayerData.WeaponData.m_IsLoadSpecialBullet = _IsLoad;
    }

    private void EventRoleCrouch(bool _value)
    {
        // True crouches; false stands idle.
        if (_value)
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
        }
        else
        {
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Idle, m_RoleID);
        }
    }

    private void EventReloadClip(int _type)
    {
        // The reload type is stored for later reads, then the reload action plays on the
        // upper-body channel.
        m_ReloadType = _type;
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_Reload, m_RoleID);

    }

    private void EventReloadSpecialClip(bool _IsLoad)
    {
        ReloadSpecialClip(_IsLoad);
    }

    private void EventLeftMove()
    {
        // A left move is ignored while the role is still moving to a cover.
        if (!m_IsReachEnd)
        {
            return;
        }
        m_DirMove = -1;
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Run, m_RoleID);
    }

    public void MoveAct()
    {
        // Marks the role as moving and sets RunDir to -1 but announces direction 0.
        m_IsReachEnd = false;
        RunDir = -1;
        vp_GlobalEvent<float, int>.Send(EventName.ROLEACTIONDIR, 0, m_RoleID);
    }

    public void LeftMoveAct()
    {
        m_IsReachEnd = false;
        RunDir = -1;
        vp_GlobalEvent<float, int>.Send(EventName.ROLEACTIONDIR, -1, m_RoleID);
    }

    private void EventRightMove()
    {
        // A right move is ignored while the role is still moving to a cover.
        if (!m_IsReachEnd)
        {
            return;
        }
        m_DirMove = 1;
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Run, m_RoleID);
    }

    public void RightMoveAct()
    {
        m_IsReachEnd = false;
        RunDir = 1;
        vp_GlobalEvent<float, int>.Send(EventName.ROLEACTIONDIR, 1, m_RoleID);
    }


#region role effect timer
    private void EventShowPlayer(bool _value)
    {
        // Toggles the renderer of the "ZJ001" child; a missing child or renderer makes this throw.
        Renderer _renderer = transform.Find("ZJ001").GetComponent<Renderer>();
        _renderer.enabled = _value;
    }

    private void EventSniperFireAim(bool _value)
    {
        // Hides the gun while the scope is open and shows it again when closed.
        if (m_playerGun != null)
        {
            Renderer _renderer = m_playerGun.transform.GetComponent<Renderer>();
            _renderer.enabled = !_value;
            m_playerGun.SetActive(!_value);
        }
    }

    private void EventFire()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Fire, m_RoleID);
        // Marks in the shared player state that the player has fired.
        PlayerDataManager.GetInstance().m_IsPlayerShoot = true;
    }

    private void EventIdle()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Idle, m_RoleID);
    }
    private void EventFireUp()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Idle, m_RoleID);
    }

    private void EventGrenadeAim()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_GrendeAim, m_RoleID);
    }

    /// <summary>
    /// Sends a RIGHTMOVE event.
    /// </summary>
    private void LM()
    {
        vp_GlobalEvent.Send(EventName.RIGHTMOVE);
    }

    private void EventGrenadeFire(Vector3 _value)
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_GrendeFire, m_RoleID);
    }

    private void EventGrenadeGiveUp()
    {
    }

    private void EventSwapWeapon(int _value)
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_Swap, m_RoleID);
    }

    /// <summary>
    /// Answers the RUNSTATE query with the cover-change flag.
    /// </summary>
    private bool EventRunState()
    {
        return m_IsChangeCover;
    }

    private int GetWeaponType()
    {
        // Returns the hero's current weapon ID, not a weapon type.
        return (int)this.m_PlayerData.HeroData1.hero_cur_weaponID;
    }

    private void EventGameSucess()
    {
        GuideSystem.Instance().closeGuide();
        // The success flag lets a later Resurgence replay the victory action.
        m_SucessState = 1;
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_UpIdle, m_RoleID);
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Victory, m_RoleID);
    }
    public void GameSucessHandle()
    {
        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_Vectory);
        TimerUtil.CancelAll("RemoveShock");
        RemoveShock();
        CameraMoveThird();
        // Stops Update's movement and orientation, restores the start angles and marks the game
        // over in the shared player state.
        m_IsGameOver = true;
        transform.localEulerAngles = m_limitOrgAngles;
        PlayerDataManager.GetInstance().m_IsGameOver = true;
        vp_GlobalEvent<int>.Send(EventName.MOVEDIR, -1);
        AudioMusicManager.ClearPool();
        m_PlayerData.DataGameOver();
        m_SucessState = 0;
    }

    private void EventRoleDead()
    {
        GuideSystem.Instance().closeGuide();
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
        vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
        // The game-over flag ensures the death handling runs only once.
        if (!PlayerDataManager.GetInstance().m_IsGameOver)
        {
            GameOverHandle();
            vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, m_RoleID);
            PlayerDataManager.GetInstance().m_IsGameOver = true;
        }
    }

    private void EventRPGAim()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_RPGAim, m_RoleID);
    }

    private void EventRPGFire()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_RPGFire, m_RoleID);
    }

    private void EventRPGGiveUp()
    {
        // Restores the hero's current weapon before removing the RPG object.
        ChangeWeaponByID((int)m_PlayerData.HeroData1.hero_cur_weaponID, (int)m_PlayerData.HeroData1.hero_cur_weaponStar);
        DestoryRPG();
    }

    private void EventAvatarSkill()
    {
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_AvatarSkill, m_RoleID);
    }

    private void EventResurgence()
    {
        // Passes the revival to components on this object without requiring a receiver, then
        // crouches.
        vp_TargetEvent.Send( gameObject, EventName.RESURGENCE, vp_TargetEventOptions.DontRequireReceiver);
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, GameDefine.ActionEvent.Event_Crouch, m_RoleID);
    }

    protected virtual void EventSkillAddHp()
    {
        // Healing is skipped at full HP.
        if ((int)m_PlayerData.Hero_CurHP == m_PlayerData.HeroData1.GetHeroMaxHP())
        {
            return;
        }
        AudioMusicManager.PlayEffectByID("fight_add_hp", this.audio);
        vp_GlobalEvent.Send(EventName.SKILLADDHPEFFECT);
        vp_GlobalEvent.Send(EventName.UIADDHP);
        // The heal fraction is AddFactor times a random value in the item's damage range; a
        // fraction of 0.15 with 1000 max HP adds 150 HP, truncated to an int.
        float _tarHp = m_PlayerData.ItemData3.AddFactor * UnityEngine.Random.Range(m_PlayerData.ItemData3.Item_damage_lower, m_PlayerData.ItemData3.Item_damage_upper);

        m_PlayerData.ChangeHp((int)(m_PlayerData.HeroData1.GetHeroMaxHP() * _tarHp));
    }
    public virtual PlayerData GetPlayerData()
    {

        if (m_PlayerData == null)
        {
            LogSystem.Logger.LogError("m_PlayerData is null");
            return null;
        }
        // The action state is refreshed from the animator before the data is returned.
        GetState();
        return m_PlayerData;
    }



    public void AddShock()
    {
        // Touch is disabled at once and the shake begins after 0.5 seconds.
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
        BattleUIManager.Instance.SetTouchEnable(false);
        TimerUtil.In(0.5f, DelayShack);
    }
    public void DelayShack()
    {
        // After game over the shake is skipped and the mask call is made with true instead.
        if (!PlayerDataManager.GetInstance().m_IsGameOver)
        {
            CameraController.BeginDetlaShack();
            ShockScreenCtrl.Instance.AddShock(5001, 0);
            // Registered under "RemoveShock", which SetCovers and GameSucessHandle cancel by name
            // before removing the shock themselves.
            TimerUtil.In(2.5f, RemoveShock);
        }
        else
        {
            BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
        }

    }
    private void RemoveShock()
    {
        // Ends the screen shock and camera shake and re-enables touch.
        ShockScreenCtrl.Instance.RemoveShock(5001);
        CameraController.EndDetlaShack();
        BattleUIManager.Instance.SetTouchEnable(true);
        GuideSystem.Instance().DisableGuide();

    }

    private void SendMessageDelay(GameDefine.ActionEvent _type, float _delay = 0.2f)
    {
        // The action is passed as an object to the timer and converted back in SendMsg after the
        // default 0.2-second delay.
        TimerUtil.In(_delay, SendMsg, _type);
    }

    private void SendMsg(object _value)
    {
        // The boxed action is read as an int and cast back to the enum before being sent on the
        // upper-body channel.
        GameDefine.ActionEvent _type = (GameDefine.ActionEvent)(int)_value;
        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.UPACTIONEVENT, _type, m_RoleID);
    }



    /// <summary>
    /// Get the Current State
    /// </summary>
    /// <returns></returns>
    public GameDefine.RoleActionType GetCurState()
    {
        // Maps the current base-layer animation to a state, merging left and right crouch, run and
        // slide into one state each; the first matching name wins, and unmatched states give
        // E_Empty.
        if ((m_animator.GetCurrentAnimatorStateInfo(0).IsName("crouchleftforword")) || (m_animator.GetCurrentAnimatorStateInfo(0).IsName("crouchrightforword")))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Crouch;
        }
        else if ((m_animator.GetCurrentAnimatorStateInfo(0).IsName("RunLeft")) || (m_animator.GetCurrentAnimatorStateInfo(0).IsName("RunRight")))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Run;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("FireTree"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Fire;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("Dead"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Dead;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("AvatarDown"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_AvatarSkill;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("victory"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Vectory;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("SkillRelease"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_SkillRelease;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("StandingAim"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Idle;
        }
        else if ((m_animator.GetCurrentAnimatorStateInfo(0).IsName("CrouchLeftSlide")) || (m_animator.GetCurrentAnimatorStateInfo(0).IsName("CrouchRightSlide")))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Slide;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("AimGrenadeTree"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_GrenadesAim;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("FireGrenadeTree"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_GrenadesFire;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("aim_stand_RPG_right"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_RPG_Aim;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("fire_RPG_right"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_RPG_Fire;

        }
        else
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Empty;
        }
        return m_PlayerData.m_actionState;
    }

    /// <summary>
    /// Same mapping as GetCurState but keeps left and right apart for crouch, run and slide;
    /// GetPlayerData calls it so the returned data carries the current state.
    /// </summary>
    public GameDefine.RoleActionType GetState()
    {
        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("crouchleftforword"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_CrouchLeft;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("crouchrightforword"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_CrouchRight;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("RunLeft"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_RunLeft;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("RunRight"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_RunRight;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("FireTree"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Fire;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("Dead"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Dead;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("AvatarDown"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_AvatarSkill;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("victory"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Vectory;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("SkillRelease"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_SkillRelease;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("StandingAim"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Idle;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("CrouchLeftSlide"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_SlideLeft;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("CrouchRightSlide"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_SlideRight;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("AimGrenadeTree"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_GrenadesAim;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("FireGrenadeTree"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_GrenadesFire;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("aim_stand_RPG_right"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_RPG_Aim;
        }
        else if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("fire_RPG_right"))
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_RPG_Fire;

        }
        else
        {
            m_PlayerData.m_actionState = GameDefine.RoleActionType.E_Empty;
        }

        return m_PlayerData.m_actionState;
    }
#endregion
/// <summary>
/// Which kind of weapon the role holds; ChangeWeaponByID sets it from the weapon ID and type.
/// </summary>
public enum CurWeapon
    {
        E_Gun = 0,
        E_Sniper,
        E_Grenade,
        E_RPG,
    }
}
