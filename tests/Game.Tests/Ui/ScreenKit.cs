using UnityEngine;
using UnityEngine.UI;

// Builds a screen's object with the children it looks up: "path" (plain), "path:Button", "path:Text",
// "path:Image", "path:Toggle"; then adds the screen's component, which the engine wakes.
static class ScreenKit
{
    public static T Open<T>(params string[] children) where T : Component
    {
        return Build(new GameObject(typeof(T).Name), children).AddComponent<T>();
    }

    public static GameObject Build(GameObject root, params string[] children)
    {
        Scenes.Child(root, "Canvas");
        foreach (string spec in children)
        {
            string[] p = spec.Split(':');
            GameObject go = Scenes.Child(root, p[0]);
            if (p.Length > 1)
            {
                switch (p[1])
                {
                    case "Button": go.AddComponent<Image>(); go.AddComponent<Button>(); break;
                    case "Text": go.AddComponent<Text>(); break;
                    case "Image": go.AddComponent<Image>(); break;
                    case "Toggle": go.AddComponent<Toggle>(); break;
                    case "InputField": go.AddComponent<InputField>(); break;
                }
            }
        }
        return root;
    }

    public static T Get<T>(Component screen, string path) where T : Component
    {
        return screen.transform.Find(path).GetComponent<T>();
    }

    public static void Press(Component screen, string path)
    {
        Get<Button>(screen, path).onClick.Invoke();
    }
}
