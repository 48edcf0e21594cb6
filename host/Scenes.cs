// The scenes the game loads by name, built as their root objects and the children their components look up.
// Scenes and prefabs are engine content that is not written; the art under them is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Start()
    {
        EngineLoop.Reset();
        EngineLoop.SceneLoadRequested -= Load;
        EngineLoop.SceneLoadRequested += Load;
        Title();
    }

    public static void Load(string name)
    {
        Debug.Log("host: scene " + name);
        if (name == "loading")
        {
            Loading();
        }
        else if (name == "loading_PVP")
        {
            LoadingPvp();
        }
        else if (name == "MenuScene")
        {
            Menu();
        }
        else if (name == "PlayScene_golden1" || name.StartsWith("PlayScene_pve"))
        {
            Bounty();
        }
        else if (name == "PlayScene_worldboss")
        {
            Battle();
            BossChallenge();
        }
        else if (name.StartsWith("PlayScene_"))
        {
            Battle();
        }
    }

    public static TitleMain Title()
    {
        MainCamera();
        GameObject audio = new GameObject("AudioPlayer");
        audio.AddComponent<AudioSource>();
        GameObject root = Root("TitleMain");
        Child(root, "TitleCanvas/MainPanel/startGame").AddComponent<Image>();
        Child(root, "TitleCanvas/MainPanel/versionsText").AddComponent<Text>();
        Child(root, "TitleCanvas/MainPanel/Toggle").AddComponent<Toggle>();
        Child(root, "uief_zhujiemiantexiao");
        Child(root, "ef_denglujiemian");
        Child(root, "CurUi/panelBg/shopSuccess/Sure").AddComponent<Button>();
        Child(root, "CurUi/panelBg/shopSuccess/Cancel").AddComponent<Button>();
        Child(root, "CurUi").AddComponent<MiguAgree>();
        Child(root, "WarnCanvas");
        // The audio manager the title makes from this prefab and keeps is where the SDK's messages arrive.
        (Resources.Load("actor/common/AudioMgr") as GameObject).AddComponent<BuyCallBackManager>();
        TitleMain title = root.AddComponent<TitleMain>();
        title.CrcGo = new GameObject("CRC");
        title.CrcGo.SetActive(false);
        title.CrcGo.AddComponent<GameCrc>();
        root.SetActive(true);
        return title;
    }

    public static global::Loading Loading()
    {
        Preloading();
        GameObject root = Root("Loading");
        Child(root, "Panel/TextTip").AddComponent<Text>();
        Child(root, "Panel/ImageBg").AddComponent<Image>();
        Child(root, "Panel/PUBGImageBg").AddComponent<Image>();
        root.AddComponent<LoadingImage>();
        global::Loading loading = root.AddComponent<global::Loading>();
        root.SetActive(true);
        return loading;
    }

    // The PVP loading: the attacker and defender of a base fight, or the blue and red team rows of a PVP fight (hidden
    // until the fight's team size shows them).
    public static Loading_PVP LoadingPvp()
    {
        Preloading();
        GameObject root = Root("Loading_PVP");
        Child(root, "TextTip").AddComponent<Text>();
        foreach (string side in new[] { "Panel/AttackerImage/AttackerPanel/", "Panel/DefenderImage/DefenderPanel/" })
        {
            Child(root, side + "Name").AddComponent<Text>();
            Child(root, side + "CombatPower").AddComponent<Text>();
            Child(root, side + "DivisionImage").AddComponent<Image>();
        }
        for (int i = 1; i <= 4; i++)
        {
            foreach (string row in new[] { "PanelPVP/BlueImage/BluePanel" + i, "PanelPVP/RedImage/RedPanel" + i })
            {
                Child(root, row + "/Name").AddComponent<Text>();
                Child(root, row + "/CombatPower").AddComponent<Text>();
                Child(root, row + "/weaponsico").AddComponent<Image>();
                Child(root, row).AddComponent<LoadingpvpUserInfoItem>();
                Child(root, row).SetActive(false);
            }
        }
        Loading_PVP loading = root.AddComponent<Loading_PVP>();
        root.SetActive(true);
        return loading;
    }

    static void Preloading()
    {
        if (ResoucesLoading.Instance == null)
        {
            // The preloaded enemies and effects outlive the loading scene, for the battle scene after it.
            Object.DontDestroyOnLoad(PathologicalGames.PoolManager.Pools.Create("MyGame").gameObject);
            GameObject resources = new GameObject("ResoucesLoading");
            Object.DontDestroyOnLoad(resources);
            resources.AddComponent<ResoucesLoading>();
        }
    }

    public static MainSceneControl Menu()
    {
        GameObject root = Root("MainSceneControl");
        MainSceneControl menu = root.AddComponent<MainSceneControl>();
        menu.MainCamera = MainCamera();
        root.SetActive(true);
        return menu;
    }

    // A battle scene: its spawn manager on the player's root, with the points it finds by name, its battleground centre,
    // the HUD manager on the stick, and the scene UI prefab with its SceneUI and the canvas its end boards open in.
    public static EnemyBornManager Battle(string name = "Player")
    {
        Camera camera = MainCamera();
        camera.gameObject.AddComponent<FPSCameraController>();
        Child(camera.gameObject, "muzzle").AddComponent<MuzzleFlashOwer>();
        camera.gameObject.AddComponent<Shoot>();
        new GameObject("bornPoint");
        new GameObject("blindage");
        // The battleground's centre, which the level config's BattleGroundCenter names (CenterPoint_<N>), ahead of the
        // player; the scene's BattleGroundCenter finds it as it wakes.
        new GameObject("CenterPoint_1").transform.position = new Vector3(0f, 0f, 10f);
        new GameObject("BattleGroundCenter").AddComponent<BattleGroundCenter>();
        new GameObject("joyStickControl").AddComponent<BattleUIManager>();
        GameObject sceneUI = Resources.Load("battleui/sceneUI") as GameObject;
        if (sceneUI.GetComponent<SceneUI>() == null)
        {
            Child(sceneUI, "Canvas/resultSucess");
            sceneUI.AddComponent<SceneUI>();
        }
        GameObject root = Root(name);
        Child(root, "CameraRoot");
        EnemyBornManager born = root.AddComponent<EnemyBornManager>();
        root.SetActive(true);
        return born;
    }

    // The gold bounty's (and the co-op PVE's) battle scene: its GameController makes the player's root "Player" from
    // the scene's player prefab (blank as the art is, with the CameraRoot the role is put at) on the point player_obj0,
    // so the spawn manager has a root of its own.
    public static EnemyBornManager Bounty()
    {
        new GameObject("player_obj0");
        GameObject prefab = Resources.Load("actor/player/Player") as GameObject;
        Child(prefab, "CameraRoot");
        GameObject scene = Root("GameController");
        scene.AddComponent<GameController>().m_playerPrefab = prefab;
        scene.SetActive(true);
        return Battle("EnemyBornManager");
    }

    // The boss challenge's scene: the spawn points its table names (the actor at 1, the boss at 2), placed before its
    // first frame, when the spawner places its robots, the HUD's boss bar under the stick (back, four colour bars, bar
    // count and name), and its manager (BossCLGSceneMgr): the three zones the boss's frenzy burns (their kill, fire,
    // crazy and break points and floor), their towers, the two walkways between them, the fire and burst effects, and
    // the covers of the player's and the actors' side, two a zone.
    static void BossChallenge()
    {
        for (int i = 1; i <= 2; i++)
        {
            Child(GameObject.Find("bornPoint"), "spawnPoint_" + i).transform.position = new Vector3(i, 0f, 10f + i);
        }
        GameObject blood = Child(GameObject.Find("joyStickControl"), "BossUI/BossBlood");
        Child(blood, "Back");
        foreach (string bar in new[] { "Red", "Org", "Yel", "Green" })
        {
            Child(blood, bar).AddComponent<Slider>();
        }
        Child(blood, "SliderCount").AddComponent<Text>();
        Child(blood, "BossName").AddComponent<Text>();
        blood.transform.parent.gameObject.AddComponent<BossUIMgr>();
        GameObject root = Root("BossCLGScene");
        BossCLGSceneMgr scene = root.AddComponent<BossCLGSceneMgr>();
        scene.m_Zone = new List<GameObject>();
        scene.m_Tower = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject zone = Child(root, "zone" + i);
            zone.transform.position = new Vector3(10f * (i - 1), 0f, 20f);
            foreach (string part in new[] { "kill", "fire", "crazy", "break", "Mesh" })
            {
                Child(zone, part);
            }
            scene.m_Zone.Add(zone);
            scene.m_Tower.Add(Child(root, "tower" + i));
        }
        scene.m_GuoDao = new List<GameObject> { Child(root, "walkway0"), Child(root, "walkway1") };
        scene.m_FirePrefab = new GameObject("fire");
        scene.m_PoSuiEffect = new GameObject("posui");
        scene.m_PlayCover = Covers("barrier", 4f);
        scene.m_SecondCover = Covers("barrierActor", 8f);
        root.SetActive(true);
    }

    // Six covers under a scene object, two before each zone.
    static List<SceneCover> Covers(string name, float z)
    {
        List<SceneCover> covers = new List<SceneCover>();
        GameObject parent = new GameObject(name);
        for (int i = 0; i < 6; i++)
        {
            SceneCover cover = Child(parent, "cover" + i).AddComponent<SceneCover>();
            cover.m_tag = i + 1;
            cover.transform.position = new Vector3(5f * i - 12.5f, 0f, z);
            covers.Add(cover);
        }
        return covers;
    }

    // A scene's root object, inactive until its serialized fields are set, as a loaded scene is.
    static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    static Camera MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        return camera.AddComponent<Camera>();
    }

    // The object at path under root, made with the objects on the way when absent.
    public static GameObject Child(GameObject root, string path)
    {
        Transform at = root.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = at.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.SetParent(at, false);
            }
            at = next;
        }
        return at.gameObject;
    }
}
