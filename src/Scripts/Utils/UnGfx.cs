using UnityEngine;

public static class UnGfx
{
    /// <summary>
    /// 在root下逐层查找名为name的节点
    /// </summary>
    public static Transform FindNode(GameObject root, string name)
    {
        foreach (Transform node in root.GetComponentsInChildren<Transform>(true))
        {
            if (node.name == name)
            {
                return node;
            }
        }
        return null;
    }

    public static T GetSafeComponent<T>(GameObject obj) where T : Component
    {
        T t = obj.GetComponent<T>();
        if (!t)
        {
            t = obj.AddComponent<T>();
        }
        return t;
    }
}
