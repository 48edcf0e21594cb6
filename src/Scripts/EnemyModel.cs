/*
 * Holds the data and runtime behaviour of one AI-controlled character: its config-driven stats,
 * its weapon and effects, and its death and cleanup. Awake finds child parts and builds the gun
 * and RPG objects, and Start adds the name plate. CreateEnemy (SetData, then CreateAlert, then
 * CreateWeapon) loads a config row into the fields and sets up the model. For robot types,
 * InitEnemyData rewrites HP, defence, attack and weapon from PVE, PVP, PUBG or boss managers. On
 * death, Dead and BasicDead pick ragdoll forces, a death animation or an explosion by enemy_type.
 * Timed callbacks and Disappear then hide the object so SetData can run on it again.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Object = UnityEngine.Object;

using DG.Tweening;

using CodeStage.AntiCheat.ObscuredTypes;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

using NS_AI;

/// <summary>
/// AI角色模块
/// </summary>

//敌人的数据
public class EnemyModel : MonoBehaviour, RoleManager.IGetRoleData
{
    /// <summary>
    /// Combat state set through State; SetData puts it back to Normal on every spawn.
    /// </summary>
    public enum E_ENEMY_STATE
    {
        //正常
        Normal,
        Invincible
    }

    //怪物类型
    public enum E_ENEMY_TYPE
    {
        /// <summary>
        /// The numeric values match the enemy_type column of the config table, and SetData also
        /// compares enemy_type against raw numbers (16, 26, 27, 28), so renumbering a member
        /// silently changes behaviour there.
        /// </summary>
        PLAYER = 0,
        NORMAL = 1,
        CURE = 2,
        SNIPE = 3,
        GRENADE = 4,
        MACHI = 5,
        RPG = 6,
        BUST = 7,
        PEOPLE = 8,
        ESCAPEENMEY = 9,
        /// <summary>
        /// Not numbered in sequence: it sits between 9 and 10 but has the value 91.
        /// </summary>
        ESCAPCOMMON = 91,
        FLEEPEOPLE = 10,
        SURRENDERPEOPLE = 11,
        KIDNAP = 12,
        KINGSHIELD = 13,
        COWBOY = 14,
        BOSSSHOOTER = 15,
        UAV = 16,
        CANNON = 17,
        ZOMBIE_NM1 = 18,
        ZOMBIE_NF1 = 19,
        ZOMBIE_BOMB = 20,
        ZOMBIE_SHEILD = 21,
        ZOMBIE_BOSS1 = 22,
        ZOMBIE_THROW = 23,
        GOLDENENEMY = 24,
        TANK = 25,
        HELICOPTER = 26,
        FORT = 27,
        FORTRESS = 28,
        //pve敌人
        PVE_ROBOT = 29,
        //pvp敌人
        PVP_ROBOT = 30,
        SPIDER = 31,
        SPIDER_SMALL = 32,
        PUBG_ROBOT = 33,
        ZOMBIE_BOSS2 = 34,
        Actor = 35,
        BaoJun = 36,
    }

    // 两个可控阵营，还有一些中立阵营
    //0没有阵营等情况不会行动
    //1玩家阵营
    //2敌人阵营
    public enum E_TEAM
    {
        /// <summary>
        /// Robots start with None in InitEnemyData; only the robot branches there assign another
        /// team.
        /// </summary>
        None = 0,
        Player = 1,
        Enemy = 2,
        /// <summary>
        /// InitEnemyData gives this team to Actor-type robots.
        /// </summary>
        Box = 3
    }

    #region class var

    /// <summary>
    /// Spawn coordinate string; this class only stores it.
    /// </summary>
    public ObscuredString spawn_pos;    //出生坐标

    public string[] attack_pos;//攻击坐标

    /// <summary>
    /// Spawn ID, and the value GetId returns. It is separate from enemy_ID, the config row key.
    /// </summary>
    public string ID;//Spawn_ID

    /// <summary>
    /// Row key used by every enemy.Instance() lookup in InitEnemyData; SetData sets it before
    /// loading.
    /// </summary>
    public ObscuredString enemy_ID;//enemy_ID

    public ObscuredString Level_ID;//关卡ID

    public ObscuredString enemy_model;//模型Prefab

    /// <summary>
    /// Raw enemy type number; most branches in this class cast it to E_ENEMY_TYPE or compare it
    /// with the enum's int values.
    /// </summary>
    public int enemy_type;//类型

    public string enemy_name;//名字

    public ObscuredString enemy_LV;//等级

    /// <summary>
    /// Maximum HP. Awake defaults it to 100, then InitEnemyData sets it from config or from the
    /// robot formulas.
    /// </summary>
    public ObscuredFloat enemy_HP;//总血量

    /// <summary>
    /// Current HP backing field. Awake and InitEnemyData write it directly, so those writes skip
    /// the change event the Enemy_CurrentHp setter sends.
    /// </summary>
    ObscuredFloat enemy_CurrentHp;//当前血量

    /// <summary>
    /// Robot ID backing field, read and written through m_Idrobot.
    /// </summary>
    public string m_IDrobot;//机器人ID

    public string m_Idrobot
    {
        get { return m_IDrobot; }
        set { m_IDrobot = value; }
    }

    //引用

    public ObscuredFloat Enemy_CurrentHp
    {
        get { return enemy_CurrentHp; }
        set
        {
            // Sends CHANGEENEMYHP when the value changes. It also sends when the new or old value
            // is zero, so setting 0 twice in a row still notifies listeners both times.
            if ((float)value != (float)enemy_CurrentHp || (float)value == 0 || (float)enemy_CurrentHp == 0)
            {
                // DontRequireReceiver lets the send go through even when nothing on this
                // GameObject listens.
                vp_TargetEvent<float>.Send(this.gameObject, EventName.CHANGEENEMYHP, value, vp_TargetEventOptions.DontRequireReceiver);
            }
            enemy_CurrentHp = value;
        }
    }

    /// <summary>
    /// Base defence from config or a robot formula; the Enemy_def_* getters multiply it by the part
    /// factors.
    /// </summary>
    ObscuredFloat enemy_def;

    public ObscuredFloat Enemy_def
    {
        get { return enemy_def; }
        set { enemy_def = value; }
    }

    ObscuredFloat enemy_speed;

    public ObscuredFloat Enemy_speed
    {
        get { return enemy_speed; }
        set { enemy_speed = value; }
    }

    /// <summary>
    /// Weapon ID passed to WeaponData.LoadDataById at the end of InitEnemyData; the robot branches
    /// rebuild or extend it first.
    /// </summary>
    public ObscuredString wpn_all_ID;//武器ID



    /// <summary>
    /// Attack value; the robot branches replace it with their own formulas.
    /// </summary>
    public ObscuredFloat enemy_atk;//攻击力

    /// <summary>
    /// Loaded from the hit_probability column in InitEnemyData.
    /// </summary>
    public ObscuredFloat Enemy_HitRate
    {
        get;
        set;
    }


    //Enemy_AI
    public ObscuredString enemyAI_ID;//ENEMY_AI_ID

    /// <summary>
    /// Each field down to atk_distance is read by name from the enemyAI row in InitEnemyData; the
    /// comments beside them give their meaning.
    /// </summary>
    public ObscuredFloat aim_lowerlimit;//瞄准下限值

    public ObscuredFloat aim_upperlimit;//瞄准上限值

    public ObscuredFloat aim_reload;//瞄准行为+换弹

    public ObscuredFloat aim_move;//瞄准行为+移动

    public ObscuredFloat reload_yes;//发现敌人后换弹行为：1-紧急换弹，0-不换弹

    public ObscuredFloat reload_no;//发现敌人后不换弹行为：1-继续射击，0-捡道具或枪

    public ObscuredFloat shot_lowerlimit;//射击间隔下限值

    public ObscuredFloat shot_upperlimit;//射击间隔上限值

    public ObscuredFloat shot_stay;//射击原地不动的概率

    public ObscuredFloat shot_move;//射击行为+移动

    public ObscuredFloat shot_fire;//射击行为+射击的概率

    public ObscuredFloat shot_other;//射击行为+其他的概率

    public ObscuredFloat gap_lowerlimit;//阵地换位间隔下限值

    public ObscuredFloat gap_upperlimit;//阵地换位间隔值

    public ObscuredFloat aim_crouch;//瞄准行为+从站姿到蹲姿

    public ObscuredFloat shot_crouch;//射击行为+其他+从站姿到蹲姿

    public ObscuredFloat aim_delay_lowerlimit;//奔跑到射击位置停顿时间下限

    public ObscuredFloat aim_delay_upperlimit;//奔跑到射击位置停顿时间上限

    public ObscuredFloat idle_lowerlimit;//休闲间隔时间下限

    public ObscuredFloat idle_upperlimit;//休闲间隔时间上限

    public ObscuredFloat move_idle;//换位行为+休息的概率

    public ObscuredFloat aim_idle;//瞄准行为+休息的概率

    public ObscuredFloat hurt_dodge;//射击后躲避的几率

    public ObscuredFloat atk_distance;//开始准备徘徊攻击的距离



    /// <summary>
    /// Head, body and limb defence factors, read from row "1" of the defense table in
    /// InitEnemyData.
    /// </summary>
    private ObscuredFloat def_head;

    private ObscuredFloat def_body;

    private ObscuredFloat def_limbs;

    /// <summary>
    /// Cached per-part defence, filled on first read by the getters below.
    /// </summary>
    private ObscuredFloat enemy_def_head;

    private ObscuredFloat enemy_def_body;

    private ObscuredFloat enemy_def_limbs;

    public ObscuredFloat Enemy_def_head
    {
        get
        {
            // Any value of zero or less means "not yet computed", so the product is worked out on
            // demand. Example: enemy_def 200 and def_head 0.5 give 100, which later reads return
            // directly.
            if (enemy_def_head <= 0f)
            {
                enemy_def_head = enemy_def * def_head;
            }
            return enemy_def_head;
        }
        set { enemy_def_head = value; }
    }

    public ObscuredFloat Enemy_def_body
    {
        get
        {
            if (enemy_def_body <= 0f)
            {
                enemy_def_body = enemy_def * def_body;
            }
            return enemy_def_body;
        }
        set { enemy_def_body = value; }
    }

    public ObscuredFloat Enemy_def_limbs
    {
        get
        {
            if (enemy_def_limbs <= 0f)
            {
                enemy_def_limbs = enemy_def * def_limbs;
            }
            return enemy_def_limbs;
        }
        set { enemy_def_limbs = value; }
    }

    /// <summary>
    /// Replaced with a new WeaponData in InitEnemyData and filled from wpn_all_ID at the end of
    /// that method.
    /// </summary>
    public WeaponData WeaponData { get { return m_weaponData; } set { m_weaponData = value; } }

    private WeaponData m_weaponData;

    public ObscuredFloat WpnPower
    {
        set { m_wpnPower = value; }
        get
        {
            // -1 is the "unset" marker: the first read after weapon data exists copies
            // Weapon_fire_power. While m_weaponData is null, reads return -1.
            if (m_wpnPower == -1f && m_weaponData != null)
            {
                m_wpnPower = m_weaponData.Weapon_fire_power;
            }
            return m_wpnPower;
        }
    }

    /// <summary>
    /// Starts at -1 so the WpnPower getter knows to fill it in.
    /// </summary>
    ObscuredFloat m_wpnPower = -1f;//武器攻击力

    /// <summary>
    /// Backing for the config item_power factor; InitEnemyData multiplies the item damage range of
    /// non-robots by it.
    /// </summary>
    public ObscuredFloat Item_power
    {
        get { return item_power; }
        set { item_power = value; }
    }

    private ObscuredFloat item_power;

    public ItemUseData ItemData { get { return m_itemData; } set { m_itemData = value; } }

    /// <summary>
    /// Item used by non-robot enemies; InitEnemyData loads it from item_ID and scales it by
    /// item_power.
    /// </summary>
    private ItemUseData m_itemData;//道具

    /// <summary>
    /// Cleared by Stop and BasicDead; nothing in this class sets it back to true.
    /// </summary>
    public ObscuredBool Loaded { get { return m_loaded; } set { m_loaded = value; } }

    private ObscuredBool m_loaded;

    public ObscuredInt Wave { get { return m_wave; } set { m_wave = value; } }

    private ObscuredInt m_wave;

    /// <summary>
    /// "-1" is the default for this string and for m_killed, m_guideId and m_guidfire. guideStart
    /// parses Killed as an int, so any value stored there must be numeric.
    /// </summary>
    ObscuredString m_arrived = "-1";//通往某个到达点

    public ObscuredString Arrived { get { return m_arrived; } set { m_arrived = value; } }

    ObscuredString m_killed = "-1";//被某个出生点击杀

    public ObscuredString Killed { get { return m_killed; } set { m_killed = value; } }

    /// <summary>
    /// Starts at -1; this class only stores it.
    /// </summary>
    ObscuredInt m_guideKilled = -1;

    public ObscuredInt guideKilled { get { return m_guideKilled; } set { m_guideKilled = value; } }

    /// <summary>
    /// Guide identifier included in the EnemyBornTime message in Update and sent in the EnemyDie
    /// guide event.
    /// </summary>
    ObscuredString m_guideId = "-1";

    public ObscuredString guideId { get { return m_guideId; } set { m_guideId = value; } }

    ObscuredString m_guidfire = "-1";

    public ObscuredString GuidFire { get { return m_guidfire; } set { m_guidfire = value; } }

    ObscuredInt m_guidBlood1 = 0;

    public ObscuredInt GuidBlood1 { get { return m_guidBlood1; } set { m_guidBlood1 = value; } }

    ObscuredInt m_guidBlood1_guide = 0;

    public ObscuredInt GuidBlood1Guide { get { return m_guidBlood1_guide; } set { m_guidBlood1_guide = value; } }

    /// <summary>
    /// Empty by default; replaced through Borndelay.
    /// </summary>
    string[] m_borndelay = new string[]{
    };

    public string[] Borndelay { get { return m_borndelay; } set { m_borndelay = value; } }

    /// <summary>
    /// While true, Update counts up m_allTime and reports whole seconds to the guide system.
    /// </summary>
    public ObscuredBool m_isUpdate = false;

    /// <summary>
    /// Last whole second reported. Starting at -1 makes the first counted frame, second 0, report
    /// at once.
    /// </summary>
    public ObscuredInt m_oldBornTime = -1;

    public ObscuredFloat m_allTime = 0;

    public ObscuredString SceneRun_CoverID = "-1";

    //武器伤害+3%玩家的30级伤害
    ObscuredString wpnid = string.Empty;
    ObscuredInt wpnid2 = 0;
    ObscuredString damage1 = string.Empty;
    ObscuredString damage2 = string.Empty;
    string temwpnId = string.Empty;
    ObscuredFloat damage1num = 0;
    ObscuredFloat damage2num = 0;

    public ObscuredInt CoverindexPubg = 0;

    #endregion

    /// <summary>
    /// Reports time since m_isUpdate was set, in whole seconds, at most once per second value.
    /// </summary>
    private void Update()
    {
        if (m_isUpdate)
        {
            m_allTime += Time.deltaTime;
            // Casting to int truncates. Example: m_allTime going from 1.98 to 2.01 changes the int
            // from 1 to 2, so "guideId|2" is sent once.
            if ((int)m_allTime != m_oldBornTime)
            {
                m_oldBornTime = (int)m_allTime;
                // Only reported inside a fight scene; m_oldBornTime is updated either way, so
                // seconds passed outside a fight are not sent later.
                if (GuideSystem.Instance().isFightScene())
                {
                    vp_GlobalEvent<string, string>.Send(
                        "GuideSystemEventName",
                        "EnemyBornTime",
                        guideId + "|" + (int)m_allTime);
                }
            }
        }
    }

    #region 引用

    /// <summary>
    /// Disabled in Awake; a dead-animation path in BasicDead turns it off again 3 seconds after the
    /// death animation starts.
    /// </summary>
    private Animator m_animator;

    public Animator Animator { get { return m_animator; } set { m_animator = value; } }

    protected AudioSource m_Audio;

    public AudioSource Audio { get { return m_Audio; } }

    /// <summary>
    /// All child rigidbodies, kept kinematic while alive and released as a ragdoll in BasicDead for
    /// types without a death animation.
    /// </summary>
    private Rigidbody[] m_rigibodys;

    /// <summary>
    /// Target position of this enemy; BasicDead removes it from the shared m_allNextTarget list in
    /// the global behaviour variables.
    /// </summary>
    private Vector3 m_nextTarget;

    public Vector3 NextTarget { get { return m_nextTarget; } set { m_nextTarget = value; } }

    private HitPoint m_hitPoint;

    public HitPoint HitPoint { get { return m_hitPoint; } }

    private BodyPoint[] m_bodyPoint;

    public BodyPoint[] BodyPoint { get { return m_bodyPoint; } set { m_bodyPoint = value; } }

    /// <summary>
    /// Same BodyPoint lookup as m_bodyPoint. Dead walks it to apply forces to each body part's
    /// rigidbody.
    /// </summary>
    public BodyPoint[] m_bodys;

    private Shooter m_shooter;

    public Shooter Shooter { get { return m_shooter; } set { m_shooter = value; } }

    private BehaviorTree m_behaviorTree;

    public BehaviorTree BehaviorTree { get { return m_behaviorTree; } set { m_behaviorTree = value; } }

    private NavMeshAgent m_navMeshAgent;

    public NavMeshAgent NavMeshAgent { get { return m_navMeshAgent; } set { m_navMeshAgent = value; } }

    private RightHand m_rhand;

    public RightHand Rhand { get { return m_rhand; } set { m_rhand = value; } }

    /// <summary>
    /// Warning effect created by CreateAlert for some types and shown by PlayAlert.
    /// </summary>
    private Transform m_firealert;//alert effect

    private LaserOwer m_laserOwner;

    public LaserOwer LaserOwner { get { return m_laserOwner; } }

    private MuzzleFlashOwer m_MuzzleFlashOwer;

    public MuzzleFlashOwer MuzzleFlashOwer { get { return m_MuzzleFlashOwer; } }

    private RPGGun m_rpgGun;

    public RPGGun RpgGun { get { return m_rpgGun; } set { m_rpgGun = value; } }

    private ShrapnelGun m_shrapnelGun;

    public ShrapnelGun ShrapnelGun { get { return m_shrapnelGun; } set { m_shrapnelGun = value; } }

    /// <summary>
    /// GameObject holding the ShrapnelGun, created on the first initShrapnelGun call and reused
    /// after that.
    /// </summary>
    private GameObject m_shrapnelGunPrefab;

    public GameObject m_FireBomb;

    ObscuredFloat m_delayActive;

    public ObscuredFloat DelayActive { get { return m_delayActive; } set { m_delayActive = value; } }

    /// <summary>
    /// Not read anywhere in this class except through State.
    /// </summary>
    E_ENEMY_STATE m_enemyState;

    public E_ENEMY_STATE State { get { return m_enemyState; } set { m_enemyState = value; } }

    #endregion

    /// <summary>
    /// Finds the child parts and builds the weapon effect objects once per instance. Everything
    /// after this depends on an Animator in the children, because the animator is disabled with no
    /// null check.
    /// </summary>
    void Awake()
    {
        m_Audio = GetComponent<AudioSource>();
        m_hitPoint = GetComponentInChildren<HitPoint>();
        m_bodyPoint = GetComponentsInChildren<BodyPoint>();
        m_animator = GetComponentInChildren<Animator>();
        m_animator.enabled = false;
        m_rhand = GetComponentInChildren<RightHand>();
        m_navMeshAgent = GetComponent<NavMeshAgent>();
        m_behaviorTree = GetComponent<BehaviorTree>();
        m_bodys = GetComponentsInChildren<BodyPoint>();

        enemy_HP = 100;
        enemy_CurrentHp = 100;

        // All rigidbodies start kinematic so the body follows the animator and nav agent instead
        // of physics until death.
        m_rigibodys = GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < m_rigibodys.Length; i++)
        {
            m_rigibodys[i].isKinematic = true;
        }

        // Only enemies with a RightHand get the gunfire effect, shooter, laser and RPG gun.
        // CreateWeapon, CreateLaser and CreateAlert use these references, so enemies without a
        // hand must not reach those paths with a null m_laserOwner.
        if (m_rhand)
        {
            GameObject ins = Object.Instantiate(Resources.Load("effect/ef_gunfire"), m_rhand.transform.position, m_rhand.transform.rotation) as GameObject;
            ins.transform.SetParent(m_rhand.transform);
            // Puts the effect at fixed local offsets and rotation under the hand, so muzzle and
            // laser line up with the hand bone.
            ins.transform.localPosition = new Vector3(0, -0.679f, 0.09f);
            ins.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
            ins.transform.localScale = Vector3.one;
            m_laserOwner = ins.GetComponentInChildren<LaserOwer>();
            m_MuzzleFlashOwer = ins.GetComponentInChildren<MuzzleFlashOwer>();
            m_shooter = ins.GetComponent<Shooter>();

            GameObject rpgGame = Object.Instantiate(Resources.Load("items/RPG_Gun"), m_rhand.transform.position, m_rhand.transform.rotation) as GameObject;
            rpgGame.transform.SetParent(m_rhand.transform);
            // The RPG gun stays hidden until CreateWeapon switches it on for RPG and COWBOY types.
            rpgGame.SetActive(false);
            m_rpgGun = rpgGame.GetComponent<RPGGun>();
        }

        // Lets other code trigger HitEffect on this GameObject with the hit transform; OnDestroy
        // removes the registration.
        vp_TargetEvent<Transform>.Register(this.gameObject, EventName.ENEMY_HIT_EFFECT, HitEffect);
    }

    /// <summary>
    /// Needs m_rhand. The first call creates the carrier object and later calls reuse it, so repeat
    /// calls only re-parent, hide and run Init again.
    /// </summary>
    public void initShrapnelGun()
    {
        if (m_shrapnelGunPrefab == null)
        {
            m_shrapnelGunPrefab = new GameObject();
            m_shrapnelGunPrefab.AddComponent<ShrapnelGun>();
        }

        m_shrapnelGunPrefab.transform.SetParent(m_rhand.transform);
        m_shrapnelGunPrefab.SetActive(false);
        m_shrapnelGun = m_shrapnelGunPrefab.GetComponent<ShrapnelGun>();
        m_shrapnelGun.Init();
    }

    /// <summary>
    /// Pairs with the registration in Awake so the event system keeps no handler for a destroyed
    /// object.
    /// </summary>
    private void OnDestroy()
    {
        vp_TargetEvent<Transform>.Unregister(this.gameObject, EventName.ENEMY_HIT_EFFECT, HitEffect);
    }


    GameObject m_ef_expolsion;

    public Transform m_namep;

    /// <summary>
    /// Creates the name plate at the HitPoint position, so a HitPoint child is required. It is
    /// parented to this enemy so it moves with it.
    /// </summary>
    void Start()
    {
        GameObject namep = GameObject.Instantiate(Resources.Load("actor/common/EnemyPlate"), this.HitPoint.transform.position, this.transform.rotation) as GameObject;
        m_namep = namep.transform;
        m_namep.SetParent(this.transform);
        // Lets the plate fill itself from this model; SetData sends the same event again on every
        // respawn.
        vp_TargetEvent<EnemyModel>.Send(m_namep, EventName.ENEMY_NAME_CREATE, this, vp_TargetEventOptions.DontRequireReceiver);
    }

    RobotData m_robotData;

    public RobotData RobotData { get { return m_robotData; } set { m_robotData = value; } }

    ObscuredBool m_isArrived = false;

    public ObscuredBool IsArrived { get { return m_isArrived; } set { m_isArrived = value; } }

    /// <summary>
    /// Starts true, is set to false at the end of InitEnemyData and back to true by Dead and
    /// ResetState; IsDead returns it.
    /// </summary>
    ObscuredBool m_enemyDead = true;

    public ObscuredBool EnemyDead { get { return m_enemyDead; } set { m_enemyDead = value; } }

    /// <summary>
    /// Set to true in PlayerKilledHand just before the drop notification is sent.
    /// </summary>
    ObscuredBool m_limitDropNum;

    public ObscuredBool LimitDropNum { get { return m_limitDropNum; } set { m_limitDropNum = value; } }

    /// <summary>
    /// What CreateWeapon passes to the shooter as the attack source: this model by default, or a
    /// partner component for robots.
    /// </summary>
    public object m_attackSource;

    public object AttackSource { get { return m_attackSource; } set { m_attackSource = value; } }

    /// <summary>
    /// Sends GAMEFAIL_MODE on the first call only; the flag is never cleared in this class, so
    /// later calls on the same instance do nothing.
    /// </summary>
    public void EscapeSucess()
    {
        if (!m_IsEscaped)
        {
            vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE, this);
            m_IsEscaped = true;
        }
    }

    ObscuredBool m_IsEscaped = false;

    /// <summary>
    /// CreateEnemy
    /// </summary>
    /// <param name="enemy_ID"></param>
    public void CreateEnemy(string enemy_ID)
    {
        // The order matters: SetData sets enemy_type and WeaponData, which CreateAlert and
        // CreateWeapon read.
        SetData(enemy_ID);
        CreateAlert();
        CreateWeapon();
    }

    //激活无敌buff
    void ActiveEffect(bool a)
    {
        // Passing false to GetComponentsInChildren returns only active InviccibleEffect objects,
        // so a call can only affect effects that are already showing.
        InviccibleEffect[] invicles = transform.GetComponentsInChildren<InviccibleEffect>(false);
        foreach (InviccibleEffect item in invicles)
        {
            item.gameObject.SetActive(a);
        }
    }

    /// <summary>
    /// SetData
    /// </summary>
    /// <param name="enemy_ID"></param>
    public void SetData(string enemy_ID)
    {
        // Rebuilds the enemy for a (re)spawn: resets state, loads data, prepares type-specific
        // visuals and sends RESURGENCE. CreateEnemy calls it, and it can be called again on a
        // pooled object.
        State = E_ENEMY_STATE.Normal;
        this.enemy_ID = enemy_ID;
        ActiveEffect(false);
        //InitData
        InitEnemyData();

        IsArrived = false;
        // The raw numbers are UAV, HELICOPTER, FORT and FORTRESS. These get the idle/explosion
        // effect under the HitPoint; their nav agent is left alone here.
        if (enemy_type == 16 || enemy_type == 26 || enemy_type == 27 || enemy_type == 28)
        {
            // Created once per instance and reused on later spawns; BasicDead detaches it from the
            // UAV on death, so this re-parents and hides it again.
            if (m_ef_expolsion == null)
            {
                m_ef_expolsion = GameObject.Instantiate(Resources.Load("effect/ef_m009_uav_idle"), Vector3.zero, Quaternion.identity) as GameObject;
            }

            m_ef_expolsion.SetActive(false);
            m_ef_expolsion.transform.SetParent(m_hitPoint.transform);
            m_ef_expolsion.transform.localPosition = Vector3.zero;
            m_ef_expolsion.transform.localScale = Vector3.one;
        }
        else
        {
            // All other types, including TANK, take this branch.
            var typpr = (E_ENEMY_TYPE)enemy_type;

            if (typpr == E_ENEMY_TYPE.COWBOY)
            {
                SetCowBoyWeaponPos();
            }

            //NavMeshAgent
            m_navMeshAgent.enabled = false;

            if (typpr == E_ENEMY_TYPE.TANK || typpr == E_ENEMY_TYPE.FORT)
            {
                // Restores the white tint, undoing the black that BasicDead applies to a dead
                // TANK.
                SetTankDeadState(Color.white);
            }
        }

        // After the first Start the plate exists; Dead hides it, so a respawn shows it again and
        // refreshes its contents.
        if (m_namep)
        {
            m_namep.gameObject.SetActive(true);
            vp_TargetEvent<EnemyModel>.Send(m_namep, EventName.ENEMY_NAME_CREATE, this, vp_TargetEventOptions.DontRequireReceiver);
        }

        //狙击手
        if (m_shooter)
        {
            m_shooter.ShowEffect(1);
        }

        // Sent last, after all data is loaded, so listeners on this object see the new values.
        vp_TargetEvent.Send(this.gameObject, EventName.RESURGENCE, vp_TargetEventOptions.DontRequireReceiver);
    }

    //牛仔枪体位置
    void SetCowBoyWeaponPos()
    {
        // Moves the gun carrier that holds the laser owner to a fixed pose for the cowboy model;
        // needs the hand setup from Awake.
        var parent = m_laserOwner.transform.parent;
        parent.localPosition = new Vector3(0f, -1.11f, 0.81f);
        parent.localRotation = Quaternion.Euler(new Vector3(47.2f, 0f, 0f));
    }
    /// <summary>
    /// Fills every stat field from the enemy, enemyAI and defense tables, then overwrites them for
    /// robot types according to the game mode. It always ends by loading weapon data and adding
    /// handler components. An empty or missing item_ID produces one ItemUseData per Split result,
    /// because Split on an empty string returns one empty element.
    /// </summary>
    void InitEnemyData()
    {
        enemy_model = enemy.Instance().getById(enemy_ID, "enemy_model");
        enemy_type = enemy.Instance().getIntById(enemy_ID, "enemy_type");
        enemy_name = enemy.Instance().getById(enemy_ID, "enemy_name");
        enemy_LV = enemy.Instance().getById(enemy_ID, "enemy_LV");
        enemy_HP = enemy.Instance().getFloatById(enemy_ID, "enemy_HP");
        enemy_def = enemy.Instance().getFloatById(enemy_ID, "enemy_def");

        // Starts at full HP. It is written directly, so no HP-change event fires here, and the
        // later robot branches that change enemy_HP do not update it again except for
        // ZOMBIE_BOSS2.
        enemy_CurrentHp = enemy_HP;
        enemy_speed = enemy.Instance().getFloatById(enemy_ID, "enemy_speed");
        enemy_atk = enemy.Instance().getFloatById(enemy_ID, "enemy_atk");
        enemyAI_ID = enemy.Instance().getById(enemy_ID, "enemyAI_ID");
        Enemy_HitRate = enemy.Instance().getFloatById(enemy_ID, "hit_probability");
        aim_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_lowerlimit");
        aim_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_upperlimit");
        aim_reload = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_reload");
        aim_move = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_move");
        reload_yes = enemyAI.Instance().getFloatById(enemyAI_ID, "reload_yes");
        reload_no = enemyAI.Instance().getFloatById(enemyAI_ID, "reload_no");
        shot_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_lowerlimit");
        shot_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_upperlimit");
        shot_stay = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_stay");
        shot_move = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_move");
        shot_fire = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_fire");
        shot_other = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_other");
        gap_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "gap_lowerlimit");
        gap_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "gap_upperlimit");
        aim_crouch = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_crouch");
        shot_crouch = enemyAI.Instance().getFloatById(enemyAI_ID, "shot_crouch");
        aim_delay_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_delay_lowerlimit");
        aim_delay_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_delay_upperlimit");
        idle_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "idle_lowerlimit");
        idle_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID, "idle_upperlimit");
        move_idle = enemyAI.Instance().getFloatById(enemyAI_ID, "move_idle");
        aim_idle = enemyAI.Instance().getFloatById(enemyAI_ID, "aim_idle");
        hurt_dodge = enemyAI.Instance().getFloatById(enemyAI_ID, "hurt_dodge");
        atk_distance = enemyAI.Instance().getFloatById(enemyAI_ID, "atk_distance");

        // Same row for all enemies, so the part factors do not vary by enemy.
        def_head = defense.Instance().getFloatById("1", "def_head");
        def_body = defense.Instance().getFloatById("1", "def_body");
        def_limbs = defense.Instance().getFloatById("1", "def_limbs");

        wpn_all_ID = enemy.Instance().getById(enemy_ID, "wpn_all_ID");
        m_weaponData = new WeaponData();
        // A fresh RobotData per spawn; the PVP branch replaces it with a shared instance from
        // PvpManager.
        this.RobotData = new global::RobotData();
        RobotData.m_team = E_TEAM.None;

        // PVE robot in a PVE level: its stats scale from the player's HP and defence by PveCoe,
        // and it joins the player's team list.
        if (enemy_type == (int)E_ENEMY_TYPE.PVE_ROBOT && GlobalLevelData.Instance.IsPve())
        {
            enemy_HP = PveManager.PvePlayerHp * PveManager.Instance.PveCoe;
            enemy_def = PlayerDataManager.GetInstance().m_playerData.hero_total_def * PveManager.Instance.PveCoe;

            // Range on ints excludes the top, so i is 1..14. It is padded to two digits: 7 becomes
            // "07", giving for example "61107" followed by the mode ID.
            var i = UnityEngine.Random.Range(1, 15);
            string s = i.ToString();
            if (s.Length < 2)
            {
                s = string.Format("0{0}", s);
            }
            wpn_all_ID = string.Format("611{0}{1}", s, PveManager.Instance.GetModeId());

            var itemIds = enemy.Instance().getById(enemy_ID, "item_ID").Split('|');
            foreach (string itemId in itemIds)
            {
                var t = new ItemUseData();
                t.LoadDataById(itemId);
                // Both ends of the damage range get the same value, so these items deal a fixed
                // amount.
                t.Item_damage_lower = pve_level_mode.Instance().getFloatById(PveManager.Instance.GetModeId(), "items_demage");
                t.Item_damage_upper = pve_level_mode.Instance().getFloatById(PveManager.Instance.GetModeId(), "items_demage");
                RobotData.m_items.Add(t);
            }

            // Post-increment: this robot gets the current index and the next PVE robot gets the
            // one after.
            RobotData.m_id = PveManager.PveEnemyIndex++;
            RobotData.m_name = RankManager.Instance.ComposeName().ToString();
            RobotData.m_kill = 0;
            RobotData.m_dead = 0;
            RobotData.m_weaponID = wpn_all_ID;
            RobotData.m_blood = enemy_HP;
            RobotData.m_attack = enemy_atk;
            RobotData.m_defend = Enemy_def;
            // Range(2, 6) gives 2 to 5 grenades and, below, 2 to 5 rockets.
            RobotData.m_grenadeCount = UnityEngine.Random.Range(2, 6);
            RobotData.m_rpgCount = UnityEngine.Random.Range(2, 6);
            RobotData.m_score = 0;
            RobotData.m_firstSpawn = true;

            PveManager.Instance.PlayerTeam.Add(RobotData);

        }

        // Actor robots, and PVE robots in a boss-challenge level, get fixed stats and a random
        // weapon. This check is separate from the PVE one above, so both can run for one enemy if
        // both mode checks are true.
        if (enemy_type == (int)E_ENEMY_TYPE.Actor || (enemy_type == (int)E_ENEMY_TYPE.PVE_ROBOT && GlobalLevelData.Instance.IsBossCLG()))
        {
            var itemIds = enemy.Instance().getById(enemy_ID, "item_ID").Split('|');
            foreach (string itemId in itemIds)
            {
                var t = new ItemUseData();
                t.LoadDataById(itemId);
                t.Item_damage_lower = 10;
                t.Item_damage_upper = 100;
                RobotData.m_items.Add(t);
            }

            // s is 1..9 and L is 1..3. Example: L "2" and s "7" give "71207001", and Substring(1,
            // 4) of that is "1207", the key looked up in wpnConfig.
            var i = UnityEngine.Random.Range(1, 10);
            string s = i.ToString();
            var j = UnityEngine.Random.Range(1, 4);
            string L = j.ToString();
            wpn_all_ID = string.Format("71{0}0{1}001", L, s);
            temwpnId = wpn_all_ID;
            var temwpn = wpnConfig.Instance().getById(temwpnId.Substring(1, 4), "wpn_type");

            // wpnid and wpnid2 are set here, but this branch does not use them later; a wpn_type
            // other than "1" to "3" leaves them as they were.
            switch (temwpn)
            {
                case "1":
                    wpnid = temwpnId.Substring(1, 4) + "_9";
                    wpnid2 = 30;
                    break;
                case "2":
                    wpnid = temwpnId.Substring(1, 4) + "_9";
                    wpnid2 = 40;
                    break;
                case "3":
                    wpnid = temwpnId.Substring(1, 4) + "_9";
                    wpnid2 = 40;
                    break;
            }
            RobotData.m_attack = 1000;
            RobotData.m_defend = Enemy_def;
            RobotData.m_grenadeCount = UnityEngine.Random.Range(2, 6);
            RobotData.m_rpgCount = UnityEngine.Random.Range(2, 6);
            RobotData.m_score = 0;
            RobotData.m_weaponID = wpn_all_ID;

            // Actor robots go to the Box team; boss-challenge PVE robots fight on the player's
            // side.
            if (enemy_type == (int)E_ENEMY_TYPE.Actor)
            {
                RobotData.m_team = E_TEAM.Box;
            }
            else
            {
                RobotData.m_team = E_TEAM.Player;
            }

            RobotData.m_blood = 100;
            RobotData.m_kill = 0;
            RobotData.m_dead = 0;
            RobotData.m_id = 0;
            RobotData.m_name = base.gameObject.name.ToString();
        }
        // PUBG
        if (enemy_type == (int)E_ENEMY_TYPE.PUBG_ROBOT)
        {
            enemy_HP = 25000f * PUBGManager.Instance.PUBGCoe * (float)PUBGDataMag.PUBGAiList[0].hp;
            enemy_def = 0;
            var i = UnityEngine.Random.Range(1, 10);
            string s = i.ToString();
            string L = UnityEngine.Random.Range(1, 4).ToString();
            wpn_all_ID = string.Format("71{0}0{1}001", L, s);
            var itemIds = enemy.Instance().getById(enemy_ID, "item_ID").Split('|');
            foreach (string itemId in itemIds)
            {
                var an = enemy.Instance().getFloatById(enemy_ID, "item_power");
                var t = new ItemUseData();
                t.LoadDataById(itemId);
                RobotData.m_items.Add(t);
            }

            // A roll of 1..99 chooses a single or double surname column (50 of 99 values pick
            // single); another roll chooses the female or male given-name column.
            int ak = UnityEngine.Random.Range(1, 100);

            string pn = ak <= 50 ? "surname_single" : "surname_double";

            int boyorgir = UnityEngine.Random.Range(1, 100);

            string aaa = boyorgir <= 50 ? "name_woman" : "name_man";

            // 名字文本里面2行

            int ia = UnityEngine.Random.Range(1, 435);

            // The same row number ia (1..434) is used for both the surname and the given name.
            string boy = chiji_name.Instance().getById(ia.ToString(), pn);

            string boy2 = chiji_name.Instance().getById(ia.ToString(), aaa);

            enemy_name = boy + boy2;



            RobotData.m_name = enemy_name;
            RobotData.m_kill = 0;
            RobotData.m_dead = 0;
            RobotData.m_weaponID = wpn_all_ID;
            RobotData.m_blood = enemy_HP;
            temwpnId = wpn_all_ID;
            var temwpn = wpnConfig.Instance().getById(temwpnId.Substring(1, 4), "wpn_type");

            // wpn_type "1" gives a promote multiplier of 30 and "2" or "3" give 40; all three use
            // the "_9" row of the four-digit weapon key.
            switch (temwpn)
            {
                case "1":
                    wpnid = temwpnId.Substring(1, 4) + "_9";
                    wpnid2 = 30;
                    break;
                case "2":
                    wpnid = temwpnId.Substring(1, 4) + "_9";
                    wpnid2 = 40;
                    break;
                case "3":
                    wpnid = temwpnId.Substring(1, 4) + "_9";
                    wpnid2 = 40;
                    break;
            }

            // Attack is (star fire power + promote fire power × multiplier) × the hurt factor.
            // Example: 100 + 5 × 30 = 250, and with hurt 2 that is 500. A non-numeric fire_power
            // string makes Convert.ToSingle throw.
            damage1 = wpn_star.Instance().getById(wpnid, "fire_power");
            damage1num = System.Convert.ToSingle((string)damage1);
            damage2 = wpn_promote.Instance().getById(wpnid, "fire_power");
            damage2num = System.Convert.ToSingle((string)damage2) * wpnid2;
            float all = damage1num + damage2num;
            enemy_atk = (System.Convert.ToSingle(all) * (float)PUBGDataMag.PUBGAiList[0].hurt);
            RobotData.m_attack = enemy_atk;
            RobotData.m_defend = Enemy_def;
            RobotData.m_grenadeCount = UnityEngine.Random.Range(2, 6);
            RobotData.m_rpgCount = UnityEngine.Random.Range(2, 6);
            RobotData.m_score = 0;
            RobotData.m_firstSpawn = true;
            // PUBG robots are always on the Enemy team, which later puts them on the Enemy layer.
            RobotData.m_team = E_TEAM.Enemy;
            RobotData.m_id = PUBGManager.PUBGEnemyIndex++;
            // Counts live PUBG robots; BasicDead decrements it.
            PUBGManager.RobotNum++;
        }

        else if (enemy_type == (int)E_ENEMY_TYPE.PVP_ROBOT)
        {
            //pvp敌人
            RobotData = PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam][((int)PvpManager.PvpEnemyIndex) + 1];
            // The robot comes from the shared AllTeam dictionary at PvpEnemyIndex + 1, so this
            // model and PvpManager share one RobotData object.
            wpn_all_ID = RobotData.m_weaponID;
            // In a match, stats come from the PvpAiList entry at PvpEnemyIndex. With IsPvpCoeMatch
            // they scale the player's HP and defence by that entry's factors; otherwise the
            // entry's values are used as they are.
            if (PvpManager.Instance.IsMatch())
            {
                enemy_name = PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].name;
                enemy_HP = PvpManager.IsPvpCoeMatch ?
                (PvpManager.PvpPlayerHp * (float)PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].hp) :
                (float)PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].hp;
                enemy_LV = PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].level.ToString();
                enemy_def = PvpManager.IsPvpCoeMatch ?
                (float)(PlayerDataManager.GetInstance().m_playerData.hero_total_def * PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].defend) :
                (float)PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].defend;
                enemyAI_ID = PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].ai_ID.ToString();
                if (PvpManager.IsPvpCoeMatch)//自由对战
                {
                    // wpn_type 2 weapons hit much harder per shot. Example: player HP 3000 and
                    // hurt 1 give 3000/1.5 = 2000 attack, against 3000/20 = 150 for other types.
                    if (wpnConfig.Instance().getIntById(wpn_all_ID, "wpn_type") == 2)
                    {
                        enemy_atk = PvpManager.PvpPlayerHp / 1.5f * (float)PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].hurt;
                    }
                    else
                    {
                        enemy_atk = PvpManager.PvpPlayerHp / 20f * (float)PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].hurt;
                    }
                    // Appends "001" to the weapon ID; the same ID is already stored in
                    // RobotData.m_weaponID, which is not updated here.
                    wpn_all_ID = string.Format("{0}001", wpn_all_ID);
                    // The index is advanced here, so the grenade and rocket counts below read
                    // entry PvpEnemyIndex - 1, the same entry used above. The non-coe match path
                    // does not advance the index.
                    RobotData.m_id = PvpManager.PvpEnemyIndex++;
                    RobotData.m_kill = 0;
                    RobotData.m_dead = 0;
                    RobotData.m_grenadeCount = PvpManager.PvpAiList[(int)PvpManager.PvpEnemyIndex - 1].grenade_count;
                    RobotData.m_rpgCount = PvpManager.PvpAiList[(int)PvpManager.PvpEnemyIndex - 1].rpg_count;
                    RobotData.m_blood = enemy_HP;
                    RobotData.m_attack = enemy_atk;
                    RobotData.m_defend = Enemy_def;
                    RobotData.m_firstSpawn = true;
                }
                else
                {
                    enemy_atk = (float)PvpManager.PvpAiList[PvpManager.PvpEnemyIndex].hurt;
                }
            }
            else
            {
                // Outside a match, HP, defence and attack all scale from the player by
                // PvpRobotCoe, and each robot gets 5 grenades and 5 rockets.
                enemy_HP = PvpManager.PvpPlayerHp * PvpManager.PvpRobotCoe;
                enemy_def = PlayerDataManager.GetInstance().m_playerData.hero_total_def * PvpManager.PvpRobotCoe;

                if (wpnConfig.Instance().getIntById(wpn_all_ID, "wpn_type") == 2)
                {
                    enemy_atk = PvpManager.PvpPlayerHp / 1.5f * PvpManager.PvpRobotCoe;
                }
                else
                {
                    enemy_atk = PvpManager.PvpPlayerHp / 20f * PvpManager.PvpRobotCoe;
                }
                wpn_all_ID = string.Format("{0}001", wpn_all_ID);
                RobotData.m_id = PvpManager.PvpEnemyIndex++;
                RobotData.m_kill = 0;
                RobotData.m_dead = 0;
                RobotData.m_grenadeCount = 5;
                RobotData.m_rpgCount = 5;
                RobotData.m_blood = enemy_HP;
                RobotData.m_attack = enemy_atk;
                RobotData.m_defend = Enemy_def;
                RobotData.m_firstSpawn = true;
            }

            var itemIds = enemy.Instance().getById(enemy_ID, "item_ID").Split('|');
            foreach (string itemId in itemIds)
            {
                var an = enemy.Instance().getFloatById(enemy_ID, "item_power");
                var t = new ItemUseData();
                t.LoadDataById(itemId);
                RobotData.m_items.Add(t);
            }
        }
        // boss
        else if (enemy_type == (int)E_ENEMY_TYPE.ZOMBIE_BOSS2)
        {
            // Random factor from 0.800 to 1.199, since Next excludes 1200; it multiplies both
            // results below.
            double b = new System.Random().Next(800, 1200) / 1000.0;

            var AIscalewrong = SaveManager.Instance.GetBCLGWinRate();
            var p1 = boss_level.Instance().getFloatById("1", "expect_wrong_time");
            var p2 = boss_level.Instance().getFloatById("1", "expect_attack_time");
            // The value grows with the player's total HP and falls as the stored win rate drops.
            // Example: HP 10000, p1 20 and win rate 0.5 give 10000 / (20 × 1.0) = 500 before the
            // random factor.
            var hpResult = (PlayerDataManager.GetInstance().m_playerData.hero_total_HP / (p1 * (1.5f - AIscalewrong))) * (float)b;

            PlayerData m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            // Weapon factor 0.5 at fire power 0, falling in a straight line to 0.25 at 5923.
            // Example: power 2961.5 gives 0.375.
            float AIscaleAttack = (5923f - (float)m_playerData.WeaponData.Weapon_fire_power) * 0.25f / 5923f + 0.25f;
            // Win-rate factor from 0.25 at rate 0 to 1.0 at rate 1; it is added to the weapon
            // factor above.
            float AIscalewin = AIscalewrong * 0.75f + 0.25f;
            float AIscaleattcak = AIscaleAttack + AIscalewin;
            float atkResult = p2 * (float)m_playerData.WeaponData.Weapon_fire_power * AIscaleattcak * (float)b;
            this.RobotData.m_attack = hpResult;
            enemy_HP = atkResult;
            enemy_CurrentHp = enemy_HP;
        }

        // Marks the enemy alive only after all data is set; IsDead reads this flag.
        EnemyDead = false;

        // Loaded after the branches because they may rewrite wpn_all_ID.
        m_weaponData.LoadDataById(wpn_all_ID);

        // Non-robots get drop, factor and hit handlers once (existing components are kept on
        // respawn) and a damage-scaled item. Robots get a warning handler instead.
        if (!isRobot(enemy_type))
        {
            if (gameObject.GetComponent<DropHand>() == null) gameObject.AddComponent<DropHand>();
            if (gameObject.GetComponent<EnemyFactor>() == null) gameObject.AddComponent<EnemyFactor>();
            if (gameObject.GetComponent<HitHand>() == null) gameObject.AddComponent<HitHand>();

            string id = enemy.Instance().getById(enemy_ID, "item_ID");
            item_power = enemy.Instance().getFloatById(enemy_ID, "item_power");
            m_itemData = new ItemUseData();
            m_itemData.LoadDataById(id);
            // Example: a 50..80 damage range with item_power 1.2 becomes 60..96.
            m_itemData.Item_damage_lower *= item_power;
            m_itemData.Item_damage_upper *= item_power;

            vp_TargetEvent<EnemyModel>.Send(gameObject, EventName.SET_ENEMY_OTHER_DATA, this, vp_TargetEventOptions.DontRequireReceiver);
        }

        else
        {
            if (gameObject.GetComponent<AIWarningHandler>() == null) gameObject.AddComponent<AIWarningHandler>();
        }

        // Enemy-team PVP and PUBG robots are forced onto the Enemy layer, root and colliders
        // alike, so the collider cache registers them as enemies.
        if (enemy_type == (int)E_ENEMY_TYPE.PVP_ROBOT && RobotData.m_team == E_TEAM.Enemy ||
            enemy_type == (int)E_ENEMY_TYPE.PUBG_ROBOT && RobotData.m_team == E_TEAM.Enemy)
        {
            this.gameObject.layer = Layers.Enemy;
            BindColliders(true);
        }
        else
        {
            BindColliders();
        }      

    }
    
    /// <summary>
    /// Includes inactive colliders. With _pvpEnemy, every collider is moved to the Enemy layer
    /// first. Only colliders on the Enemy, People or Partner layer are registered, each mapped to
    /// this root object in ColliderCache.
    /// </summary>
    void BindColliders(bool _pvpEnemy = false)
    {
        var Colliders = base.GetComponentsInChildren<Collider>(true);
        for (int i = 0; i < Colliders.Length; i++)
        {
            if (_pvpEnemy)
            {
                Colliders[i].gameObject.layer = Layers.Enemy;
            }
            var _layer = Colliders[i].gameObject.layer;
            if (_layer == Layers.Enemy || _layer == Layers.People || _layer == Layers.Partner)
            {
                ColliderCache.Instance.Add(Colliders[i].gameObject, gameObject);
            }
        }
    }

    #region enemy use

    int GetRandNum()
    {
        int[] nums = new int[15];

        for (int i = 0; i < nums.Length; i++)
        {
            nums[i] = i + 1;

            if (nums[i] == 8)
            {
                nums[i] = 9;
            }
        }

        return nums[UnityEngine.Random.Range(0, 13)];
    }

    /// <summary>
    /// SetEnemyBehavior
    /// </summary>
    public void SetEnemyBehavior()
    {
        // Attaches the cached behaviour tree for this enemy_type and enables then disables it, so
        // the call ends with the tree stopped.
        BehaviorTree behavior = GetComponent<BehaviorTree>();
        behavior.ExternalBehavior = AIBehaviorTreeCache.Instance.Get(enemy_type);
        behavior.EnableBehavior();
        behavior.DisableBehavior();
    }

    /// <summary>
    /// Does nothing without a right hand. It needs WeaponData from InitEnemyData and the shooter,
    /// laser owner and RPG gun created in Awake.
    /// </summary>
    private void CreateWeapon()
    {
        if (m_rhand)
        {
            // A null, "-1" or empty model name means no visible weapon model; the laser and
            // shooter setup below still runs.
            if (WeaponData.wpn_model != null && WeaponData.wpn_model != "-1" && WeaponData.wpn_model != string.Empty)
            {
                Object obj = Resources.Load("items/" + WeaponData.wpn_model);
                if (obj == null)
                {
                    Debugger.LogError("Resources Can not find items/" + WeaponData.wpn_model);
                }
                else
                {
                    GameObject weapon = Object.Instantiate(obj) as GameObject;

                    weapon.transform.parent = m_rhand.transform;
                    weapon.transform.localScale = Vector3.one;
                    weapon.transform.localPosition = Vector3.zero;
                    weapon.transform.localRotation = Quaternion.identity;

                    // These types keep the weapon model under the hand but hidden.
                    if (enemy_type == (int)E_ENEMY_TYPE.UAV
                        || enemy_type == (int)E_ENEMY_TYPE.COWBOY
                        || enemy_type == (int)E_ENEMY_TYPE.ZOMBIE_THROW
                        || enemy_type == (int)E_ENEMY_TYPE.GOLDENENEMY
                        || enemy_type == (int)E_ENEMY_TYPE.TANK
                        || enemy_type == (int)E_ENEMY_TYPE.HELICOPTER)
                    {
                        weapon.SetActive(false);
                    }

                    if (isRobot(enemy_type))
                    {
                        weapon.AddComponent<RobotGun>();
                    }
                }
            }

            CreateLaser();

            // Default source is this model; robots replace it below.
            m_attackSource = this;

            if (isRobot(enemy_type))
            {
                if (enemy_type == (int)E_ENEMY_TYPE.PVE_ROBOT)
                {
                    m_attackSource = transform.GetComponent<Robot.PvePartner>();
                }
                else
                {
                    if (RobotData.m_team == E_TEAM.Player)
                    {
                        m_attackSource = UnGfx.GetSafeComponent<Robot.PvpPartner>(gameObject);
                    }
                    else if (RobotData.m_team == E_TEAM.Enemy)
                    {
                        // For enemy-team robots the PvpEnemy component is only fetched, and
                        // m_attackSource stays this model.
                        var temppvp = UnGfx.GetSafeComponent<Robot.PvpEnemy>(gameObject);
                    }
                }
            }

            m_shooter.SetWeaponData(m_attackSource);

            // RPG and COWBOY show the RPG gun that Awake created hidden.
            if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.RPG || (E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.COWBOY)
            {
                m_rpgGun.gameObject.SetActive(true);
            }
        }
    }

    private void CreateLaser()
    {
        // SNIPE and RPG get weapon type 2 whatever the config says, before the laser is built from
        // WeaponData.
        switch ((E_ENEMY_TYPE)enemy_type)
        {
            case E_ENEMY_TYPE.SNIPE:
            case E_ENEMY_TYPE.RPG:
                WeaponData.wpn_type = 2;
                break;
        }

        // laser 
        WeaponData.CreateLaser(this.gameObject, m_laserOwner.transform);
        // Needs m_laserOwner from Awake; enemies without a right hand never reach here because
        // CreateWeapon checks m_rhand first.
        m_laserOwner.SetLaserScope();
    }

    private void CreateAlert()
    {
        // Red warning for SNIPE, BOSSSHOOTER and UAV, yellow for RPG, none for other types. The
        // effect starts at the laser owner, is parented to the first BodyPoint and stays hidden
        // until PlayAlert.
        if (enemy_type == (int)E_ENEMY_TYPE.SNIPE
            || enemy_type == (int)E_ENEMY_TYPE.BOSSSHOOTER
            || enemy_type == (int)E_ENEMY_TYPE.UAV)
        {
            GameObject firealert = ResoucesLoading.Instance.Instantiate(ResoucesLoading.DIREN_YUJING_HONG, m_laserOwner.transform.position, m_laserOwner.transform.rotation);
            firealert.transform.SetParent(BodyPoint[0].gameObject.transform);
            firealert.SetActive(false);
            m_firealert = firealert.transform;
        }
        else if (enemy_type == (int)E_ENEMY_TYPE.RPG)
        {
            GameObject firealert = ResoucesLoading.Instance.Instantiate(ResoucesLoading.DIREN_YUJING_HUANG, m_laserOwner.transform.position, m_laserOwner.transform.rotation);
            firealert.transform.SetParent(BodyPoint[0].gameObject.transform);
            firealert.SetActive(false);
            m_firealert = firealert.transform;
        }
    }

    /// <summary>
    /// PlayAlert
    /// </summary>
    public void PlayAlert()
    {
        // For the seven listed types, RPGALERT is sent globally. RPG, UAV, HELICOPTER and FORT
        // also play the warning sound (COWBOY, TANK and BaoJun do not). Any enemy with a fire
        // alert then shows and plays it.
        if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.RPG
            || (E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.UAV
            || (E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.COWBOY
            || (E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.TANK
            || (E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.HELICOPTER
            || (E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.FORT
            || (E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.BaoJun
            )
        {
            if ((E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.COWBOY
                && (E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.TANK
                && (E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.BaoJun
                )
            {
                AudioMusicManager.Play3DEffectByID("fight_rpg_waring", audio, false);
            }
            vp_GlobalEvent.Send(EventName.RPGALERT);
        }

        if (m_firealert)
        {
            m_firealert.gameObject.SetActive(true);
            m_firealert.GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// GetAiId
    /// </summary>
    /// <returns></returns>
    public float GetAiFloatValue(string key)
    {
        // Robots read the pve_AI table and other enemies read enemyAI, both keyed by enemyAI_ID.
        // The PVP match branch can overwrite that ID from the AI list.
        CSVReader readerAi = isRobot(enemy_type) ? ConfigManager.GetCsvData("pve_AI") : ConfigManager.GetCsvData("enemyAI");
        float str = readerAi.getFloatById(enemyAI_ID, key);
        return str;
    }
    public string GetAiStrValue(string key)
    {
        CSVReader readerAi = isRobot(enemy_type) ? ConfigManager.GetCsvData("pve_AI") : ConfigManager.GetCsvData("enemyAI");
        string str = readerAi.getById(enemyAI_ID, key);
        return str;
    }

    public int GetItemValue()
    {
        // Parses item_ID as a single int, so a "|"-joined list like the ones the robot branches
        // split is not handled here.
        int str = enemy.Instance().getIntById(enemy_ID, "item_ID");
        return str;
    }

    public float GetSkillFloatValue(string id, string param)
    {
        // A table value of -1 is returned as 0, so callers get 0 for an unset skill parameter.
        float value = 0f;
        value = boss_skill.Instance().getFloatById(id, param);

        if (value == -1)
        {
            value = 0;
        }

        return value;
    }
    #endregion

    /// <summary>
    /// Stop
    /// </summary>
    public void Stop()
    {
        // Vehicle types (UAV, HELICOPTER, FORT, FORTRESS) only lose the animator and loaded flag,
        // ZOMBIE_BOMB only loses its nav agent, and every other type loses all three.
        switch ((E_ENEMY_TYPE)enemy_type)
        {
            case E_ENEMY_TYPE.UAV:
            case E_ENEMY_TYPE.HELICOPTER:
            case E_ENEMY_TYPE.FORT:
            case E_ENEMY_TYPE.FORTRESS:
                m_animator.enabled = false;
                m_loaded = false;
                break;
            case E_ENEMY_TYPE.ZOMBIE_BOMB:
                m_navMeshAgent.enabled = false;
                break;
            default:
                m_navMeshAgent.enabled = false;
                m_animator.enabled = false;
                m_loaded = false;
                break;
        }
    }

    /// <summary>
    /// SelfDead(BehaviorDead)
    /// </summary>
    public void SelfDead()
    {
        // ENEMYDEAD goes out before the death handling. Only ZOMBIE_BOMB counts as killed, which
        // allows its death voice in BasicDead.
        vp_GlobalEvent<EnemyModel>.Send(EventName.ENEMYDEAD, this);
        bool killed = false;
        if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.ZOMBIE_BOMB)
        {
            killed = true;
        }
        BasicDead(killed);
    }

    public void RemoveSelf()
    {
        // Same 4-second delay as the Disappear call in BasicDead.
        TimerUtil.In(4.0f, Disappear);
    }

    /// <summary>
    /// Common death handling. It stops movement and AI, plays a death animation or releases the
    /// ragdoll or explosion, sends guide events, removes this enemy's target from the shared list
    /// and schedules Disappear. Dead calls it with killed true and SelfDead with killed only for
    /// ZOMBIE_BOMB.
    /// </summary>
    public void BasicDead(bool killed = true)
    {
        // Types with a death animation cross-fade to the Dead state; the animator is switched off
        // 3 seconds later so the final pose stays.
        if (PlayDeadAnima(enemy_type))
        {
            StopNavAgent();
            BehaviorTree.DisableBehavior();
            m_loaded = false;
            Animator.CrossFade("Base Layer.Dead",0.1f);
            TimerUtil.In(3.0f, () =>
            {
                m_animator.enabled = false;
            });
        }
        else
        {
            Stop();
        }

        if (killed && GlobalLevelData.Instance.IsGolden())
        {
            AudioMusicManager.PlayEffectByID("Goldman_Hit_01", audio, 0.0f, false, false);
        }

        // TANK never plays a voice, and golden levels play the golden hit sound above instead.
        if (killed && !GlobalLevelData.Instance.IsGolden() && (E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.TANK)
        {
            PlayDeadVoice();
        }

        // The two guide events are staggered, 0.1 s for the "all" event and 0.15 s for this
        // enemy's guideId.
        TimerUtil.In(0.1f, SendGuidEvent);
        TimerUtil.In(0.15f, DelaySendDeadGuide);

        if ((E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.TANK &&
            (E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.FORT &&
            (E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.FORTRESS)
        {
            // Only types without a death animation go ragdoll, by making every rigidbody
            // non-kinematic.
            if (!PlayDeadAnima(enemy_type))
            {
                for (int i = 0; i < m_rigibodys.Length; i++)
                {
                    Rigidbody rb = m_rigibodys[i];
                    rb.isKinematic = false;
                }
            }

        }
        else
        {
            // TANK, FORT and FORTRESS spawn the RPG explosion instead of ragdoll. FORTRESS gets it
            // offset 5.45 back along z and scaled 4×, and the others are blackened after 1 s; the
            // explosion is returned after 2 s.
            GameObject bom = ResoucesLoading.Instance.Instantiate(ResoucesLoading.RPG_BOMB);
            bom.transform.rotation = transform.rotation;
            bom.transform.localRotation = Quaternion.Euler(270f, 0, 0);

            if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.FORTRESS)
            {
                bom.transform.position = transform.position - new Vector3(0, 0, 5.45f);
                bom.transform.localScale = new Vector3(4f, 4f, 4f);
                vp_TargetEvent.Send(this, EventName.PVP_SHOW_TREASURYDESTROY, vp_TargetEventOptions.DontRequireReceiver);
            }
            else
            {
                bom.transform.position = transform.position;
                TimerUtil.In(1f, SetTankDeadState, Color.black);
            }

            TimerUtil.In(2.0f, Disapear, bom);
        }

        // Frees this enemy's target point in the shared target list so other AI can use it.
        var tars = BehaviorDesigner.Runtime.GlobalVariables.Instance.GetVariable("m_allNextTarget") as SharedVec3List;
        tars.Value.Remove(NextTarget);

        if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.UAV)
        {
            // UAV hides its model and lets the explosion effect play in place after detaching it,
            // then pauses its DOTween movement on this transform.
            Animator.gameObject.SetActive(false);
            m_ef_expolsion.transform.parent = null;
            m_ef_expolsion.SetActive(true);

            transform.DOPause();
        }

        // FORT and FORTRESS stay in the scene; every other type is hidden after 4 seconds.
        if ((E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.FORT && (E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.FORTRESS)
        {
            TimerUtil.In(4.0f, Disappear);
        }

        // Decremented for every enemy that goes through BasicDead, whatever its type.
        PUBGManager.RobotNum--;
        if (PUBGManager.RobotNum == 0)
        {
            Debug.Log("RobotNum==0");
        }
        vp_TargetEvent<EnemyModel>.Send(this, EventName.ENEMYDEAD, this, vp_TargetEventOptions.DontRequireReceiver);

        // 检查this的攻击目标
        BehaviorUtil.DeadHand(this);
    }
    /// <summary>
    /// Timer callback that returns the explosion object to ResoucesLoading; the object arrives as
    /// the timer argument.
    /// </summary>
    void Disapear(object bom)
    {
        var gb = bom as GameObject;
        ResoucesLoading.Instance.Remove(gb.transform);
    }

    /// <summary>
    /// Takes the colour as object so TimerUtil can pass it. It tints every mesh and skinned mesh
    /// material; SetData uses white to undo the black from death.
    /// </summary>
    internal void SetTankDeadState(object color)
    {
        var meshs = gameObject.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < meshs.Length; i++)
        {
            if (meshs[i] != null)
            {
                meshs[i].material.color = (Color)color;
            }
        }
        var skins = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < skins.Length; i++)
        {
            if (skins[i] != null)
            {
                skins[i].material.color = (Color)color;
            }
        }
    }

    /// <summary>
    /// Ten types count as bosses, including TANK, HELICOPTER, FORTRESS and SPIDER but not
    /// SPIDER_SMALL or FORT.
    /// </summary>
    public bool IsBoss()
    {
        EnemyModel self = this;
        var type = (E_ENEMY_TYPE)self.enemy_type;
        var result = (type == E_ENEMY_TYPE.BOSSSHOOTER ||
                        type == E_ENEMY_TYPE.COWBOY ||
                        type == E_ENEMY_TYPE.KINGSHIELD ||
                        type == E_ENEMY_TYPE.ZOMBIE_BOSS1 ||
                        type == E_ENEMY_TYPE.ZOMBIE_BOSS2 ||
                        type == E_ENEMY_TYPE.TANK ||
                        type == E_ENEMY_TYPE.HELICOPTER ||
                        type == E_ENEMY_TYPE.FORTRESS ||
                        type == E_ENEMY_TYPE.BaoJun ||
                        type == E_ENEMY_TYPE.SPIDER);
        return result;
    }

    /// <summary>
    /// The seven ZOMBIE_* types; HitEffect uses this to choose the zombie hit effect.
    /// </summary>
    public bool IsZombie()
    {
        EnemyModel self = this;
        var type = (EnemyModel.E_ENEMY_TYPE)self.enemy_type;
        var result = (type == E_ENEMY_TYPE.ZOMBIE_BOMB ||
                        type == E_ENEMY_TYPE.ZOMBIE_BOSS1 ||
                        type == E_ENEMY_TYPE.ZOMBIE_BOSS2 ||
                        type == E_ENEMY_TYPE.ZOMBIE_NM1 ||
                        type == E_ENEMY_TYPE.ZOMBIE_NF1 ||
                        type == E_ENEMY_TYPE.ZOMBIE_THROW ||
                        type == E_ENEMY_TYPE.ZOMBIE_SHEILD);
        return result;
    }

    /// <summary>
    /// Dead(BehaviorDead)
    /// </summary>
    public void Dead(int iscrit, DamageInfo damage)
    {
        // Handles a kill by damage: marks dead and hides the name plate and invincible effects.
        // ZOMBIE_BOMB is handed to its behaviour tree through m_aiState instead of dying here;
        // other types go through BasicDead, kill reporting and ragdoll forces.
        m_isArrived = false;
        EnemyDead = true;
        if (m_namep != null)
        {
            m_namep.gameObject.SetActive(false);
        }
        ActiveEffect(false);
        if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.ZOMBIE_BOMB)
        {
            BehaviorTree.SetVariableValue("m_aiState", (int)StoryBehaviorEvt.AI_STATE.DIE);
        }
        else
        {
            BasicDead();

            //spider
            if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.SPIDER ||
                (E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.SPIDER_SMALL)
            {
                //flip
                Animator.enabled = true;
                // Spiders re-enable the animator, which BasicDead turned off through Stop, play
                // their own death clip and turn it off again after 2 s.
                Animator.CrossFade("Base Layer.death", 0.2f);
                TimerUtil.In(2.0f, () =>
        {
            m_animator.enabled = false;
        });
            }

            PlayerKilledHand(iscrit, damage);
            // Forces only matter when ragdoll is active, so only types without a death animation
            // get them. Body points without a rigidbody are skipped.
            if (!PlayDeadAnima(enemy_type))
            {
                for (int i = 0; i < m_bodys.Length; i++)
                {
                    //is not body part
                    var rb = m_bodys[i].rigidbody;
                    if (rb == null)
                    {
                        continue;
                    }

                    if (iscrit == 3)
                    {
                        // iscrit 3 gives an explosion of force 1000, radius 10 and upward modifier
                        // 3 from the attack item's position; damage.AttackItem must be set.
                        rb.AddExplosionForce(1000, damage.AttackItem.transform.position, 10, 3.0F);
                    }
                    else if (iscrit < 3)
                    {
                        PlayerData m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
                        var whichRock = m_playerData.WeaponData.wpn_type;
                        float forceH_factor = 1;
                        float forceV_factor = 1;
                        // Only player weapon type 2 uses stronger factors (2.5 horizontal, 1.5
                        // vertical); every other type uses 1.
                        switch (whichRock)
                        {
                            case 1:
                                forceH_factor = 1f;
                                forceV_factor = 1f;
                                break;
                            case 2:
                                forceH_factor = 2.5f;
                                forceV_factor = 1.5f;
                                break;
                            case 3:
                                forceH_factor = 1f;
                                forceV_factor = 1f;
                                break;
                            case 4:
                                forceH_factor = 1f;
                                forceV_factor = 1f;
                                break;
                            default:
                                forceH_factor = 1f;
                                forceV_factor = 1f;
                                break;
                        }
                        var hitforca = Vector3.zero;
                        // The push points from the main camera through the hit point, so bodies
                        // fly away from the view.
                        var cacPos = damage.Hit.hit_pos - Camera.main.transform.position;
                        var dir = cacPos.normalized;
                        // The vertical part is replaced, not added. Example: iscrit 2 with weapon
                        // type 2 gives 20 × dir horizontally and y = 6. Negative iscrit values
                        // fall to the last case (5 and 2), and values above 3 apply no force.
                        if (iscrit == 1)
                        {
                            hitforca = dir * 6 * forceH_factor;
                            hitforca.y = 3 * forceV_factor;
                        }
                        else if (iscrit == 2)
                        {
                            hitforca = dir * 8 * forceH_factor;
                            hitforca.y = 4 * forceV_factor;
                        }
                        else
                        {
                            hitforca = dir * 5 * forceH_factor;
                            hitforca.y = 2 * forceV_factor;
                        }

                        rb.AddForce(hitforca, ForceMode.Impulse);
                    }
                }
            }
        }

    }

    /// <summary>
    /// Disappear
    /// </summary>
    public void Disappear()
    {
        // Hides a dead enemy so it can be reused. It makes rigidbodies kinematic again for ragdoll
        // types, hides the animator object, parks the transform at (-255, -255, -255) and
        // deactivates it.
        if (!PlayDeadAnima(enemy_type))
        {
            for (int i = 0; i < m_rigibodys.Length; i++)
            {
                Rigidbody rb = m_rigibodys[i];
                if (rb != null)
                {
                    rb.isKinematic = true;
                }
            }
        }

        if (m_animator)
        {
            m_animator.gameObject.SetActive(false);

            // BasedOnRenderers lets the animator skip updates while no renderer is seen.
            m_animator.cullingMode = AnimatorCullingMode.BasedOnRenderers;
        }

        if (transform)
        {
            transform.position = Vector3.one * (-255f);

            // Deactivating triggers OnDisable, which also turns off the nav agent.
            this.transform.gameObject.SetActive(false);
        }

        if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.HELICOPTER)
        {
            //heli all zhongxin
            var helitrans = transform.FindChild("helicopter/zhongxin");
            //pos
            helitrans.localPosition = new Vector3(0, -0.19f, 0);
            // Puts the helicopter body child back in its resting pose for the next spawn.
            helitrans.localEulerAngles = new Vector3(6.83f, 0, 0);
        }

        //fire alert
        if (m_firealert)
        {
            // Hands the alert effect back to ResoucesLoading; CreateAlert builds a new one on the
            // next CreateEnemy.
            ResoucesLoading.Instance.Remove(m_firealert);
        }
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    public void ResetState()
    {
        // Only sets the dead flag; nothing else is reset.
        EnemyDead = true;
    }

    /// <summary>
    /// Reports a kill for the bullet, explosion, oil and buff damage types and does nothing for the
    /// RPG rocket and smoke bullet types.
    /// </summary>
    void PlayerKilledHand(int iscrit, DamageInfo damage)
    {
        switch (damage.Type)
        {
            case DamageInfo.DamageType.OilExplosion:
            case DamageInfo.DamageType.PlayerBullet:
            case DamageInfo.DamageType.PartnerBullet:
            case DamageInfo.DamageType.PlayerExplosion:
            case DamageInfo.DamageType.BuffDamage:
            case DamageInfo.DamageType.PartnerExplosion:
                int pointType = 0;
                // pointType becomes 1 only when the hit object has a HitPoint and is on the Enemy
                // layer.
                if (damage.Hit.hit.GetComponent<HitPoint>())
                {
                    if (damage.Hit.hit.gameObject.layer == Layers.Enemy)
                    {
                        pointType = 1;
                    }
                }
                // Only non-partner kills show the kill display and trigger drops; partner kills
                // still count below.
                if (!DamageInfo.IsHurtFromPartner(damage.Type))
                {
                    vp_GlobalEvent<EnemyModel, int>.Send(EventName.ENEMYDEAD_SHOW, this, pointType);
                    LimitDropNum = true;
                    vp_TargetEvent<int, DamageInfo>.Send(this, EventName.NOTIFY_DROP, iscrit, damage, vp_TargetEventOptions.DontRequireReceiver);
                }
                vp_GlobalEvent<EnemyModel>.Send(EventName.ENEMYDEAD, this);
                GameStatistics.addKillEnemyCount(1);
                break;
            case DamageInfo.DamageType.PlayerRpgRocket:
                break;
            case DamageInfo.DamageType.PlayerSmokeBullet:
                break;
        }

    }

    void PlayDeadVoice()
    {
        // Skips the voice while the time scale is below 0.5.
        if (Time.timeScale < 0.5f)
        {
            return;
        }
        switch ((E_ENEMY_TYPE)enemy_type)
        {
            case E_ENEMY_TYPE.CURE:
                // Range(1, 3) returns 1 or 2, so each of the two clips is chosen about half the
                // time.
                int mi = UnityEngine.Random.Range(1, 3);
                if (mi <= 1)
                {
                    AudioMusicManager.Play3DEffectByID("player_femaledie1", m_Audio, false);
                }
                else
                {
                    AudioMusicManager.Play3DEffectByID("player_femaledie2", m_Audio, false);
                }
                break;
            case E_ENEMY_TYPE.KINGSHIELD:
                AudioMusicManager.Play3DEffectByID("BOSS_dw_die", m_Audio, false);
                break;
            default:
                int ig = UnityEngine.Random.Range(1, 3);
                if (ig <= 1)
                {
                    AudioMusicManager.Play3DEffectByID("player_die1", m_Audio, false);
                }
                else
                {
                    AudioMusicManager.Play3DEffectByID("player_die2", m_Audio, false);
                }
                break;
        }
    }

    /// <summary>
    /// Returns true for the types with a death animation, which use the Dead clip instead of
    /// ragdoll. BasicDead, Dead and Disappear all branch on it, so adding a type here changes all
    /// three.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool PlayDeadAnima(int _type)
    {
        if (_type == (int)E_ENEMY_TYPE.NORMAL ||
            _type == (int)E_ENEMY_TYPE.CURE ||
            _type == (int)E_ENEMY_TYPE.SNIPE ||
            _type == (int)E_ENEMY_TYPE.GRENADE ||
            _type == (int)E_ENEMY_TYPE.MACHI ||
            _type == (int)E_ENEMY_TYPE.RPG ||
            _type == (int)E_ENEMY_TYPE.BUST ||
            _type == (int)E_ENEMY_TYPE.PEOPLE ||
            _type == (int)E_ENEMY_TYPE.ESCAPEENMEY ||
            _type == (int)E_ENEMY_TYPE.FLEEPEOPLE ||
            _type == (int)E_ENEMY_TYPE.SURRENDERPEOPLE ||
            _type == (int)E_ENEMY_TYPE.GOLDENENEMY ||
            _type == (int)E_ENEMY_TYPE.ZOMBIE_NM1 ||
            _type == (int)E_ENEMY_TYPE.ZOMBIE_NF1 ||
            _type == (int)E_ENEMY_TYPE.ZOMBIE_SHEILD ||
            _type == (int)E_ENEMY_TYPE.ZOMBIE_THROW ||
            _type == (int)E_ENEMY_TYPE.KIDNAP
        )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Per-enemy guide death event, sent 0.15 s after death.
    /// </summary>
    void DelaySendDeadGuide()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnemyDie", guideId);
    }

    /// <summary>
    /// int.Parse throws on a non-numeric Killed; the default "-1" sends -1.
    /// </summary>
    public void guideStart()
    {
        vp_GlobalEvent<int>.Send("GUIDE_START", int.Parse(Killed));
    }

    /// <summary>
    /// Generic guide death event with "all", sent 0.1 s after death.
    /// </summary>
    void SendGuidEvent()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnemyDie", "all");
    }

    public void Attack()
    {
        // Needs the shooter created in Awake, so it only works on enemies with a right hand.
        m_shooter.Fire();
    }

    /// <summary>
    /// Handler for the ENEMY_HIT_EFFECT event. UAVs, zombies and other non-PVE-robot enemies each
    /// get their own hit effect parented to the hit transform and handed to DecalManager; PVE
    /// robots get none.
    /// </summary>
    public void HitEffect(Transform hit)
    {
        if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.UAV)
        {
            GameObject eff = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_UAVHURT, hit.position, hit.rotation);

            eff.transform.parent = hit;
            DecalManager.Instance.AddEffect(eff);
        }
        else if (IsZombie())
        {
            GameObject eff = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_JIANGSHI, hit.position, hit.rotation);

            eff.transform.parent = hit;
            DecalManager.Instance.AddEffect(eff);
        }
        else if ((E_ENEMY_TYPE)enemy_type != E_ENEMY_TYPE.PVE_ROBOT)
        {
            GameObject eff = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_DIREN, hit.position, hit.rotation);

            eff.transform.parent = hit;
            DecalManager.Instance.AddEffect(eff);
        }
        // The hit transform's renderer is hidden for every type, PVE robots included.
        hit.renderer.enabled = false;
    }

    /// <summary>
    /// Enables the agent if needed and sets destination and speed. Agent rotation is switched off,
    /// so turning the body is left to the caller.
    /// </summary>
    public void MoveByNavAgent(Vector3 moveTarget, float speed)
    {
        if (!m_navMeshAgent.isActiveAndEnabled)
        {
            m_navMeshAgent.enabled = true;
        }
        // Only this flag tracks movement; IsNavAgentStop reads it.
        _startNavAgentMove = true;
        m_navMeshAgent.destination = moveTarget;
        m_navMeshAgent.speed = speed;
        m_navMeshAgent.updateRotation = false;
    }

    /// <summary>
    /// Safe before Awake finds the agent because of the null check; it clears the movement flag
    /// either way.
    /// </summary>
    public void StopNavAgent()
    {
        if (m_navMeshAgent != null)
        {
            m_navMeshAgent.enabled = false;
        }
        _startNavAgentMove = false;
    }

    /// <summary>
    /// Reports only whether StopNavAgent was called since the last MoveByNavAgent, not whether the
    /// agent reached its destination.
    /// </summary>
    public bool IsNavAgentStop()
    {
        return !_startNavAgentMove;
    }

    /// <summary>
    /// Keeps the agent off while the object is inactive, including after Disappear.
    /// </summary>
    private void OnDisable()
    {
        if (m_navMeshAgent != null)
        {
            m_navMeshAgent.enabled = false;
        }
    }

    /// <summary>
    /// Unity calls these only for a renderer on this same GameObject; _isVisible feeds IsVisible.
    /// </summary>
    void OnBecameVisible()
    {
        Debug.Log("On Visible!");
        _isVisible = true;
    }

    void OnBecameInvisible()
    {
        Debug.Log("On InVisible!");
        _isVisible = false;
    }

    /// <summary>
    /// Starts false, so an enemy counts as not visible until a renderer callback arrives.
    /// </summary>
    private bool _isVisible;
    private bool _startNavAgentMove = false;
    private int _moveEuqCount = 0;
    private Vector3 _currentNavPos = Vector3.zero;

    #region interface method

    /// <summary>
    /// head 1 aims at the HitPoint, head 2 at the first BodyPoint, and anything else at the root.
    /// Missing parts fall back to the root transform.
    /// </summary>
    public Transform GetAttackTransform(int head)
    {
        Transform tran;
        if (head == 1)
        {
            HitPoint hp = this.HitPoint;
            tran = !hp ? this.transform : hp.transform;
        }
        else if (head == 2)
        {
            if (this.BodyPoint != null && this.BodyPoint.Length > 0)
            {
                BodyPoint bp = this.BodyPoint[0];
                tran = !bp ? this.transform : bp.transform;
            }
            else
            {
                tran = this.transform;
            }
        }
        else
        {
            tran = this.transform;
        }
        return tran;
    }

    /// <summary>
    /// Returns the spawn ID field, not enemy_ID.
    /// </summary>
    public string GetId()
    {
        return ID;
    }

    public Transform GetTrans()
    {
        return this.transform;
    }

    public ObscuredBool IsDead()
    {
        return EnemyDead;
    }

    /// <summary>
    /// Always false for this class.
    /// </summary>
    public ObscuredBool IsPlayer()
    {
        return false;
    }

    public E_ENEMY_TYPE GetEnemyType()
    {
        return (E_ENEMY_TYPE)enemy_type;
    }

    /// <summary>
    /// PVE robots count as visible regardless of rendering.
    /// </summary>
    public bool IsVisible()
    {
        if ((E_ENEMY_TYPE)enemy_type == E_ENEMY_TYPE.PVE_ROBOT)
        {
            return true;
        }
        return _isVisible;
    }

    public Transform GetAttackTrans(int head)
    {
        return GetAttackTransform(head);
    }

    /// <summary>
    /// Four types count as robots: PVE_ROBOT, PVP_ROBOT, PUBG_ROBOT and Actor. This decides the AI
    /// table, the handler components, RobotGun and the attack source.
    /// </summary>
    public static ObscuredBool isRobot(ObscuredInt _type)
    {
        if (_type == (int)E_ENEMY_TYPE.PVE_ROBOT ||
            _type == (int)E_ENEMY_TYPE.PVP_ROBOT ||
            _type == (int)E_ENEMY_TYPE.PUBG_ROBOT ||
            _type == (int)E_ENEMY_TYPE.Actor)
        {
            return true;
        }
        return false;
    }
    public static ObscuredBool isPUBGRobot(ObscuredInt _type)
    {
        if (_type == (int)E_ENEMY_TYPE.PUBG_ROBOT)
        {
            return true;
        }
        return false;
    }

    #endregion
}
