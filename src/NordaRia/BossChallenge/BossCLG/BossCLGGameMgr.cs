using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BossCLGGameMgr
{
    public const string GAMEWIN = "BOSSCLG_GAMEWIN";

    private static BossCLGGameMgr m_instance;
    public static BossCLGGameMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BossCLGGameMgr();
            }
            return m_instance;
        }
    }

    private ObscuredInt m_defenceValue;
    public ObscuredInt Max_DefenceValue;
    public bool IsRuin;
    public GameObject[] m_UIBullet = new GameObject[2];

    private EnemyModel m_target;
    private Dictionary<string, GameObject> m_cache = new Dictionary<string, GameObject>();
    private float m_publicCDEnd;

    // 防御值降到0即失守: 弹出失败界面
    public ObscuredInt Current_DefenceValue
    {
        get { return m_defenceValue; }
        set
        {
            bool ruin = m_defenceValue > 0 && value <= 0;
            m_defenceValue = value;
            if (ruin)
            {
                vp_GlobalEvent.Send(EventName.POPFAILBOARD);
            }
        }
    }

    private string LevelId
    {
        get { return ((int)GlobalLevelData.Instance.GetScrollLevelCount() + 1).ToString(); }
    }

    public void Initial()
    {
        Max_DefenceValue = boss_level.Instance().getIntById(LevelId, "defence");
        Current_DefenceValue = Max_DefenceValue;
        IsRuin = false;
        m_target = null;
        m_cache.Clear();
        m_publicCDEnd = 0;
        vp_GlobalEvent.Register(GAMEWIN, GameWin);
    }

    private void GameWin()
    {
        vp_GlobalEvent<bool>.Send(EventName.BOSSCHANLLENGE_BOARD, true);
    }

    public void SetBossCLGTarget(EnemyModel model)
    {
        m_target = model;
    }

    public EnemyModel GetTarget()
    {
        return m_target;
    }

    public void AddToCache(string key, GameObject go)
    {
        m_cache[key] = go;
    }

    public void RemoveFormCache(string key)
    {
        m_cache.Remove(key);
    }

    // 道具公共CD: 瞄准时挂起, 发射后开始计时
    public void SetPublicCD(float cd, bool start)
    {
        m_publicCDEnd = start ? Time.time + cd : float.MaxValue;
    }

    public GameDefine.ObjectInfo[] CreateReward(bool iswin)
    {
        int rewardId = boss_level.Instance().getIntById(LevelId, iswin ? "win_reward" : "fail_reward");
        return RewardManager.GetReward(rewardId);
    }

    public void Dispose()
    {
        vp_GlobalEvent.Unregister(GAMEWIN, GameWin);
        m_cache.Clear();
        m_target = null;
        m_instance = null;
    }
}
