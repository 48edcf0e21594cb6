// The scenes the game loads by name, built as their root objects and the children their components look up.
// Scenes and prefabs are engine content that is not written; the art under them is blank.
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
        if (name == "loading" || name == "loading_PVP")
        {
            Loading();
        }
        else if (name == "MenuScene")
        {
            Menu();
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
        if (ResoucesLoading.Instance == null)
        {
            // The preloaded enemies and effects outlive the loading scene, for the battle scene after it.
            Object.DontDestroyOnLoad(PathologicalGames.PoolManager.Pools.Create("MyGame").gameObject);
            GameObject resources = new GameObject("ResoucesLoading");
            Object.DontDestroyOnLoad(resources);
            resources.AddComponent<ResoucesLoading>();
        }
        GameObject root = Root("Loading");
        Child(root, "Panel/TextTip").AddComponent<Text>();
        Child(root, "Panel/ImageBg").AddComponent<Image>();
        Child(root, "Panel/PUBGImageBg").AddComponent<Image>();
        root.AddComponent<LoadingImage>();
        global::Loading loading = root.AddComponent<global::Loading>();
        root.SetActive(true);
        return loading;
    }

    public static MainSceneControl Menu()
    {
        GameObject root = Root("MainSceneControl");
        MainSceneControl menu = root.AddComponent<MainSceneControl>();
        menu.MainCamera = MainCamera();
        root.SetActive(true);
        return menu;
    }

    // A battle scene: its spawn manager on the player's root, with the points and stick it finds by name.
    public static EnemyBornManager Battle()
    {
        Camera camera = MainCamera();
        camera.gameObject.AddComponent<FPSCameraController>();
        new GameObject("bornPoint");
        new GameObject("blindage");
        new GameObject("joyStickControl");
        GameObject root = Root("Player");
        Child(root, "CameraRoot");
        root.AddComponent<BattleUIManager>();
        EnemyBornManager born = root.AddComponent<EnemyBornManager>();
        root.SetActive(true);
        return born;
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
