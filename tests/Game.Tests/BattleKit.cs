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
        EngineLoop.Reset();
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // A new battle: no game over left from an earlier test's battle.
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GunDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        TitleMain.m_isInit = false;   // the title done with its set-up (its data given below), so its start takes the tap
        Scenes.Start();
        EngineLoop.RunFrames(2);
        // A new player's weapons and guns, as the title gives them on the first start: the guns' saved levels read
        // first (the title reads them only on a run's first start, which an earlier test may have skipped).
        WeaponDataManager.instance.weaponDataInitLocal();
        PlayerDataManager.GetInstance().initDefaultData();
        SaveManager.Instance.SaveRole(301);
        GunDataManager.Instance.Compatible();
        atTitle?.Invoke();
        EnemyPrefab("actor/enemy/enemy1");
        EnemyPrefab("actor/enemy/enemy2");
        EnemyPrefab("actor/enemy/enemy8");
        Scenes.Child(Resources.Load(ResoucesLoading.ENEMY_BLOOD) as GameObject, "Blood").AddComponent<Text>();
        // The title's start: its first loading preloads (ResoucesLoading.LoadPre) on the way to the menu.
        TitleMain.Instance.StartGame();
        WaitForScene("MenuScene");
        GlobalLevelData.Instance.levelNum = level;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GlobalLevelData.Instance.setNextLevelScene(level);
        Application.LoadLevel("loading");
        WaitForScene(GlobalLevelData.Instance.m_nextScene);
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

    // A new run's title (fresh level and player data), with blank enemy prefabs at the given paths.
    public static void Title(params string[] prefabs)
    {
        EngineLoop.Reset();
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

    // A blank enemy prefab given what the art's one carries.
    public static void EnemyPrefab(string path)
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
            prefab.AddComponent<DamageHandler>();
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
