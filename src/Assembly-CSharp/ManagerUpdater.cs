using UnityEngine;

//每帧驱动TimerUtil和AudioMusicManager, 跨场景常驻
public class ManagerUpdater : MonoBehaviour
{
    private static ManagerUpdater m_instance;

    public static void Create()
    {
        if (m_instance == null)
        {
            GameObject go = new GameObject("ManagerUpdater");
            DontDestroyOnLoad(go);
            m_instance = go.AddComponent<ManagerUpdater>();
        }
    }

    void OnEnable()
    {
        vp_GlobalEvent<bool>.Register(EventName.MUSICSTOP, AudioMusicManager.StopMusic);
    }

    void OnDisable()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.MUSICSTOP, AudioMusicManager.StopMusic);
    }

    void Update()
    {
        TimerUtil.Update();
        AudioMusicManager.Update();
    }
}
