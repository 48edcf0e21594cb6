using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;

// The battle of a level (by default level 2, a hostage level, level_mode 3) after the title's start (its first loading
// preloads the effects, the damage number's prefab given its text) and the level's loading, with the enemy prefabs
// as the art has them (model with Animator, head and body points, the body's collider and mesh on the enemy layer,
// agent, tree, damage handler, EnemyModel), and the player's data, which the player's controller answers in a battle,
// made from the save as the player's role does. Wave 1 = rows 2 (enemy 2, the kidnapper, with hostage pm 8) and 6
// (enemy 1, 2 s delay), wave 2 = row 7 (enemy 1), let in when none of wave 1 remains (its enemy_number 0).
public static class BattleKit
{
    public static EnemyBornManager Battle(int level = 2, System.Action atTitle = null)
    {
        typeof(GunDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        TitleMain.m_isInit = false;   // the title done with its set-up (its data given below), so its start takes the tap
        Title();
        NewPlayersWeapons();
        atTitle?.Invoke();
        EnemyPrefab("actor/enemy/enemy1");
        EnemyPrefab("actor/enemy/enemy2");
        EnemyPrefab("actor/enemy/enemy8");
        FirstLoading();
        GlobalLevelData.Instance.levelNum = level;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GlobalLevelData.Instance.setNextLevelScene(level);
        Application.LoadLevel("loading");
        WaitForScene(GlobalLevelData.Instance.m_nextScene);
        return Placed();
    }

    // The title's start: its first loading preloads (ResoucesLoading.LoadPre) on the way to the menu, the damage
    // number's prefab given its text.
    public static void FirstLoading()
    {
        Scenes.Child(Resources.Load(ResoucesLoading.ENEMY_BLOOD) as GameObject, "Blood").AddComponent<Text>();
        TitleMain.Instance.StartGame();
        WaitForScene("MenuScene");
    }

    // A new player's weapons and guns, as the title gives them on the first start: the guns' saved levels read
    // first (the title reads them only on a run's first start, which an earlier test may have skipped).
    public static void NewPlayersWeapons()
    {
        WeaponDataManager.instance.weaponDataInitLocal();
        PlayerDataManager.GetInstance().initDefaultData();
        SaveManager.Instance.SaveRole(301);
        GunDataManager.Instance.Compatible();
    }

    // The loaded battle once its objects have started, with its spawn points placed.
    static EnemyBornManager Placed()
    {
        EngineLoop.Step();
        // The game's global tree variables (an asset): the points taken by moving enemies.
        GlobalVariables.Instance.SetVariable("m_allNextTarget", new SharedVec3List { Value = new List<Vector3>() });
        GameObject born = GameObject.Find("bornPoint");
        for (int i = 1; i <= 4; i++)
        {
            Scenes.Child(born, "spawnPoint_" + i).transform.position = new Vector3(i, 0f, 10f + i);
        }
        return EnemyBornManager.Instance;
    }

    // A new player's adventure map (the menu's AdventureMenu) after the title, with the player's role, the enemy prefab
    // of level 1 and the level story's board.
    public static AdventureUI NewPlayersMap()
    {
        NewPlayer(() => EnemyHead("actor/enemy/enemy1"));
        return Map();
    }

    // A new player in the menu after the title's start, with the player's role, the level story's board and the art
    // that atTitle gives before the first loading preloads it (the battle's enemy prefabs).
    public static void NewPlayer(System.Action atTitle)
    {
        NewPlayerInMenu(() =>
        {
            atTitle();
            RolePrefab();
            StartBattleTests.StoryPrefab();
        });
    }

    // A new player in the menu after the title's start, with the art that atTitle gives before the first loading (no role:
    // a fight whose player is the test's own PlayerData).
    public static void NewPlayerInMenu(System.Action atTitle)
    {
        SaveKit.NewRun();
        typeof(GunDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // A new run: the title sets up the game's data (hero, guns, items) and no battle has counted anything yet.
        TitleMain.m_isInit = true;
        GameStatistics.ResetData();
        Title();
        NewPlayersWeapons();
        atTitle();
        FirstLoading();
    }

    // The adventure map as the menu opens it, its start button running the StartBattle it carries.
    public static AdventureUI Map()
    {
        GameObject map = UiKit.AdventureMenu();
        GameObject start = UiKit.Build(map.transform.Find("background/infoBoard/battleStart").gameObject, ":Button", "Energy/Text:Text");
        start.GetComponent<Button>().onClick.AddListener(start.AddComponent<StartBattle>().StartLoading);
        return map.AddComponent<AdventureUI>();
    }

    // The map's start pressed and the level's story closed when told, once the level's battle has loaded with the
    // scene's covers (where the player's role runs, 4 m apart) and the parts of its player root that the role looks up
    // (the host's root carries the spawn manager only); answers the role's data.
    public static PlayerData StartFromMap(AdventureUI map)
    {
        UiKit.Press(map, "background/infoBoard/battleStart");
        EngineLoop.Step();
        System.Array.Find(Object.FindObjectsOfType<Button>(), b => b.name == "CloseButton")?.onClick.Invoke();
        WaitForScene(GlobalLevelData.Instance.m_nextScene);
        return Covered(GameObject.Find("Player"));
    }

    // The loaded battle given its covers and the parts of the player root, once its objects have started.
    public static PlayerData Covered(GameObject root)
    {
        PlayerRoot(root);
        Covers();
        Placed();
        return vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
    }

    // The scene's covers where the player's role runs, 4 m apart.
    public static void Covers()
    {
        GameObject barrier = new GameObject("barrier");
        for (int i = 1; i <= 4; i++)
        {
            GameObject cover = Scenes.Child(barrier, "cover" + i);
            cover.transform.position = new Vector3(0f, 0f, 4f * i);
            cover.AddComponent<SceneCover>().m_tag = i;
        }
    }

    // The parts of a loaded battle's player root that the player's role looks up (the host's root carries the spawn
    // manager only).
    public static void PlayerRoot(GameObject root)
    {
        UiKit.Build(root, "PUBGBOX", "PUBGCamera");
        root.AddComponent<NavMeshAgent>();
        root.AddComponent<PlayerRootController>();
    }

    // The player's role (actor/player/Police_<hero>, which the battle puts on its player) as the prefab has it, with
    // the model of his gun; his victory clip's last frame tells the role the victory has ended.
    public static void RolePrefab()
    {
        GameObject police = Resources.Load("actor/player/Police_" + HeroData.GetHeroResourceId(SaveManager.Instance.LoadRole())) as GameObject;
        Animator animator = police.AddComponent<Animator>();
        AnimationClip victory = new AnimationClip { name = GameDefine.m_ActionDir[GameDefine.RoleActionType.E_Vectory] };
        victory.AddEvent(new AnimationEvent { functionName = "AniEventSucessEnd", time = Animator.StateLength });
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { victory } };
        Role(police);
        string gun = wpnConfig.Instance().getById(((int)PlayerDataManager.GetInstance().P_weaponData[0].m_weaponID).ToString(), "wpn_model");
        (Resources.Load("items/" + gun) as GameObject).AddComponent<MeshRenderer>();
    }

    // The parts of the player's role (Police) after its animator: data, model, hands and gun, covers, controller and
    // the ActionManager of role 11.
    public static ActionManager Role(GameObject police)
    {
        police.AddComponent<AudioSource>();
        police.AddComponent<PlayerData>();
        Scenes.Child(police, "ZJ001").AddComponent<SkinnedMeshRenderer>();
        Scenes.Child(police, "LeftHand").AddComponent<LeftHand>();
        Scenes.Child(police, "RightHand").AddComponent<RightHand>();
        GameObject gun = Scenes.Child(police, "RightHand/gun");
        gun.AddComponent<MeshRenderer>();
        gun.AddComponent<PlayerGun>();
        Scenes.Child(gun, "fire").AddComponent<MuzzleFireOwer>();
        police.AddComponent<CoversManager>();
        police.AddComponent<RoleController>();
        ActionManager manager = police.AddComponent<ActionManager>();
        manager.m_RoleID = 11;
        return manager;
    }

    // An enemy prefab's head as the art has it: a collider on the enemy layer, 1.7 m up.
    public static void EnemyHead(string path)
    {
        EnemyPrefab(path);
        GameObject head = (Resources.Load(path) as GameObject).transform.Find("head").gameObject;
        head.transform.localPosition = new Vector3(0f, 1.7f, 0f);
        head.layer = Layers.Enemy;
        head.AddComponent<SphereCollider>().radius = 0.2f;
        head.AddComponent<MeshRenderer>();
    }

    // An enemy prefab with a gun in hand (the sniper, enemy 3; the rocket man, enemy 4; a robot) as the art has it: a
    // right hand, whose gun fire effect carries the shooter, its muzzle flash and its laser scope.
    public static void GunnerPrefab(string path, System.Type damage = null)
    {
        EnemyPrefab(path, damage);
        GameObject hand = Scenes.Child(Resources.Load<GameObject>(path), "model/rhand");
        if (hand.GetComponent<RightHand>() == null)
        {
            hand.AddComponent<RightHand>();
        }
        GameObject fire = Resources.Load<GameObject>("effect/ef_gunfire");
        if (fire.GetComponent<Shooter>() == null)
        {
            fire.AddComponent<Shooter>();
            Scenes.Child(fire, "muzzle").AddComponent<MuzzleFlashOwer>();
            Scenes.Child(fire, "laser").AddComponent<LaserOwer>();
        }
    }

    // The battle HUD's combo and headshot badge (CommboStatus, HitHeadEffect), which count the kills and head kills.
    public static void KillBadges()
    {
        GameObject combo = UiKit.Build(new GameObject("combo"), "comboText:Text", "commboProgress:Image");
        combo.AddComponent<Image>();
        combo.AddComponent<Animator>();
        combo.AddComponent<AudioSource>();
        Scenes.Child(combo, "commboProgress/ef_kill_guangxiao").AddComponent<ParticleSystem>();
        combo.AddComponent<CommboStatus>();
        UiKit.Build(new GameObject("hitHead"), "hitHeadImg:Image", "hitHeadBg:Image").AddComponent<HitHeadEffect>();
    }

    // The player's shots at an enemy's head (or the given part) until it dies.
    public static void ShootDown(PlayerData player, EnemyModel enemy, string part = "head")
    {
        for (int i = 0; i < 20 && !enemy.EnemyDead; i++)
        {
            enemy.BehaviorTree.SetVariableValue("m_aiState", 0); // a variable of the enemy's tree asset
            HitScan(ResoucesLoading.PLAYER_BULLET, player, player.transform.position, enemy.transform.Find(part));
        }
    }

    // A new run's title (fresh level and player data, no timers left by an earlier test's battle: the game's timers
    // outlive a scene, as in a run), with blank enemy prefabs at the given paths.
    public static void Title(params string[] prefabs)
    {
        EngineLoop.Reset();
        TimerUtil.DestroyAll();
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Scenes.Start();
        EngineLoop.RunFrames(2);
        foreach (string path in prefabs)
        {
            EnemyPrefab(path);
        }
    }

    // Frames run until the loading has opened the scene (at most 600).
    public static void WaitForScene(string scene)
    {
        for (int i = 0; i < 600 && EngineLoop.LoadedScene != scene; i++)
        {
            EngineLoop.Step();
        }
    }

    // The battle once the player has first arrived and the whole first wave has entered.
    public static EnemyBornManager Entered(out PlayerData player)
    {
        EnemyBornManager born = Battle();
        player = Player();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(62);
        return born;
    }

    // A blank enemy prefab given what the art's one carries (a robot's takes its damage with RobotDamage).
    public static void EnemyPrefab(string path, System.Type damage = null)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab.GetComponent<EnemyModel>() == null)
        {
            Scenes.Child(prefab, "model").AddComponent<Animator>();
            Scenes.Child(prefab, "head").AddComponent<HitPoint>();
            GameObject body = Scenes.Child(prefab, "body");
            body.AddComponent<BodyPoint>();
            body.AddComponent<CapsuleCollider>();
            body.AddComponent<MeshRenderer>();
            body.layer = prefab.layer = Layers.Enemy;
            prefab.AddComponent(damage ?? typeof(DamageHandler));
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<NavMeshAgent>();
            prefab.AddComponent<BehaviorTree>();
            prefab.AddComponent<EnemyModel>();
        }
    }

    public static PlayerData Player()
    {
        GameObject go = new GameObject("PlayerData");
        go.SetActive(false);
        PlayerData data = go.AddComponent<PlayerData>();
        PlayerDataManager saved = PlayerDataManager.GetInstance();
        data.initAll(saved.P_playerData, saved.P_weaponData, saved.P_itemData);
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        return data;
    }

    // A hit-scan bullet (HitScanBullet) shot by source from a place at a target, as a gun tells it CREATE_BULLET.
    public static void HitScan(string bullet, object source, Vector3 from, Transform at)
    {
        GameObject go = new GameObject(bullet);
        go.AddComponent<AudioSource>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<HitScanBullet>();
        go.transform.position = from;
        go.transform.LookAt(at);
        vp_TargetEvent<object, int>.Send(go, EventName.CREATE_BULLET, source, 0);
    }
}
