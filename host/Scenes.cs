// The scenes the game loads by name, built as their root objects and the children their components look up.
// Scenes and prefabs are engine content that is not written; the art under them is blank.
using UnityEngine;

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
    }

    public static GameObject Title()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        new GameObject("AudioPlayer").AddComponent<AudioSource>();
        GameObject root = new GameObject("TitleMain");
        Child(root, "TitleCanvas/MainPanel/startGame").AddComponent<UnityEngine.UI.Image>();
        Child(root, "TitleCanvas/MainPanel/versionsText").AddComponent<UnityEngine.UI.Text>();
        Child(root, "TitleCanvas/MainPanel/Toggle").AddComponent<UnityEngine.UI.Toggle>();
        Child(root, "uief_zhujiemiantexiao");
        Child(root, "ef_denglujiemian");
        Child(root, "CurUi");
        Child(root, "WarnCanvas");
        return root;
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
