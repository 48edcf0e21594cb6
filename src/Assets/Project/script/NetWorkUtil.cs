using UnityEngine;

public static class NetWorkUtil
{
    public static void Log(string message)
    {
        Debug.Log("[Net] " + message);
    }
}
