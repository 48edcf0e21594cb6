using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 关卡玩法模式，以及敌我双方选择攻击目标
/// </summary>
public class GameModeManager
{
    //关卡表level_mode的值
    public enum E_MODE
    {
        NORMAL = 0,
        BOSS = 1,
        //暗杀：不显示敌人名字
        DARK_KILL = 2,
        //保护人质：敌人伤不到人质
        COUNTER = 3,
        //击杀逃跑的敌人
        ESCAPE = 4,
        //护送人质
        ESCORT = 5,
        //剧情boss
        STORY_BOSS = 6,
    }

    private static GameModeManager m_instance;

    public static int GameMode = (int)E_MODE.NORMAL;

    static GameModeManager()
    {
        EngineLoop.Resetting += () =>
        {
            m_instance = null;
            GameMode = (int)E_MODE.NORMAL;
        };
    }

    public static GameModeManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameModeManager();
            }
            return m_instance;
        }
    }

    public void Init()
    {
        GameMode = ReadLevelMode(1);
    }

    public void SetPvpGameMode(int levelCount)
    {
        if (GlobalLevelData.Instance.IsPvp())
        {
            GameMode = ReadLevelMode(levelCount);
        }
    }

    public void GameEnd()
    {
        GameMode = (int)E_MODE.NORMAL;
    }

    /// <summary>
    /// 关卡胜利：逃跑模式要等逃跑的敌人都被消灭
    /// </summary>
    public void GameSucess(EnemyModel _enemy)
    {
        if (PlayerDataManager.GetInstance().m_IsGameOver
            || (GameMode == (int)E_MODE.ESCAPE && GetLevelTarget(EnemyModel.E_ENEMY_TYPE.ESCAPEENMEY) > 0))
        {
            return;
        }
        vp_GlobalEvent.Send(EventName.GAMESUCESS);
    }

    public bool HavePeople()
    {
        return GameMode == (int)E_MODE.COUNTER || GameMode == (int)E_MODE.ESCORT;
    }

    /// <summary>
    /// 关卡中某类敌人的数量
    /// </summary>
    public int GetLevelTarget(EnemyModel.E_ENEMY_TYPE type)
    {
        return vp_GlobalEventReturn<int, int>.Send(EventName.ENEMY_TYPE_COUNT, (int)type);
    }

    /// <summary>
    /// 敌对阵营的攻击目标：head 1头部 2身体 其他为根节点
    /// </summary>
    public Transform GetEnemyTarget(int head, int enemyType, EnemyModel.E_TEAM team = EnemyModel.E_TEAM.None)
    {
        RoleManager.IGetRoleData role = FindTarget(team);
        return role != null ? role.GetAttackTrans(head) : null;
    }

    public Transform GetCoverTagert(EnemyModel.E_TEAM team)
    {
        RoleManager.IGetRoleData role = FindTarget(team);
        return role != null ? role.GetTrans() : null;
    }

    public Transform GetEnemyTargetRoot()
    {
        return GetCoverTagert(EnemyModel.E_TEAM.None);
    }

    private static int ReadLevelMode(int levelCount)
    {
        CSVReader config = GlobalLevelData.Instance.GetLevelConfigData();
        int mode = config != null ? config.getIntById(GlobalLevelData.Instance.GetLevelConfigId(levelCount), "level_mode") : 0;
        return Mathf.Max(mode, 0);
    }

    /// <summary>
    /// 玩家优先，其次是活着且可见的敌对角色
    /// </summary>
    private static RoleManager.IGetRoleData FindTarget(EnemyModel.E_TEAM team)
    {
        bool attackerIsPlayerSide = team == EnemyModel.E_TEAM.Player;
        IEnumerable<RoleManager.IGetRoleData> roles = Object.FindObjectsOfType<MonoBehaviour>().OfType<RoleManager.IGetRoleData>();
        return roles.Where(r => !r.IsDead() && r.IsVisible() && !IsPeople(r) && IsPlayerSide(r) != attackerIsPlayerSide)
            .OrderBy(r => r.IsPlayer() ? 0 : 1)
            .FirstOrDefault();
    }

    private static bool IsPlayerSide(RoleManager.IGetRoleData role)
    {
        EnemyModel model = role as EnemyModel;
        return model == null ? (bool)role.IsPlayer() : model.RobotData != null && model.RobotData.m_team == EnemyModel.E_TEAM.Player;
    }

    private static bool IsPeople(RoleManager.IGetRoleData role)
    {
        EnemyModel.E_ENEMY_TYPE type = role.GetEnemyType();
        return type == EnemyModel.E_ENEMY_TYPE.PEOPLE || type == EnemyModel.E_ENEMY_TYPE.FLEEPEOPLE
            || type == EnemyModel.E_ENEMY_TYPE.SURRENDERPEOPLE || type == EnemyModel.E_ENEMY_TYPE.KIDNAP;
    }
}
