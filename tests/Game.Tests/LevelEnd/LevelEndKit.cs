using UnityEngine;

// The host's battle scene of a mode, after the title has read the game's data, with a player whose game is not over;
// it answers the canvas of the scene UI where the end boards open.
public static class LevelEndKit
{
    public static Transform Battle(EN_MODETYPE mode)
    {
        // No timers left by an earlier test's boards (the game's timers outlive a scene, as in a run).
        TimerUtil.DestroyAll();
        Scenes.Start();
        EngineLoop.RunFrames(2);
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        GlobalLevelData.Instance.SetModeType(mode);
        Scenes.Battle();
        EngineLoop.RunFrames(2);
        return EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess");
    }

    // A board prefab given the component the art's one carries, once per run.
    public static GameObject Prefab<T>(string path, params string[] children) where T : Component
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab.GetComponent<T>() == null)
        {
            UiKit.Build(prefab, children);
            prefab.AddComponent<T>();
        }
        return prefab;
    }
}
