using UnityEngine;
using UnityEngine.UI;

// Builds a screen's object with the children it looks up ("path" or "path:Button|Text|Image|Grid").
static class Ui3eKit
{
    public static GameObject Build(GameObject root, params string[] children)
    {
        foreach (string spec in children)
        {
            string[] p = spec.Split(':');
            GameObject go = Scenes.Child(root, p[0]);
            switch (p.Length > 1 ? p[1] : "")
            {
                case "Button": go.AddComponent<Image>(); go.AddComponent<Button>(); break;
                case "Text": go.AddComponent<Text>(); break;
                case "Image": go.AddComponent<Image>(); break;
                case "Grid": go.AddComponent<GridLayoutGroup>(); break;
            }
        }
        return root;
    }

    public static string Text(Component screen, string path)
    {
        return screen.transform.Find(path).GetComponent<Text>().text;
    }

    public static bool Shown(Component screen, string path)
    {
        return screen.transform.Find(path).gameObject.activeSelf;
    }

    public static void Press(Component screen, string path)
    {
        screen.transform.Find(path).GetComponent<Button>().onClick.Invoke();
    }
}
