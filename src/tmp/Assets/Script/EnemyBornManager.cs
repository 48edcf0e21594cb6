/*
 * Spawns and tracks the combatants of one battle scene: enemies, people, partners, PUBG enemies,
 * boss-challenge actors and PVP robots. Which of these are used depends on the game mode reported
 * by GlobalLevelData, and their rows come from the level CSV tables. Awake sets up the singleton,
 * the mode components and the global event handlers. Start then picks the level row group and
 * obtains a model for every row into m_allenemys, keyed by a role prefix plus the row ID.
 * START_BORN, AddNextCount and EnemyDieEvent place rows in batches, move each model to its spawn
 * point and activate it after the row's delay. When the last row is placed and no enemy is left,
 * the code either reports success or schedules Init to load the next level. OnDestroy returns the
 * models to the cache and unregisters every handler that Awake added.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-level MonoBehaviour whose state is shared through the static Instance. Enemy flow is
/// driven by vp_GlobalEvent messages, with delayed work done through TimerUtil callbacks.
/// </summary>
public class EnemyBornManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the instantiated battle UI. addFade looks up its UICamera child, so
    /// that child must exist.
    /// </summary>
    public GameObject m_sceneUI;

    /// <summary>
    /// Fade overlay created by addFade and read back by fadeOver when the tween completes.
    /// </summary>
    public GameObject m_fade;

    /// <summary>
    /// Set in Awake with no guard, so each new manager overwrites whichever one was stored before.
    /// </summary>
    protected static EnemyBornManager instance = null;
    /// <summary>
    /// Number of levels, computed once in Awake by GetMaxLevelCount. Comparing it with m_level_wave
    /// detects the final level.
    /// </summary>
    private int m_maxLevel;

    /// <summary>
    /// Index into m_levelData of the last row placed. Batches move it forward and every Init or
    /// PveInit resets it to 0.
    /// </summary>
    private int m_currentEnemyCount;

    /// <summary>
    /// Rows of level_module filtered for the current m_level_count. They are rebuilt by
    /// SetScrollLevelData on every level change.
    /// </summary>
    private CSVReader m_levelData;

    /// <summary>
    /// Running level number, set from the saved scroll count in Start and raised by one in each
    /// SetScrollLevelData.
    /// </summary>
    private ObscuredInt m_level_wave;

    /// <summary>
    /// Static, so it survives scene reloads. Awake sets it back to true, and showFade clears it so
    /// the fade runs only once per scene.
    /// </summary>
    public static bool isFade = true;
    /// <summary>
    /// Level row group actually loaded. It is capped at m_maxLevel and cycles back once the cap is
    /// reached, so it can differ from m_level_wave.
    /// </summary>
    private ObscuredInt m_level_count;

    /// <summary>
    /// Every model loaded for the current level, keyed by role prefix plus row ID, for example
    /// "enemy3" or "partner3". Dictionary.Add throws on a repeated key, so ClearEnemy must run
    /// before a level is loaded again.
    /// </summary>
    private Dictionary<string, EnemyModel> m_allenemys = new Dictionary<string, EnemyModel>();

    /// <summary>
    /// For each wave number, the count of rows not yet placed. GetWaveCount fills it, and AddEnemy
    /// and AddPUBGEnemy lower it. EnemyDieEvent reads it to decide whether the next wave may start.
    /// </summary>
    private Dictionary<int, int> m_waveCount = new Dictionary<int, int>();

    /// <summary>
    /// Placed enemies that have not died. An empty list together with all rows placed is what
    /// EnemyDieEvent treats as the end of a level.
    /// </summary>
    private List<EnemyModel> m_enemys = new List<EnemyModel>();

    /// <summary>
    /// Placed people. These lists are pruned on death but never count towards level completion.
    /// </summary>
    private List<EnemyModel> m_peoples = new List<EnemyModel>();
    /// <summary>
    /// Unlike m_enemys and m_peoples, ClearEnemy does not empty these lists, so their entries carry
    /// over across Init.
    /// </summary>
    private List<EnemyModel> m_parnters = new List<EnemyModel>();
    private List<EnemyModel> m_pubgenemys = new List<EnemyModel>();
    private List<EnemyModel> m_bossCLGpeoples = new List<EnemyModel>();

    /// <summary>
    /// Highest wave number placed so far. It is static and reset to 1 by Init and PveInit.
    /// </summary>
    private static ObscuredInt m_lastWave = 1;

    private PlayerData m_playerData;

    private Transform m_blindage;

    private Transform m_bornPoint;

    private GameObject m_joy;

    private FPSCameraController m_camCtl;

    private bool m_first;

    /// <summary>
    /// Reused by GetActiveEnemys. Its contents are replaced on the next call, so callers should
    /// copy it if they keep it.
    /// </summary>
    private List<Transform> m_activeEnemys = new List<Transform>();

    /// <summary>
    /// Reused the same way by GetActiveEnemysBodyPoint.
    /// </summary>
    private List<Transform> m_activeEnemyshitPoint = new List<Transform>();

    /// <summary>
    /// Text passed to addFade and shown by fadeOver after the fade finishes.
    /// </summary>
    private string m_textContent = string.Empty;

    /// <summary>
    /// Seconds between clearing a level and the Init or PveInit call that loads the next one.
    /// </summary>
    private float m_delayInit = 2f;

    /// <summary>
    /// One-shot guard, so Update schedules the random box timer only once per manager.
    /// </summary>
    private bool ihave = true;

    public static EnemyBornManager Instance
    {
        get
        {
            return EnemyBornManager.instance;
        }
    }

    public CSVReader LevelData
    {
        get
        {
            return this.m_levelData;
        }
    }

    public static ObscuredInt LastWave
    {
        get
        {
            return EnemyBornManager.m_lastWave;
        }
        set
        {
            EnemyBornManager.m_lastWave = value;
        }
    }

    /// <summary>
    /// Found lazily by name. Unity's bool conversion treats a destroyed object as false, so the
    /// lookup runs again after the object is destroyed. The scene must contain an object named
    /// blindage, or .transform on the null result throws.
    /// </summary>
    public Transform Blindage
    {
        get
        {
            if (!m_blindage)
            {
                m_blindage = GameObject.Find("blindage").transform;
            }
            return m_blindage;
        }
    }

    /// <summary>
    /// Parent of the spawnPoint_N transforms used by every Add method. The scene must contain an
    /// object named bornPoint.
    /// </summary>
    public Transform BornPoint
    {
        get
        {
            if (!m_bornPoint)
            {
                m_bornPoint = GameObject.Find("bornPoint").transform;
            }
            return m_bornPoint;
        }
    }

    public GameObject Joy
    {
        get
        {
            if (!m_joy)
            {
                m_joy = GameObject.Find("joyStickControl");
            }
            return m_joy;
        }
    }

    /// <summary>
    /// Requires Camera.main to exist. The component is cached after the first call that finds one.
    /// </summary>
    public FPSCameraController CamCtl
    {
        get
        {
            if (!m_camCtl)
            {
                m_camCtl = Camera.main.gameObject.GetComponent<FPSCameraController>();
            }
            return m_camCtl;
        }
    }

    /// <summary>
    /// True until the first START_BORN has placed a batch. StartBorn uses it to choose between
    /// placing the models LoadEnemys already loaded and loading a new level's models.
    /// </summary>
    public bool First
    {
        get { return m_first; }
        set { m_first = value; }
    }

    private void Awake()
    {
        // Assigned first so that code reached later in Awake, and other objects' Start methods,
        // find the manager through Instance.
        EnemyBornManager.instance = this;
        First = true;
        GameObject sceneUi = Instantiate(Resources.Load("battleui/sceneUI")) as GameObject;
        sceneUi.name = "sceneUI";
        m_sceneUI = sceneUi;

        if (FunctionSwitch.m_isDebug)
        {
            Joy.transform.Find("FpsText").gameObject.SetActive(true);
        }

        // The player model is attached to this object in every mode except base, PVE and Golden1.
        if (!GlobalLevelData.Instance.IsBase() && !GlobalLevelData.Instance.IsPve() && GlobalLevelData.Instance.CurModeType != EN_MODETYPE.E_Golden1)
        {
            SetPolice(transform);
        }
        if (GlobalLevelData.Instance.IsPvp())
        {
            // DestroyImmediate removes SkillManager at once, before HealPointMgr is added in the
            // same frame.
            if (transform.GetComponent(typeof(SkillManager)))
                DestroyImmediate(transform.GetComponent(typeof(SkillManager)));
            gameObject.AddComponent<HealPointMgr>();
        }
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            BossCLGGameMgr.Instance.Initial();
        }
        // PUBG and boss challenge get a ModeCompMag holding two mode components. Update ticks it
        // through ModeCompMag.Ins and OnDestroy uninitializes it.
        if (GlobalLevelData.Instance.IsPUBG() || GlobalLevelData.Instance.IsBossCLG())
        {
            ModeCompMag modes = new ModeCompMag();
            if (GlobalLevelData.Instance.IsPUBG())
            {
                modes.AddMode(new BattleDropComp());
                modes.AddMode(new BattleRandomEnemyComp());
            }
            else
            {
                modes.AddMode(new Arrived());
                modes.AddMode(new BossClgGameSceneSetting());
            }
            modes.Initialize();
        }
        GameModeManager.Instance.Init();
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMESUCESS_MODE, GameModeManager.Instance.GameSucess);
        vp_GlobalEvent.Register(EventName.GAME_END, OnGameEnd);
        EnemyBornManager.isFade = true;
        if (GlobalLevelData.Instance.IsInfinite() || GlobalLevelData.Instance.IsBase())
        {
            //new gameobject for endless
            gameObject.AddComponent<EndlessCalculation>();
        }
        // Base mode listens for the mask message through HightLight and sends the enter-battle
        // request built from BaseData. The reply goes to OnNothing, which ignores it.
        if (GlobalLevelData.Instance.IsBase())
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", HightLight);
            uint msgId = 100040u;// Pvp请求信息
            pvp.EnterBattleReq enterData = new pvp.EnterBattleReq();
            enterData.battle_id = (int)BaseData.Instance.BattleID;
            enterData.attack = BaseData.Instance.PvpAttackInfo;
            enterData.defend = BaseData.Instance.PvpDefenderInfo;
            enterData.battle_type = (int)BaseData.Instance.BattleType;
            HttpUtility.Instance.HttpRequest(6, false, false, msgId, enterData, OnNothing);
        }

        // PVE and PUBG share the same message name, handled by PveBorn.
        if (GlobalLevelData.Instance.IsPve() || GlobalLevelData.Instance.IsPUBG())
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", PveBorn);
        }

        // Cleared before GetMaxLevelCount, though Start replaces m_level_wave with the saved
        // scroll count before the first level loads.
        m_level_wave = 0;
        m_level_count = 0;
        m_maxLevel = GetMaxLevelCount();
        vp_GlobalEvent<EnemyModel>.Register(EventName.ENEMYDEAD, EnemyDieEvent);
        vp_GlobalEventReturn<bool>.Register(EventName.ISLASTENMEY, EventIsLastEnemy);
        // In game mode 5, AddEnemy does not schedule activation itself. Activation waits for
        // PEOPLE_ARRIVED, which is handled by ActiveEnemys.
        if (GameModeManager.GameMode == 5)
        {
            vp_GlobalEvent.Register(EventName.PEOPLE_ARRIVED, ActiveEnemys);
        }
        vp_GlobalEventReturn<int, int>.Register(EventName.ENEMY_TYPE_COUNT, GetEnemyCount);
        vp_GlobalEvent.Register(EventName.PLAYER_FIRST_ARRIVED, FirtstArrived);
        vp_GlobalEvent.Register(EventName.START_BORN, StartBorn);
        vp_GlobalEvent.Register(EventName.LEVEL1_GUID_OVER, showFade);
		
        vp_GlobalEvent.Register(EventName.PLAYER_DOWN_ACTION, playerDownAction);
        vp_GlobalEvent.Register(EventName.PLAYER_UN_LOCK, playerUNLock);
        GuideManager.Instance().clearSaveStep();
    }

	/// <summary>
	/// Loads the player prefab chosen by the saved role and parents it under pgt. It copies the
	/// local pose of pgt's CameraRoot child, so that child must exist.
	/// </summary>
	public void SetPolice(Transform pgt)//相机动画时角色跟随动画
	{
        int heroId = SaveManager.Instance.LoadRole();
        string heroResId = HeroData.GetHeroResourceId(heroId);
        //加载英雄资源
        GameObject role = Instantiate(Resources.Load("actor/player/Police_" + heroResId)) as GameObject;
        role.name = "Police";
        role.transform.parent = pgt;
        Transform cameraRoot = pgt.Find("CameraRoot");
        role.transform.localPosition = cameraRoot.localPosition;
        role.transform.localRotation = cameraRoot.localRotation;
    }

    private void OnNothing(uint a, byte[] b) { }

    /// <summary>
    /// Empties only the main dictionary, the wave counts, the enemy list and the people list. The
    /// partner, PUBG and boss-challenge lists keep their entries.
    /// </summary>
    private void ClearEnemy()
    {
        m_allenemys.Clear();
        m_waveCount.Clear();
        m_enemys.Clear();
        m_peoples.Clear();
    }

    /// <summary>
    /// ClearGameCache runs before ClearEnemy, because it walks m_allenemys to hide the models and
    /// return them to the cache. The unregistrations mirror the mode checks made in Awake.
    /// </summary>
    private void OnDestroy()
    {
        if (ModeCompMag.Ins != null)
        {
            ModeCompMag.Ins.Uninitialize();
        }
        vp_GlobalEvent.Unregister(EventName.GAME_END, OnGameEnd);
        vp_GlobalEvent<EnemyModel>.Unregister(EventName.GAMESUCESS_MODE, GameModeManager.Instance.GameSucess);
        ClearGameCache();
        ClearEnemy();
        m_bossCLGpeoples.Clear();

        m_parnters.Clear();
        vp_GlobalEvent<EnemyModel>.Unregister(EventName.ENEMYDEAD, EnemyDieEvent);
        vp_GlobalEventReturn<bool>.Unregister(EventName.ISLASTENMEY, EventIsLastEnemy);
        if (GameModeManager.GameMode == 5)
        {
            vp_GlobalEvent.Unregister(EventName.PEOPLE_ARRIVED, ActiveEnemys);
        }
        if (GlobalLevelData.Instance.IsBase())
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", HightLight);
        }
        if (GlobalLevelData.Instance.IsPve())
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", PveBorn);
        }
        if (GlobalLevelData.Instance.IsPUBG())
        {
            vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", PveBorn);
        }
        vp_GlobalEventReturn<int, int>.Unregister(EventName.ENEMY_TYPE_COUNT, GetEnemyCount);
        vp_GlobalEvent.Unregister(EventName.PLAYER_FIRST_ARRIVED, FirtstArrived);
        vp_GlobalEvent.Unregister(EventName.START_BORN, StartBorn);
        vp_GlobalEvent.Unregister(EventName.LEVEL1_GUID_OVER, showFade);
		
        vp_GlobalEvent.Unregister(EventName.PLAYER_DOWN_ACTION, playerDownAction);
        vp_GlobalEvent.Unregister(EventName.PLAYER_UN_LOCK, playerUNLock);
    }

    /// <summary>
    /// Hides all models and returns them to the cache. It then destroys every TimerUtil timer,
    /// including pending activations and Init calls, kills all DOTween tweens, and clears the
    /// shared behaviour-tree list m_allNextTarget if it exists.
    /// </summary>
    private void ClearGameCache()
    {
        ColliderCache.Instance.Clear();
        DisappearAllEnemys();
        RemoveAllEnemy();
        TimerUtil.DestroyAll();
        DOTween.Clear(false);
        DecalManager.Instance.Clear();

        BehaviorDesigner.Runtime.SharedVec3List vec3List = BehaviorDesigner.Runtime.GlobalVariables.Instance.GetVariable("m_allNextTarget") as BehaviorDesigner.Runtime.SharedVec3List;
        if (vec3List != null)
        {
            vec3List.Value.Clear();
        }
        CountDownCtrl.Instance.CloseAll();
        ResoucesLoading.Instance.RemoveAllDespawn();
        ResoucesLoading.Instance.ClearCacheInPool();
    }

    /// <summary>
    /// Loads the level first, then decides whether a story intro camera plays. For level 1 on its
    /// first status, and for levels 21 and 25, GameStart(1) is sent before the camera root is
    /// destroyed. Level 1, for example, starts the game at 8 s and removes the camera at 10 s. In
    /// every other case GameStart(0) runs at once.
    /// </summary>
    private void Start()
    {
        SdkManager.GetInstance().closeGameLoading();
        StartLoadEnemys();
        bool isplayvideo = false;

        if (GlobalLevelData.Instance.IsStory() && SaveManager.Instance.NoPlayScene((int)GlobalLevelData.Instance.levelNum))
        {
            if ((int)(GlobalLevelData.Instance.levelNum) == 1 && SaveManager.Instance.loadLevelStatusForLevel(GlobalLevelData.Instance.levelNum) == 1)
            {
                GameObject tmpCameraRoot = CameraManager.GetInstance().PlayCamAnimation("Camera/CameraScene_1_1");
                TimerUtil.In(10f,RemoveCameraO,tmpCameraRoot);
                TimerUtil.In(8f, GameStart, 1);
                isplayvideo = true;
            }
            else if((int)(GlobalLevelData.Instance.levelNum) == 21){
				GameObject tmpCameraRoot = CameraManager.GetInstance().PlayCamAnimation("Camera/CameraScene_21_1");
				TimerUtil.In(6f,RemoveCameraO,tmpCameraRoot);
				TimerUtil.In(4f,GameStart,1);
				isplayvideo = true;
			}
			else if((int)(GlobalLevelData.Instance.levelNum) == 25){
				GameObject tmpCameraRoot = CameraManager.GetInstance().PlayCamAnimation("Camera/CameraScene_25_1");
				TimerUtil.In(12.6f,RemoveCameraO,tmpCameraRoot);
				TimerUtil.In(10f,GameStart,1);
				isplayvideo = true;
			}
        }

        if (!isplayvideo)
        {
            GameStart(0);
            isplayvideo = true;
        }

    }

    /// <summary>
    /// The int is forwarded as the payload of GAME_START: 1 after an intro camera, 0 otherwise.
    /// </summary>
    void SendStart(int hide)
    {
        vp_GlobalEvent<int>.Send(EventName.GAME_START, hide);
    }

    /// <summary>
    /// Destroys the camera root that PlayCamAnimation returned once its timer has elapsed.
    /// </summary>
    void RemoveCameraO(object arg)
    {
        GameObject tmpCamera = (GameObject)arg;
        Destroy(tmpCamera);
    }

    /// <summary>
    /// Chooses the first row group and then calls Init, whose SetScrollLevelData moves both
    /// counters forward by one before loading. In infinite mode the group cycles through the last
    /// six levels. With maxLevelNum 10 and m_level_wave 12: min = 5, dis = (12 - 5) % 6 = 1 and
    /// m_level_count = 6. Init then loads group 7 as wave 13.
    /// </summary>
    private void StartLoadEnemys()
    {
        DropItemDataManger.Instance.ClearItemNum();
        m_level_wave = GlobalLevelData.Instance.GetScrollLevelCount();
        GlobalLevelData.Instance.START_LEVEL = m_level_wave;
        int maxLevelNum = GetMaxLevelCount();
        if (GlobalLevelData.Instance.IsInfinite())
        {
            int advanceNum = 6;
            if (m_level_wave > maxLevelNum)
            {
                int min = maxLevelNum - advanceNum + 1;
                int dis = (m_level_wave - min) % advanceNum;
                m_level_count = min + dis;
            }
            else
            {
                m_level_count = Mathf.Min(m_level_wave, maxLevelNum);
            }
        }

        else
        {
            m_level_count = Mathf.Min(m_level_wave, maxLevelNum);
        }

        // Begin time is recorded before Init, so it includes the level setup.
        DataReportManager.instance.GameBeginTime = Time.time;
        Init();

        // PVP skips the table-driven LoadEnemys. It loads robots, places them all at once and asks
        // for the heal point.
        if (GlobalLevelData.Instance.IsPvp())
        {
            LoadPvpRobots();
            PVP_StartBorn();
            vp_GlobalEvent.Send(EventName.CREATE_HEAL_POINT);
            return;
        }
        LoadEnemys();
    }

    /// <summary>
    /// Boxed int from Start or the TimerUtil callback, cast back and passed to SendStart. Each item
    /// button present in the scene is then enabled or disabled according to ButtonUnblock.
    /// </summary>
    void GameStart(object arg)
    {
        SendStart((int)arg);
        if (GameObject.Find("item_3") != null)
        {
            if (ButtonUnblock.Instance().GetIsShow("item_3"))
            {
                GameObject.Find("item_3").GetComponent<AddHpButton>().SetButtonStatus(true);
            }
            else
            {
                GameObject.Find("item_3").GetComponent<AddHpButton>().SetButtonStatus(false);
            }

        }

        if (GameObject.Find("item_1") != null)
        {
            if (ButtonUnblock.Instance().GetIsShow("item_1"))
            {
                GameObject.Find("item_1").GetComponent<ThrowGrenades>().SetButtonStatus(true);
            }
            else
            {
                GameObject.Find("item_1").GetComponent<ThrowGrenades>().SetButtonStatus(false);
            }
        }

        if (GlobalLevelData.Instance.IsStory())
        {
            DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 8, 0);
        }
        DataReportManager.instance.DotPointRecord(2);
    }

    /// <summary>
    /// Runs when the player first reaches position. Story, no-next-wave, infinite and Golden1
    /// always start spawning. Base mode starts only while First is still true and m_level_wave is
    /// 1.
    /// </summary>
    private void FirtstArrived()
    {
		
        if (GlobalLevelData.Instance.IsStory() || GlobalLevelData.Instance.IsNoNextWave() || GlobalLevelData.Instance.IsInfinite() || GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1)
        {
            vp_GlobalEvent.Send(EventName.START_BORN);
        }
        else if (GlobalLevelData.Instance.IsBase() && (int)m_level_wave == 1 && First)
        {
            vp_GlobalEvent.Send(EventName.START_BORN);
        }
    }

    /// <summary>
    /// On MSG_MASKSHOWDONE in base mode, shows pvpbase on wave 1 and pvpbase2 on any other wave. On
    /// wave 2 it also starts spawning. The scene must contain an object named scene with both
    /// children.
    /// </summary>
    private void HightLight(GameDefine.MessageType mes, object o)
    {
        if (GlobalLevelData.Instance.IsBase())
        {
            if (mes == GameDefine.MessageType.MSG_MASKSHOWDONE)
            {
                GameObject scene = GameObject.Find("scene");
                if ((int)m_level_wave == 1)
                {
                    Transform tmpTrans = scene.transform.Find("pvpbase");
                    tmpTrans.gameObject.SetActive(true);
                    tmpTrans = scene.transform.Find("pvpbase2");
                    tmpTrans.gameObject.SetActive(false);
                }
                else
                {
                    Transform tmpTrans = scene.transform.Find("pvpbase");
                    tmpTrans.gameObject.SetActive(false);
                    tmpTrans = scene.transform.Find("pvpbase2");
                    tmpTrans.gameObject.SetActive(true);
                }
            }

            if (mes == GameDefine.MessageType.MSG_MASKSHOWDONE)
            {
                if ((int)m_level_wave == 2)
                {
                    vp_GlobalEvent.Send(EventName.START_BORN);
                }
            }
        }
    }

    /// <summary>
    /// Runs when the mask finishes. PVE recreates the scene items for the player. After 3 s the
    /// game state becomes play and either the PUBG enemies or the partners are set to Normal. The
    /// START_BORN at the end is skipped on wave 1, because LoadEnemys already sent one for these
    /// modes.
    /// </summary>
    private void PveBorn(GameDefine.MessageType mes, object o)
    {
        if (GlobalLevelData.Instance.IsPve() || GlobalLevelData.Instance.IsPUBG())
        {
            if (mes == GameDefine.MessageType.MSG_MASKSHOWDONE)
            {
                if (GlobalLevelData.Instance.IsPve())
                {
                    PveManager.Instance.m_ModeCreatPropItem = true;
                    vp_GlobalEvent.Send(EventName.SCENEITEMDESTROY_PVE);
                    SingletonCS<SceneItemManager>.Instance.LoadConfigData(GlobalLevelData.Instance.GetLevelConfigData(), GetLevelConfigId());
                    vp_GlobalEvent<SceneItemManager.SceneItemOption>.Send(EventName.SCENEITEMCREATE, SceneItemManager.SceneItemOption.Player);
                }
                if (GlobalLevelData.Instance.IsPUBG())
                {
                    TimerUtil.In(3f, () =>
                    {
                        PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_GamePlay;
                        for (int i = 0; i < m_pubgenemys.Count; i++)
                        {
                            m_pubgenemys[i].State = EnemyModel.E_ENEMY_STATE.Normal;
                        }
                    });
                }
                else
                {
                    TimerUtil.In(3f, () =>
                    {
                        PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_GamePlay;
                        for (int i = 0; i < m_parnters.Count; i++)
                        {
                            m_parnters[i].State = EnemyModel.E_ENEMY_STATE.Normal;
                        }
                    });
                }
                if ((int)m_level_wave != 1)
                {
                    vp_GlobalEvent.Send(EventName.START_BORN);
                }
            }
        }
    }

    /// <summary>
    /// The first START_BORN only places the first batch, because LoadEnemys already loaded the
    /// models. Later START_BORNs come after Init has switched m_levelData to a new level, so the
    /// coroutine first loads that level's models and then places.
    /// </summary>
    private void StartBorn()
    {
        if (GlobalLevelData.Instance.IsBalloon())
            return;
        if (!First)
        {
            StartCoroutine(LoadEnemys2());
        }
        else
        {
            AddNextCount();
            First = false;
        }
    }

    /// <summary>
    /// Static and created once, so every manager shares the same random-box callback.
    /// </summary>
    private static TimerUtil.Callback aei;

    private void Update()
    {
        if (ModeCompMag.Ins != null)
        {
            ModeCompMag.Ins.Update();
        }

        // Once m_Randombool is set, one random box is scheduled 60 s later. ihave stops this from
        // being scheduled again on later frames, so each manager creates at most one box this way.
        if ((GlobalLevelData.Instance.m_Randombool) && ihave)
        {
            ihave = false;
            float num = 60;
            if (aei == null)
                aei = () =>
                {
                    SingletonCS<SceneItemManager>.Instance.CreatRandomBox();
                };
            TimerUtil.In(num, aei);
        }
    }
    /// <summary>
    /// Moves to the next level. It resets counters, clears the previous models, loads the next row
    /// group, and then sends NEWLEVEL or START_BORN. SetScrollLevelData must run before
    /// SetPvpGameMode and GetWaveCount, which read m_level_count and m_levelData. START_BORN can be
    /// sent before GetWaveCount here: after the first level, StartBorn starts LoadEnemys2, which
    /// yields before placing anything, so the wave counts are filled in time.
    /// </summary>
    private void Init()
    {
        EnemyBornManager.m_lastWave = 1;
        m_currentEnemyCount = 0;
        ClearEnemy();
        if (!GlobalLevelData.Instance.IsPvp())
        {
            SetScrollLevelData();
        }
        GameModeManager.Instance.SetPvpGameMode((int)m_level_count);
        if (GlobalLevelData.Instance.IsNoNextWave())
        {
            if ((int)m_level_wave == 1)
                vp_GlobalEvent.Send(EventName.NEWLEVEL);
            else
                vp_GlobalEvent.Send(EventName.START_BORN);
        }

        else
        {
            vp_GlobalEvent.Send(EventName.NEWLEVEL);
        }
        GetWaveCount();

        if (GlobalLevelData.Instance.IsStory() || GlobalLevelData.Instance.IsPvp())
        {
            PveManager.Instance.m_ModeCreatPropItem = true;
            SingletonCS<SceneItemManager>.Instance.LoadConfigData(GlobalLevelData.Instance.GetLevelConfigData(), GetLevelConfigId());
            vp_GlobalEvent<SceneItemManager.SceneItemOption>.Send(EventName.SCENEITEMCREATE, SceneItemManager.SceneItemOption.Both);
        }

        if (GlobalLevelData.Instance.IsPve())
        {
            for (int i = 0; i < m_parnters.Count; i++)
            {
                vp_TargetEvent.Send(m_parnters[i].transform, EventName.PVE_START_SCENE_RUN, vp_TargetEventOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Same level advance as Init without NEWLEVEL, the PVP game mode or the scene-item reload. It
    /// always goes straight to START_BORN.
    /// </summary>
    private void PveInit()
    {
        m_lastWave = 1;
        m_currentEnemyCount = 0;
        ClearEnemy();
        SetScrollLevelData();
        vp_GlobalEvent.Send(EventName.START_BORN);
        GetWaveCount();
    }

    /// <summary>
    /// Saves the current wave as the scroll count and as the maximum for the level type, then moves
    /// both counters forward. With m_maxLevel 10, count 9 becomes 10. Count 10 becomes min(11, 10)
    /// = 10, but because the previous count was already 10 it drops to 10 - 5 = 5. With m_maxLevel
    /// 3, 3 - 5 = -2 is raised to 1.
    /// </summary>
    private void SetScrollLevelData()
    {
        GlobalLevelData.LEVEL_DATA data = GlobalLevelData.Instance.GetCurrentLevelData();
        string levelType = data.LEVEL_TYPE;

        GlobalLevelData.Instance.SetScrollLevelCount(m_level_wave);
        SaveManager.Instance.SaveMaxScrollLevel(levelType, m_level_wave);

        m_level_wave += 1;
        int prev_level_count = (int)m_level_count;
        int maxLevelNum = m_maxLevel;
        m_level_count = Mathf.Min(m_level_count + 1, maxLevelNum);
        if (prev_level_count == maxLevelNum)
        {
            m_level_count = maxLevelNum - 5;
            m_level_count = Mathf.Max(1, m_level_count);
        }

        m_levelData = GetScrollLessLevelData(m_level_count);
    }

    /// <summary>
    /// Empties the DataList of the level_module reader and refills it with matching rows from the
    /// full level data, in the key order of its Datadic. Matching compares strings: story rows need
    /// level and fileo to equal the count and the adventure level, PUBG rows need level and the
    /// current PUBG scene name, and all other modes check level only. RefreshDataDic then rebuilds
    /// the ID lookup that getById relies on.
    /// </summary>
    private CSVReader GetScrollLessLevelData(int level_count)
    {
        CSVReader lessLevelData = ConfigManager.GetCsvData("level_module");
        lessLevelData.DataList.Clear();
        CSVReader previousData = GlobalLevelData.Instance.GetLevelDataData();
        List<string> keylist = new List<string>(previousData.Datadic.Keys);
        ObscuredInt currentLevel = GlobalLevelData.Instance.GetAdvenLevelNum();
        for (int i = 0; i < keylist.Count; i++)
        {
            string key = keylist[i];
            Dictionary<string, string> data;
            if (previousData.Datadic.TryGetValue(key, out data))
            {
                if (GlobalLevelData.Instance.IsStory())
                {
                    if (data["level"] == level_count.ToString() && data["fileo"] == currentLevel.ToString())
                        lessLevelData.DataList.Add(data);
                } else if (GlobalLevelData.Instance.IsPUBG())
                {
                    if (data["level"] == level_count.ToString() && 
                        data["playscene"].Equals(PUBGManager.m_PUBGScenesArray[PUBGDataMag.Instance.PUBGSceneIndex]))
                        lessLevelData.DataList.Add(data);
                }

                else
                {
                    if (data["level"] == level_count.ToString())
                        lessLevelData.DataList.Add(data);
                }
            }
        }

        lessLevelData.RefreshDataDic();
        return lessLevelData;
    }

    /// <summary>
    /// 基地模式下，所有敌人是同时加载，同时添加到场景中，但是不会同时激活，激活的时间是根据delay时间来设置的
    /// </summary>
    private void LoadEnemys()
    {
		// mPUBGRobotModel is set to the 1-based row number before each load.
		for (int i = 0; i < m_levelData.num(); i++)
        {
            PUBGDataMag.Instance.mPUBGRobotModel = i+1;
            LoadOneEnemy(i);
		}
        // Only these modes start spawning straight after loading. The other modes wait for an
        // arrival or mask event to send START_BORN.
        if (GlobalLevelData.Instance.IsPve() || GlobalLevelData.Instance.IsPUBG() || GlobalLevelData.Instance.IsBossCLG())
        {
            vp_GlobalEvent.Send(EventName.START_BORN);
        }
    }

    /// <summary>
    /// Loads one row per two frames, yielding before and after each load. Eight rows take about 16
    /// frames. It then places the first batch.
    /// </summary>
    private IEnumerator LoadEnemys2()
    {
        for (int i = 0; i < m_levelData.num(); i++)
        {
            yield return null;
            LoadOneEnemy(i);
            yield return null;
        }
        AddNextCount();
    }

    /// <summary>
    /// Obtains and registers every model that row i needs. The key prefixes set through
    /// SetEnemyData here are the ones the Get methods and Add methods look up later. An enemy_ID of
    /// "-1" means the row has no enemy; this is logged except in boss challenge.
    /// </summary>
    private void LoadOneEnemy(int i)
    {
        if (GlobalLevelData.Instance.IsBalloon())
            return;
        string ID = m_levelData.get(i, "ID");
        string enemy_ID = m_levelData.getById(ID, "enemy_ID");
        if (enemy_ID == "-1")
        {
            if (!GlobalLevelData.Instance.IsBossCLG())
                LogSystem.Logger.LogError("can not find enemy in level_" +
                                          GlobalLevelData.Instance.GetCurrentSelectLevelName() + " ID=" + ID);
        }
        else
        {
            if (ResoucesLoading.Instance == null)
            {
                return;
            }

            EnemyModel model = ResoucesLoading.Instance.GetAndSetEnemy(enemy_ID);
            SetEnemyData(ID, "enemy", model);

            // Any LevelBoosAk left on the model is removed. Story mode then adds a fresh one with
            // the model's guide id, which SetEnemyData has just set.
            LevelBoosAk bos = model.gameObject.GetComponent<LevelBoosAk>();
            if (bos)
            {
                Destroy(bos);
            }
            if (GlobalLevelData.Instance.IsStory())
            {
                LevelBoosAk boss = model.gameObject.AddComponent<LevelBoosAk>();
                boss.setEnemyID(model.guideId);
            }
            if (model != null)
            {
                m_allenemys.Add(model.ID, model);
                model.BehaviorTree.EnableBehavior();
            }
            //生成BOSS
            if (GlobalLevelData.Instance.IsBossCLG())
            {
                BossCLGGameMgr.Instance.SetBossCLGTarget(model);
            }
        }

        // load people
        if (GameModeManager.Instance.HavePeople())
        {
            CSVReader peopleData = GlobalLevelData.Instance.GetLevelDataData();
            string experimentId = m_levelData.getById(ID.ToString(), "id");
            string pm_ID = peopleData.getById(experimentId, "pm_ID");
            if (pm_ID != "-1")
            {
                EnemyModel model = ResoucesLoading.Instance.GetAndSetEnemy(pm_ID);
                SetEnemyData(ID, "people", model);
                if (model != null)
                {
                    m_allenemys.Add(model.ID, model);
                    model.BehaviorTree.EnableBehavior();
                }
            }
        }

        // pve mode partner
        if (GlobalLevelData.Instance.IsPve())
        {
            CSVReader partnerData = GlobalLevelData.Instance.GetLevelDataData();
            string partner_ID = m_levelData.getById(ID.ToString(), "partner_ID");
            if (partner_ID != "-1")
            {
                EnemyModel partner = ResoucesLoading.Instance.GetAndSetEnemy(partner_ID);
                SetEnemyData(ID, "partner", partner);
                if (partner != null)
                {
                    m_allenemys.Add(partner.ID, partner);
                    partner.BehaviorTree.EnableBehavior();
                }
            }
        }

        // PUBG rows reuse the enemy_ID column and register a second model under the PUBG_Enemy
        // prefix. AddNextCount places only this one in PUBG mode.
        if (GlobalLevelData.Instance.IsPUBG())
        {
            CSVReader PUBGenemy = GlobalLevelData.Instance.GetLevelDataData();
            string PUBGenemy_ID = m_levelData.getById(ID.ToString(), "enemy_ID");
            if (PUBGenemy_ID == "-1")
            {
                Debug.Log("--------------------------------------------------------------PUBG_enemyId==-1!---------------------------------------------");
            }
            else
            {
                EnemyModel PUBGEnemy = ResoucesLoading.Instance.GetAndSetEnemy(PUBGenemy_ID);
                SetEnemyData(ID, "PUBG_Enemy", PUBGEnemy);
                if (PUBGEnemy != null)
                {
                    m_allenemys.Add(PUBGEnemy.ID, PUBGEnemy);                  //绑定
                    PUBGEnemy.BehaviorTree.EnableBehavior();
                }
            }

        }

        // In boss challenge a row without an enemy loads an actor when only actor_ID is set, or a
        // partner when partner_ID is set. DebufDamage is added to whichever is loaded.
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            CSVReader PUBGenemy = GlobalLevelData.Instance.GetLevelDataData();
            string experimentIdPartner_Str = m_levelData.getById(ID.ToString(), "partner_ID");
            string experimentIdActor_Str = m_levelData.getById(ID.ToString(), "actor_ID");
            if (enemy_ID == "-1" && experimentIdPartner_Str == "-1" && experimentIdActor_Str != "-1")
            {
                EnemyModel actor = ResoucesLoading.Instance.GetAndSetEnemy(experimentIdActor_Str);
                SetEnemyData(ID, "actor", actor);
                actor.gameObject.AddComponent<DebufDamage>();
                if (actor != null)
                {
                    m_allenemys.Add(actor.ID, actor);
                    actor.BehaviorTree.EnableBehavior();
                }
            }
            else if (enemy_ID == "-1" && experimentIdPartner_Str != "-1")
            {
                EnemyModel partner = ResoucesLoading.Instance.GetAndSetEnemy(experimentIdPartner_Str);
                SetEnemyData(ID, "partner", partner);
                partner.gameObject.AddComponent<DebufDamage>();
                if (partner != null)
                {
                    m_allenemys.Add(partner.ID, partner);
                    partner.BehaviorTree.EnableBehavior();
                }
            }
        }
    }

    /// <summary>
    /// Loads CurPvpType * 2 - 1 robots from enemy ID 80002, keyed pvpRobot1 to pvpRobotN. A type
    /// cast to 3 gives 5 robots. m_Idrobot takes the last character of the key, so pvpRobot5 gives
    /// "5".
    /// </summary>
    private void LoadPvpRobots()
    {
        if (GlobalLevelData.Instance.IsPvp())
        {
            for (int i = 1; i <= (int)PvpManager.CurPvpType * 2 - 1; i++)
            {
                EnemyModel model = ResoucesLoading.Instance.GetAndSetEnemy("80002");
                SetEnemyData(i.ToString(), "pvpRobot", model);
                if (model != null)
                {
                    m_allenemys.Add(model.ID, model);
                    model.m_Idrobot = model.ID.Substring(model.ID.Length - 1, 1);
                    model.BehaviorTree.EnableBehavior();
                }
            }
        }
    }

    /// <summary>
    /// Takes the highest wave from the last row, so rows must be sorted by wave. It sets counts
    /// 1..highest to zero and tallies each row. Waves 1,1,2,3,3 give {1:2, 2:1, 3:2}. A row whose
    /// wave is 0 or above the last row's wave has no key, and the indexer throws.
    /// </summary>
    private void GetWaveCount()
    {
        if (GlobalLevelData.Instance.IsNoWave())
        {
            return;
        }

        int level = m_levelData.getInt(m_levelData.num() - 1, "wave");
        for (int i = level; i > 0; i--)
        {
            m_waveCount[i] = 0;
        }

        for (int i = 0; i < m_levelData.num(); i++)
        {
            int wave = m_levelData.getInt(i, "wave");
            m_waveCount[wave] = m_waveCount[wave] + 1;
        }
    }

    /// <summary>
    /// Story only. Answers true, and hides the battle UI, when the final level has a single tracked
    /// enemy left and every row has been placed.
    /// </summary>
    private bool EventIsLastEnemy()
    {
        if (!GlobalLevelData.Instance.IsStory())
        {
            return false;
        }

        if ((int)m_level_wave == m_maxLevel && m_enemys.Count == 1 && m_currentEnemyCount >= m_levelData.num() - 1)
        {
            vp_GlobalEvent<bool>.Send(EventName.DISABLE_BATTLEUI, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scheduled 4.5 s after a death, so the model is returned to the cache after that delay rather
    /// than at the moment of death.
    /// </summary>
    private void AddModelCache(object o)
    {
        EnemyModel model = (EnemyModel)o;
        ResoucesLoading.Instance.AddModelCache(model);
    }

    /// <summary>
    /// Removes the dead model from every tracking list; Remove does nothing on a list that does not
    /// hold it. It then tries to release the next batch, and finally checks whether the level is
    /// finished.
    /// </summary>
    public virtual void EnemyDieEvent(EnemyModel e)
    {
        m_enemys.Remove(e);
        m_peoples.Remove(e);
        m_parnters.Remove(e);
        m_pubgenemys.Remove(e);
        m_bossCLGpeoples.Remove(e);
        TimerUtil.In(4.5f, AddModelCache, e);
        int next = m_currentEnemyCount + 1;

        // The next row is released only if its wave is above 1, and only when both the live
        // enemies of the previous wave and the unplaced rows of that wave are at most the next
        // row's enemy_number. For example, next row wave 2 with enemy_number 1: one wave-1 enemy
        // alive and m_waveCount[1] = 0 gives 1 <= 1 and 0 <= 1, so the batch is placed.
        if (next <= m_levelData.num() - 1)
        {
            string nextid = m_levelData.get(next, "ID");
            int nextwave = m_levelData.getIntById(nextid, "wave");
            int currentwave = nextwave - 1;

            if (nextwave > 1)
            {
                int lastWaveCont = GetWaveCont(currentwave);
                int maxwave = m_levelData.getIntById(nextid, "enemy_number");
                int count = m_waveCount[currentwave];
                if (lastWaveCont <= maxwave && count <= maxwave)
                {
                    m_currentEnemyCount++;
                    AddNextCount();
                }
            }
        }

        // A level ends when the last row index has been reached and no tracked enemy is alive.
        // Story, base and Golden1 report success on the final level and otherwise schedule Init.
        // Infinite always schedules Init after 2 s.
        if (m_enemys.Count == 0 && m_currentEnemyCount >= m_levelData.num() - 1)
        {
            if (GlobalLevelData.Instance.IsStory())
            {
                int maxLevelNum = m_maxLevel;
                if ((int)m_level_wave == maxLevelNum)
                {
                    vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, e);
                }

                else
                {
                    BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
                    TimerUtil.In(m_delayInit, Init);
                }
            }

            else if (GlobalLevelData.Instance.IsInfinite())
            {
                BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
                TimerUtil.In(2f, Init);
            } 
            else if (GlobalLevelData.Instance.IsBase()) 
            {
                int maxLevelNum = m_maxLevel;
                if ((int)m_level_wave == maxLevelNum) 
                {
                    vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, e);
                } 
                else 
                {
                    BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
                    TimerUtil.In(m_delayInit, Init);
                }
            } 

            else if (GlobalLevelData.Instance.IsPUBG())
            {
                int maxLevelNum = m_maxLevel;
                if ((int)m_level_wave != maxLevelNum)
                {
                    TimerUtil.In(m_delayInit, PveInit);
                }
            }

            else if (GlobalLevelData.Instance.IsPve())
            {
                int maxLevelNum = m_maxLevel;
                if ((int)m_level_wave == maxLevelNum)
                {
                    vp_GlobalEvent.Send(EventName.PVE_SCENE_RUN_REBORN);
                    for (int i = 0; i < m_parnters.Count; i++)
                    {
                        vp_TargetEvent.Send(m_parnters[i].transform, EventName.PVE_SCENE_RUN_REBORN, vp_TargetEventOptions.DontRequireReceiver);
                    }
                    PveManager.PveWaveIndex++;
                    vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, e);
                    TimerUtil.In(0.3f, () => {
                        for (int i = 0; i < m_parnters.Count; i++)
                        {
                            vp_TargetEvent.Send(m_parnters[i].transform, EventName.PVE_SUCCESS, vp_TargetEventOptions.DontRequireReceiver);
                        }
                    });
                }
                else
                {
                    if (e.IsBoss())
                    {
                        PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_God;
                        vp_GlobalEvent.Send(EventName.PVE_SCENE_RUN_REBORN);
                        for (int i = 0; i < m_parnters.Count; i++)
                        {
                            vp_TargetEvent.Send(m_parnters[i].transform, EventName.PVE_SCENE_RUN_REBORN, vp_TargetEventOptions.DontRequireReceiver);
                        }
                        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
                        TimerUtil.In(0.2f, () => {
                            PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_God;
                            for (int i = 0; i < m_parnters.Count; i++)
                            {
                                m_parnters[i].State = EnemyModel.E_ENEMY_STATE.Invincible;
                            }
                        });
                        TimerUtil.In(m_delayInit, Init);
                    }
                    else
                    {
                        TimerUtil.In(m_delayInit, PveInit);
                    }
                }
            }

            else if (GlobalLevelData.Instance.IsGolden())
            {
                if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1)
                {
                    int maxLevelNum = m_maxLevel;
                    if ((int)m_level_wave == maxLevelNum)
                        vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, e);
                    else
                    {
                        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
                        TimerUtil.In(m_delayInit, Init);
                    }
                }
                else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden3 || GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden4 || GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden5)
                {
                    int maxLevelNum = m_maxLevel;
                    if ((int)m_level_wave == maxLevelNum)
                        vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, e);
                    else
                        TimerUtil.In(m_delayInit, Init);
                }
                else if (GlobalLevelData.Instance.IsNoNextWave())
                {
                    TimerUtil.In(m_delayInit, Init);
                }
            }
            else if (GlobalLevelData.Instance.IsBossCLG())
            {
                if ((int)m_level_wave == GlobalLevelData.Instance.GetScrollLevelCount() + 1)
                {
                    vp_GlobalEvent.Send(BossCLGGameMgr.GAMEWIN);
                    vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE, e);
                }
            }
        }
    }

    /// <summary>
    /// In story mode it counts consecutive config keys levelNum_1 to levelNum_5 whose "no" value is
    /// not -1, stopping at the first gap. Level 7 with 7_1, 7_2 and 7_3 present gives 3. In any
    /// other mode it returns the config row count.
    /// </summary>
    private int GetMaxLevelCount()
    {
        int level_count = 0;
        CSVReader LevelConfig = GlobalLevelData.Instance.GetLevelConfigData();
        if (GlobalLevelData.Instance.IsStory())
        {
            for (int i = 1; i <= 5; i++)
            {
                int TimeKey = LevelConfig.getIntById(GlobalLevelData.Instance.levelNum + "_" + i, "no");
                if (TimeKey == -1)
                {
                    break;
                }

                level_count++;
            }
        }

        else
        {
            level_count = LevelConfig.num();
        }

        return level_count;
    }

    /// <summary>
    /// Counts tracked live enemies that belong to the given wave.
    /// </summary>
    private int GetWaveCont(int lastWave)
    {
        int count = 0;
        for (int i = 0; i < m_enemys.Count; i++)
        {
            if (lastWave == m_enemys[i].Wave)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Places row m_currentEnemyCount in every role its mode uses. It then recurses while the next
    /// row has the same wave and enemy_number, so such consecutive rows spawn as one batch. For
    /// rows (w1,n3), (w1,n3), (w2,n1), the first call places rows 0 and 1 and leaves
    /// m_currentEnemyCount at 1.
    /// </summary>
    private void AddNextCount()
    {
        if (m_levelData.DataList.Count <= 0)
            return;
        string id = m_levelData.get(m_currentEnemyCount, "ID");
        if (!GlobalLevelData.Instance.IsPUBG() && !GlobalLevelData.Instance.IsBossCLG())
        {
            AddEnemy(id);
        }
        if (GameModeManager.Instance.HavePeople())
        {
            AddPeople(id);
        }

        if (GlobalLevelData.Instance.IsPve())
        {
            AddParnter(id);
        }

        if (GlobalLevelData.Instance.IsPUBG())
        {
            AddPUBGEnemy(id);
        }

        // Boss challenge places one role per row, in priority order enemy, then actor, then
        // partner.
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            var tmp = m_levelData.getById(id, "enemy_ID");
            if (tmp != "-1")
            {
                AddEnemy(id);
            }
            else
            {
                tmp = m_levelData.getById(id, "actor_ID");
                if (tmp != "-1")
                {
                    AddActor(id);
                }
                else
                {
                    tmp = m_levelData.getById(id, "partner_ID");
                    if (tmp != "-1")
                    {
                        AddParnter(id);
                    }
                }
            }
        }

        int next = m_currentEnemyCount + 1;
        if (next <= m_levelData.num() - 1)
        {
            string nextid = m_levelData.get(next, "ID");
            if (m_levelData.getIntById(nextid, "wave") == m_levelData.getIntById(id, "wave")
                && m_levelData.getIntById(nextid, "enemy_number") == m_levelData.getIntById(id, "enemy_number")
               )
            {
                m_currentEnemyCount++;
                AddNextCount();
            }
        }
    }

    /// <summary>
    /// Records the wave, reports the player's HP for analytics and lowers the wave's unplaced
    /// count. It moves the model to spawnPoint_&lt;spawn_pos&gt; and schedules its activation.
    /// spawn_delay is read with getIntById, so it is a whole number of seconds.
    /// </summary>
    private void AddEnemy(string id)
    {
        if (PlayerDataManager.GetInstance().GetIsGameOver())
        {
            return;
        }

        int wave = m_levelData.getIntById(id, "wave");
        if (wave > (int)m_lastWave)
        {
            m_lastWave = wave;
        }

        int level_num = m_levelData.getIntById(id, "level");
        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        DataReportManager.instance.LevelWaveHp((int)GlobalLevelData.Instance.nextLevelNum - 1, level_num, wave, (int)m_playerData.Hero_CurHP);
        // The count drops before the model lookup, so the row counts as placed even if the lookup
        // then fails.
        m_waveCount[wave] = m_waveCount[wave] - 1;
        string spawn_pos = m_levelData.getById(id, "spawn_pos");
        string[] attack_pos = m_levelData.getArrayById(id, "attack_pos");
        float spawn_delay = m_levelData.getIntById(id, "spawn_delay");
        EnemyModel currentenemy = GetEnemy(id);
        if (currentenemy == null && !GlobalLevelData.Instance.IsBossCLG())
        {
            LogSystem.Logger.LogError("can not find currentEnemyCount id=" + id);
            return;
        }

        currentenemy.Wave = wave;
        currentenemy.spawn_pos = spawn_pos;
        currentenemy.attack_pos = attack_pos;
        Transform point = Instance.BornPoint.Find("spawnPoint_" + spawn_pos);
        if (!point)
        {
            LogSystem.Logger.LogError("can not find spawnPoint_" + currentenemy.spawn_pos);
        }

        currentenemy.transform.position = point.position;
        currentenemy.transform.rotation = point.rotation;

        currentenemy.DelayActive = spawn_delay;
        // In game mode 5 only DelayActive is stored; ActiveEnemys starts the timer later. The
        // model joins m_enemys at once in either case, so the level cannot end while an enemy
        // waits for its delay.
        if (GameModeManager.GameMode != 5)
        {
            TimerUtil.In(spawn_delay, ActiveEnemy, currentenemy);
        }

        vp_TargetEvent<EnemyModel>.Send(currentenemy.m_namep, EventName.ENEMY_NAME_CREATE, currentenemy, vp_TargetEventOptions.DontRequireReceiver);
        m_enemys.Add(currentenemy);
    }

    /// <summary>
    /// Reads spawn point, delay and path from the full level data, found through the row's "id"
    /// column. Each person becomes active after pm_delay whole seconds.
    /// </summary>
    private void AddPeople(string id)
    {
        EnemyModel people = GetPeople(id);
        if (people == null)
        {
            return;
        }

        CSVReader csv1 = GlobalLevelData.Instance.GetLevelDataData();
        string experimentId = m_levelData.getById(id.ToString(), "id");

        string pm_spawn = csv1.getById(experimentId, "pm_spawn");
        int wave = csv1.getIntById(experimentId, "wave");
        float pm_delay = csv1.getIntById(experimentId, "pm_delay");
        string[] pm_move = csv1.getArrayById(experimentId, "pm_move");
        people.Wave = wave;
        people.spawn_pos = pm_spawn;
        people.attack_pos = pm_move;
        Transform point = Instance.BornPoint.Find("spawnPoint_" + pm_spawn);
        if (!point)
        {
            LogSystem.Logger.LogError("can not find spawnPoint_" + pm_spawn);
        }

        people.transform.position = point.position;
        people.transform.rotation = point.rotation;
        TimerUtil.In(pm_delay, ActiveEnemy, people);
        m_peoples.Add(people);
    }

    /// <summary>
    /// Only type 33 models are placed, at 1.3 times scale. Their spawn_delay is read from the full
    /// level data under the row's own ID.
    /// </summary>
    private void AddPUBGEnemy(string id)
    {
        if (PlayerDataManager.GetInstance().GetIsGameOver())
        {
            return;
        }

        int wave = m_levelData.getIntById(id, "wave");
        if (wave > (int)m_lastWave)
        {
            m_lastWave = wave;
        }
        // This count drops even when no fitting model is found below.
        m_waveCount[wave] = m_waveCount[wave] - 1;

        EnemyModel PUBGEnemy = GetPUBGEnemy(id);
        if (PUBGEnemy == null || PUBGEnemy.enemy_type != 33)
        {
            return;
        }

        CSVReader csv1 = GlobalLevelData.Instance.GetLevelDataData();
        string spawn_pos = m_levelData.getById(id, "spawn_pos");
        float spawn_delay = csv1.getIntById(id, "spawn_delay");           //填写的什么时候刷新//往后延
        PUBGEnemy.Wave = wave;
        PUBGEnemy.spawn_pos = spawn_pos;
        Transform point = Instance.BornPoint.Find("spawnPoint_" + spawn_pos);
        if (!point)
        {
            LogSystem.Logger.LogError("can not find spawnPoint_" + spawn_pos);
        }
        PUBGEnemy.transform.position = point.position;
        PUBGEnemy.transform.rotation = point.rotation;
        PUBGEnemy.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f); 
        TimerUtil.In(spawn_delay, ActiveEnemy, PUBGEnemy);
        m_pubgenemys.Add(PUBGEnemy);
    }
    /// <summary>
    /// Returns the live list itself, not a copy.
    /// </summary>
    public List<EnemyModel> GetPubgenEnemy()
    {
        return m_pubgenemys;
    }

    /// <summary>
    /// Only type 29 or 35 models are placed. Partners get a path and spawn point but no Wave, so
    /// GetWaveCont never counts them.
    /// </summary>
    private void AddParnter(string id)
    {
        if (PlayerDataManager.GetInstance().GetIsGameOver())
        {
            return;
        }
        EnemyModel partner = GetPartner(id);
        if (partner == null || (partner.enemy_type != 29 && partner.enemy_type != 35))
        {
            return;
        }

        string partner_spawn;
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            partner_spawn = m_levelData.getById(id, "partner_spawn");
        }
        else
        {
            partner_spawn = m_levelData.getById(id, "partner_spawn");
        }
        string[] partner_move = m_levelData.getArrayById(id, "partner_move");
        float partner_delay = m_levelData.getIntById(id, "partner_delay");
        if (partner == null)
        {
            LogSystem.Logger.LogError("can not find currentEnemyCount id=" + id);
            return;
        }
        partner.attack_pos = partner_move;
        Transform point = Instance.BornPoint.Find("spawnPoint_" + partner_spawn);
        if (!point)
        {
            LogSystem.Logger.LogError("can not find spawnPoint_" + partner_spawn);
        }

        partner.transform.position = point.position;
        partner.transform.rotation = point.rotation;
        TimerUtil.In(partner_delay, ActiveEnemy, partner);
        m_parnters.Add(partner);
    }

    /// <summary>
    /// Only type 35 actors are placed. first_yanti becomes the actor's SceneRun_CoverID, and its
    /// scale is reset to one.
    /// </summary>
    private void AddActor(string id)
    {
        if (PlayerDataManager.GetInstance().GetIsGameOver())
        {
            return;
        }
        EnemyModel actor = GetActor(id);
        if (actor == null || (actor.enemy_type != 35))
        {
            return;
        }
        CSVReader csv2 = GlobalLevelData.Instance.GetLevelDataData();
        string first_yanti = m_levelData.getById(id, "first_yanti");
        actor.SceneRun_CoverID = first_yanti;
        string simulate_spawn = m_levelData.getById(id, "spawn_pos");
        float spawn_delay = csv2.getIntById(id, "spawn_delay");
        actor.Wave = m_levelData.getIntById(id, "wave");
        actor.spawn_pos = simulate_spawn;
        Transform point = Instance.BornPoint.Find("spawnPoint_" + simulate_spawn);
        if (!point)
        {
            LogSystem.Logger.LogError("can not find spawnPoint_" + simulate_spawn);
        }

        actor.transform.position = point.position;
        actor.transform.rotation = point.rotation;
        actor.transform.localScale = Vector3.one;
        TimerUtil.In(spawn_delay, ActiveEnemy, actor);
        m_bossCLGpeoples.Add(actor);
    }

    private void PVP_StartBorn()
    {
        PVP_AddNextCount();
    }

    /// <summary>
    /// PVP中机器人添加摆放
    /// </summary>
    private void PVP_AddNextCount()
    {
        for (var i = 1; i <= m_allenemys.Count; i++)
        {
            PVP_AddEnemy(i.ToString());
        }
    }

    //添加敌人是在添加中 附加数据 和加载资源
    private void PVP_AddEnemy(string id)
    {
        if (PlayerDataManager.GetInstance().GetIsGameOver())
        {
            return;
        }

        EnemyModel currentenemy = GetPvpRobots(id);
        if (currentenemy == null)
        {
            Debugger.LogWarning("can not find currentEnemyCount id=" + id);
            return;
        }

        //重生点
        string spawn_pos = currentenemy.RobotData.m_team != EnemyModel.E_TEAM.Player ? "2" : "1";

        string[] attack_pos = new string[] {
                  "0",
                  "1",
                  "2"
              };
        float spawn_delay = 0f;

        currentenemy.spawn_pos = spawn_pos;
        currentenemy.attack_pos = attack_pos;
        Transform point = Instance.BornPoint.Find("spawnPoint_" + spawn_pos);
        if (!point)
        {
            Debugger.LogWarning("can not find barrierAI_" + currentenemy.spawn_pos);
        }
        currentenemy.transform.position = point.position;

        TimerUtil.In(spawn_delay, ActiveEnemy, currentenemy);
        m_enemys.Add(currentenemy);
    }

    /// <summary>
    /// 根据波数 激活敌人
    /// </summary>
    private void ActiveEnemys()
    {
        for (int i = 0; i < m_enemys.Count; i++)
        {
            EnemyModel model = m_enemys[i];
            if (!model.Loaded)
            {
                TimerUtil.In(model.DelayActive, ActiveEnemy, model);
            }
        }
    }

    /// <summary>
    /// 激活敌人
    /// </summary>
    private void ActiveEnemy(object m)
    {
        if (PlayerDataManager.GetInstance().GetIsGameOver())
        {
            return;
        }

        EnemyModel newModel = (EnemyModel)m;
        newModel.Enemy_CurrentHp = newModel.enemy_HP;
        newModel.Loaded = true;
        newModel.EnemyDead = false;
        newModel.Animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        newModel.Animator.gameObject.SetActive(true);
        // born_delay is read as [guide id, delay seconds], so a non-empty array needs at least two
        // entries. An unparsable delay leaves 0.
        if (newModel.Borndelay.Length > 0)
        {
            float delay = 0;
            float.TryParse(newModel.Borndelay[1], out delay);
            TimerUtil.In(delay, SendGuid, newModel.Borndelay[0]);
        }
        newModel.m_isUpdate = true;
        if (newModel.enemy_type == 25 || newModel.enemy_type == 27)
        {
            newModel.SetTankDeadState(Color.white);
        }

        // Runs for every activation in any mode: the saved PUBG alive count is read, raised by 3
        // and saved again.
        PUBGDataMag.PUBGEnemyBattle++;
        PUBGDataMag.Instance.PUBGEnemyAlive = SaveManager.Instance.GetPUBGAliveEnemy();
        PUBGDataMag.Instance.PUBGEnemyAlive += 3;
        SaveManager.Instance.SetPUBGAliveEnemy(PUBGDataMag.Instance.PUBGEnemyAlive);
        newModel.EnemyDead = false;
    }

    /// <summary>
    /// int.TryParse sets result to 0 when parsing fails. Only a parsed negative value, such as -1,
    /// suppresses GUIDE_START.
    /// </summary>
    private void SendGuid(object guid)
    {
        string str = (string)guid;
        int result = -1;
        int.TryParse(str, out result);
        if (result > -1)
        {
            vp_GlobalEvent<int>.Send("GUIDE_START", result);
        }
    }

    /// <summary>
    /// Sets the key ID as prefix plus row ID, which is the key used in m_allenemys. In story mode
    /// it also fills guide fields keyed by levelConfigId_rowId, with "_1" appended for type 11.
    /// With config id 3_2 and row 5 of type 11, the guide id is 3_2_5_1 and the object is named
    /// 3_2_enemy5_1. Other modes set -1 defaults and an empty Borndelay.
    /// </summary>
    private void SetEnemyData(string id, string pre, EnemyModel m)
    {
        m.ID = pre + id;
        m.Level_ID = id;
        vp_TargetEvent.Send(m, EventName.SET_DROP_ITEM, vp_TargetEventOptions.DontRequireReceiver);
        if (GlobalLevelData.Instance.IsStory())
        {
            string guide_id = string.Empty;
            if (m.enemy_type == 11)
            {
                guide_id = GetLevelConfigId() + "_" + id + "_1";
                m.gameObject.name = GetLevelConfigId() + "_" + m.ID + "_1";
            }
            else
            {
                guide_id = GetLevelConfigId() + "_" + id;
                m.gameObject.name = GetLevelConfigId() + "_" + m.ID;
            }
            string showname = levelGuide.Instance().getById(guide_id, "enemyname");
            string arrived = levelGuide.Instance().getById(guide_id, "arrived");
            m.Arrived = arrived;
            string killed = levelGuide.Instance().getById(guide_id, "killed");
            m.Killed = killed;
            string fire = levelGuide.Instance().getById(guide_id, "fire");
            m.GuidFire = fire;
            int blood1 = levelGuide.Instance().getIntById(guide_id, "blood1");
            //FullBlood
            m.GuidBlood1 = blood1;
            int guidekilled = levelGuide.Instance().getIntById(guide_id, "guideKilled");
            m.guideKilled = guidekilled;
            int bloodGuide = levelGuide.Instance().getIntById(guide_id, "blood1_guide");
            m.GuidBlood1Guide = bloodGuide;
            string[] Borndelay = levelGuide.Instance().getArrayById(guide_id, "born_delay");
            m.Borndelay = Borndelay;
            m.guideId = guide_id;
        }
        else
        {
            m.Arrived = "-1";
            m.Killed = "-1";
            m.GuidFire = "-1";
            m.guideKilled = -1;
            m.GuidBlood1 = -1;
            m.Borndelay = new string[0];
            m.gameObject.name = "_" + m.ID;
        }

    }

    /// <summary>
    /// Each lookup prefix matches the pre argument that LoadOneEnemy or LoadPvpRobots passed to
    /// SetEnemyData. A missing key returns null.
    /// </summary>
    public EnemyModel GetEnemy(string id)
    {
        EnemyModel value = null;
        m_allenemys.TryGetValue("enemy" + id, out value);
        return value;
    }

    public EnemyModel GetPeople(string id)
    {
        EnemyModel value = null;
        m_allenemys.TryGetValue("people" + id, out value);
        return value;
    }

    public EnemyModel GetPartner(string id)
    {
        EnemyModel value = null;
        m_allenemys.TryGetValue("partner" + id, out value);
        return value;
    }

    public EnemyModel GetPUBGEnemy(string id)
    {
        EnemyModel value = null;
        m_allenemys.TryGetValue("PUBG_Enemy" + id, out value);
        return value;
    }

    public EnemyModel GetActor(string id)
    {
        EnemyModel value = null;
        m_allenemys.TryGetValue("actor" + id, out value);
        return value;
    }

    public EnemyModel GetPvpRobots(string id)
    {
        EnemyModel value = null;
        m_allenemys.TryGetValue("pvpRobot" + id, out value);
        return value;
    }

    /// <summary>
    /// Stops every loaded model in the dictionary. Partners and PUBG enemies are stopped again
    /// through their own lists.
    /// </summary>
    public void StopAllEnemys()
    {
        foreach (var pair in m_allenemys)
        {
            EnemyModel model = pair.Value;
            if (model && model.Loaded)
            {
                model.Stop();
            }
        }

        if (GlobalLevelData.Instance.IsPve())
        {
            for (int i = 0; i < m_parnters.Count; i++)
            {
                m_parnters[i].Stop();
            }
        }

        if (GlobalLevelData.Instance.IsPUBG())
        {
            for (int i = 0; i < m_pubgenemys.Count; i++)
            {
                m_pubgenemys[i].Stop();
            }
        }
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            for (int i = 0; i < m_pubgenemys.Count; i++)
            {
                m_bossCLGpeoples[i].Stop();
                m_parnters[i].Stop();
            }
        }
    }

    /// <summary>
    /// 各种情况立即消失
    /// </summary>
    public void DisappearAllEnemys()
    {
        foreach (var pair in m_allenemys)
        {
            EnemyModel model = pair.Value;
            if (model)
            {
                model.Stop();
                model.ResetState();
                model.Disappear();
            }
        }

        DecalManager.Instance.RemoveAllEffect();
    }

    /// <summary>
    /// Answers ENEMY_TYPE_COUNT with the number of models of the given type whose HP is above zero.
    /// </summary>
    public int GetEnemyCount(int enemy_type)
    {
        int count = 0;
        foreach (var pair in m_allenemys)
        {
            EnemyModel model = pair.Value;
            if (model && model.enemy_type == enemy_type && model.Enemy_CurrentHp > 0)
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Includes placed enemies still waiting for their activation delay.
    /// </summary>
    public int GetAvtiveEnemyCount()
    {
        return m_enemys.Count;
    }

    /// <summary>
    /// Only models that are activated and have HP left are included. The returned list is reused on
    /// each call.
    /// </summary>
    public List<Transform> GetActiveEnemys()
    {
        m_activeEnemys.Clear();
        for (int i = 0; i < m_enemys.Count; i++)
        {
            EnemyModel model = m_enemys[i];
            if (model && model.Enemy_CurrentHp > 0 && model.Loaded)
            {
                m_activeEnemys.Add(model.transform);
            }
        }
        return m_activeEnemys;
    }

    /// <summary>
    /// Get Active Model HitPoint points collider
    /// </summary>
    /// <returns>The active enemys hit point.</returns>
    public List<Transform> GetActiveEnemysBodyPoint()
    {
        m_activeEnemyshitPoint.Clear();
        for (int i = 0; i < m_enemys.Count; i++)
        {
            EnemyModel model = m_enemys[i];
            if (model && model.Enemy_CurrentHp > 0 && model.Loaded && model.BodyPoint.Length > 0)
            {
                m_activeEnemyshitPoint.Add(model.BodyPoint[0].transform);
            }
        }

        return m_activeEnemyshitPoint;
    }

    /// <summary>
    /// Sends the invincibility effect with statu to each activated, living enemy except type 13.
    /// EffectOnEnemy is added to a model when missing.
    /// </summary>
    public void SetActiveEnemyStatu(int statu)
    {
        foreach (EnemyModel model in m_enemys)
        {
            // not skills enemy
            if (model.enemy_type != 13 && model.Loaded && model.Enemy_CurrentHp > 0)
            {
                EffectOnEnemy effect = model.transform.transform.GetComponent<EffectOnEnemy>();
                if (effect == null)
                {
                    effect = model.gameObject.AddComponent<EffectOnEnemy>();
                }
                vp_TargetEvent<EnemyModel, int>.Send(effect.transform, EventName.ENEMY_EFFECT_INVICCIBLE, model, statu, vp_TargetEventOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Depends on m_level_count, so the result changes after each SetScrollLevelData.
    /// </summary>
    public string GetLevelConfigId()
    {
        return GlobalLevelData.Instance.GetLevelConfigId(m_level_count);
    }

    /// <summary>
    /// Returns models to the cache but leaves the dictionary filled. OnDestroy clears it afterwards
    /// through ClearEnemy.
    /// </summary>
    private void RemoveAllEnemy()
    {
        foreach (var pair in m_allenemys)
        {
            EnemyModel model = pair.Value;
            if (model)
            {
                ResoucesLoading.Instance.AddModelCache(model);
            }
        }
    }
	
	
    /// <summary>
    /// When the player goes down: firing stops, the mask is hidden with false and crouch is sent.
    /// playerUNLock calls HideEventMask with true.
    /// </summary>
    public void playerDownAction()
    {
        vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
        vp_GlobalEvent<bool>.Send(EventName.CROUCH, true);
    }

    public void playerUNLock()
    {
        BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
    }

    /// <summary>
    /// Runs once per scene through isFade. It passes the level as completed to the guide system and
    /// then shows the fixed text.
    /// </summary>
    public void showFade(){
		if(isFade){
			isFade = false;
			GuideSystem.Instance ().GuideLevelPass (true);
			addFade("盾王逃跑了，继续追击!");
		}
	}

    /// <summary>
    /// Plays the voice line and creates the fade overlay on the scene UI camera. It then fades the
    /// image alpha to 1 over 2 s and calls fadeOver when done.
    /// </summary>
    public void addFade(string textContent)
    {
        AudioMusicManager.PlayEffectByID("C_Famale_A_Speak073_CHT");
        m_textContent = textContent;
        m_fade = Instantiate(Resources.Load("items/fadeSystem")) as GameObject;
        Canvas canvas = m_fade.transform.Find("fadeCanvas").GetComponent<Canvas>();
        canvas.worldCamera = m_sceneUI.transform.Find("UICamera").gameObject.GetComponent<Camera>();
        Image fadeImage = canvas.transform.Find("fadeImage").GetComponent<Image>();
        DOTween.Sequence().Append(fadeImage.DOFade(1.0f, 2.0f)).OnComplete(fadeOver);
    }

    /// <summary>
    /// Shows the stored text and reports the event for the current mode: code 5 in most modes, 12
    /// for E_Pung. Pvp and PvpAsyn report nothing, and the default branch reports only golden
    /// modes.
    /// </summary>
    public void fadeOver()
    {
        TextPopEffect content = m_fade.transform.Find("fadeCanvas/fadeImage").GetComponent<TextPopEffect>();
        content.ShowTextContent(m_textContent);

		switch(GlobalLevelData.Instance.CurModeType){
		case  EN_MODETYPE.E_Adventure:		
			DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(),5, 0);
			break;
		case EN_MODETYPE.E_Infinite:
			DataReportManager.instance.levelRecordInfinite(GlobalLevelData.Instance.GetCurrentSelectLevelName(),5);
			break;
		case EN_MODETYPE.E_PvpAsyn:
			break;
		case EN_MODETYPE.E_Pve:
			DataReportManager.instance.levelRecordPve(GlobalLevelData.Instance.GetCurrentSelectLevelName(),5);
			break;
		case EN_MODETYPE.E_Pvp:
			break;
		case EN_MODETYPE.E_Pung:
			DataReportManager.instance.levelRecordPUBG(GlobalLevelData.Instance.GetCurrentSelectLevelName(),12);
			break;
        case EN_MODETYPE.E_BossChallenge:
            DataReportManager.instance.levelRecordBCLG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 5);
            break;
		default:
			if(GlobalLevelData.Instance.IsGolden())
			{
				DataReportManager.instance.levelRecordGolden(GlobalLevelData.Instance.GetCurrentSelectLevelName(),5);
			}
			break;
		}

    }

    /// <summary>
    /// Cancels the TimerUtil timers registered under the name ActiveEnemy when the game ends.
    /// </summary>
    private void StopBorn()
    {
        TimerUtil.CancelAll("ActiveEnemy");
    }

    #region Util

    /// <summary>
    /// Copies the values into a new list, so later changes to the dictionary do not affect it.
    /// </summary>
    public List<EnemyModel> GetEnemAll()
    {
        var list = m_allenemys.Values.ToList();
        return list;
    }
    /// <summary>
    /// Every model in the dictionary must have RobotData, because each one's team is read.
    /// </summary>
    public List<EnemyModel> GetEnemiesByETeam(EnemyModel.E_TEAM team)
    {
        var list = new List<EnemyModel>();
        if (m_allenemys == null)
            return list;

        var iter = m_allenemys.GetEnumerator();
        while (iter.MoveNext())
        {
            var item = iter.Current;
            var model = item.Value;
            if (model.RobotData.m_team == team)
                list.Add(model);
        }
        return list;
    }

    /// <summary>
    /// Picks uniformly from the models of that team, or returns null when there are none. A new
    /// System.Random is created on each call.
    /// </summary>
    public EnemyModel GetRamdonEnemyByETeam(EnemyModel.E_TEAM team)
    {
        EnemyModel model = null;

        var list = GetEnemiesByETeam(team);
        var count = list.Count;
        if (count == 0)
            return model;
        var random = new System.Random();
        var value = random.Next(0, count);
        model = list[value];

        return model;
    }

    /// <summary>
    /// Matches on the full prefixed ID, for example "enemy3", not on the row ID.
    /// </summary>
    public List<EnemyModel> GetModels(List<string> ids)
    {
        var list = new List<EnemyModel>();
        if (m_allenemys == null)
            return list;

        var iter = m_allenemys.GetEnumerator();
        while (iter.MoveNext())
        {
            var item = iter.Current;
            var model = item.Value;
            var id = model.ID;
            if (ids.Exists(x => x == id))
                list.Add(model);
        }
        return list;
    }

    /// <summary>
    /// Returns the live partner list, not a copy.
    /// </summary>
    public List<EnemyModel> GetPveRobots()
    {
        return m_parnters;
    }

    /// <summary>
    /// Builds a new list with actors first and partners after them.
    /// </summary>
    public List<EnemyModel> GetBossCLGRobots()
    {
        var list = new List<EnemyModel>();
        list.AddRange(m_bossCLGpeoples);
        list.AddRange(m_parnters);
        return list;
    }

    /// <summary>
    /// Stops pending activations. In boss challenge mode it also disposes BossCLGGameMgr.
    /// </summary>
    public void OnGameEnd()
    {
        StopBorn();
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_BossChallenge)
        {
            BossCLGGameMgr.Instance.Dispose();
        }
    }
    /// <summary>
    /// Filters the partner list by full prefixed ID, such as "partner2".
    /// </summary>
    public List<EnemyModel> GetPveRobots(List<string> ids)
    {
        var list = new List<EnemyModel>();
        if (m_parnters == null)
            return list;

        var iter = m_parnters.GetEnumerator();
        while (iter.MoveNext())
        {
            var model = iter.Current;
            var id = model.ID;
            if (ids.Exists(x => x == id))
                list.Add(model);
        }
        return list;
    }

    /// <summary>
    /// Returns the models that are not type 29 or 35 and are not dead, including ones not yet
    /// activated.
    /// </summary>
    public List<EnemyModel> GetAllEnemies()
    {
        var list = new List<EnemyModel>();
        var iter = m_allenemys.GetEnumerator();
        while (iter.MoveNext())
        {
            var model = iter.Current.Value;
            if (model.enemy_type != 29 && model.enemy_type != 35 && !(bool)model.IsDead())
                list.Add(model);
        }
        return list;
    }

    #endregion
}
