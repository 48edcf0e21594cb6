using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The challenge boss's frenzy: it picks one of the three zones, aims at its kill point and costs the player the
// level's frenzy_lose defence; two seconds later the zone burns and its two covers (player and box side) close; a
// second later the robots in it move to covers of their side and the player is told to move on; when the 15 s fire
// ends the zone collapses: its tower, floor, covers and the walkway(s) beside it are gone.
public class BossFrenzyTaskTests
{
    static List<GameObject> Objects(string name, int count, System.Action<GameObject> fill = null)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject go = new GameObject(name + i);
            go.transform.position = new Vector3(10f * i, 0f, 20f);
            fill?.Invoke(go);
            list.Add(go);
        }
        return list;
    }

    static List<SceneCover> Covers(string name)
    {
        return Objects(name, 6).ConvertAll(go => go.AddComponent<SceneCover>());
    }

    [Fact]
    public void FrenzyBurnsOneZoneClosesItsCoversAndCollapsesIt()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_BossChallenge);
        AiKit.Pools(ResoucesLoading.SHBOSSHiTBOMB);
        new GameObject("hud").AddComponent<BattleUIManager>();
        GameObject coversRoot = new GameObject("CoversManager");
        coversRoot.AddComponent<Animator>();
        CoversManager covers = coversRoot.AddComponent<CoversManager>();
        BossCLGSceneMgr scene = new GameObject("BossCLGScene").AddComponent<BossCLGSceneMgr>();
        scene.m_Zone = Objects("zone", 3, z =>
        {
            foreach (string part in new[] { "kill", "fire", "crazy", "break", "Mesh" })
            {
                Scenes.Child(z, part).transform.localPosition = new Vector3(0f, 0f, -2f);
            }
        });
        scene.m_Tower = Objects("tower", 3);
        scene.m_GuoDao = Objects("walkway", 2);
        scene.m_FirePrefab = new GameObject("fire");
        scene.m_PoSuiEffect = new GameObject("posui");
        scene.m_PlayCover = Covers("playCover");
        scene.m_SecondCover = Covers("boxCover");
        for (int i = 0; i < 6; i++)
        {
            scene.m_PlayCover[i].m_tag = i;
            covers.AddSceneCover(i, scene.m_PlayCover[i], EnemyModel.E_TEAM.Player);
            covers.AddSceneCover(i, scene.m_SecondCover[i], EnemyModel.E_TEAM.Box);
        }
        SceneCover refuge = new GameObject("refuge").AddComponent<SceneCover>();
        refuge.transform.position = new Vector3(50f, 0f, 50f);
        covers.AddSceneCover(0, refuge, EnemyModel.E_TEAM.Enemy);
        EnemyModel mover = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "mover");
        mover.ID = "mover";
        mover.RobotData.m_team = EnemyModel.E_TEAM.Enemy;
        BossCLGGameMgr.Instance.Current_DefenceValue = 10;
        int moveOn = 0;
        vp_GlobalEvent.Register(EventName.PLAYARRIVE, () => moveOn++);
        EnemyModel boss = AiKit.Enemy();
        boss.gameObject.AddComponent<AudioSource>();
        AiKit.SetVar(boss, "m_curSkillId", "1");
        AiKit.SetVar(boss, "m_AimTargetV", Vector3.zero);

        AiKit.Run(boss, new AcBossFrenzy());
        boss.GetComponent<BehaviorTree>().DisableBehavior();
        int area = scene.m_AreaIndex;
        Assert.InRange(area, 1, 3);
        EnemyModel first = AiKit.Enemy(1, "first");
        first.ID = "first";
        first.RobotData.m_team = EnemyModel.E_TEAM.Box;
        List<EnemyModel> inZone = new List<EnemyModel> { first, mover };
        scene.m_AreaEnemy[area] = inZone;
        Vector3 kill = new Vector3(10f * (area - 1), 0f, 18f);
        Assert.Equal(kill, AiKit.Var(boss, "m_AimTargetV"));
        Assert.Equal(10 - boss_level.Instance().getIntById("1", "frenzy_lose"), (int)BossCLGGameMgr.Instance.Current_DefenceValue);

        EngineLoop.RunFrames(65);
        Assert.Equal(kill, GameObject.Find("fire(Clone)").transform.position);
        for (int i = 0; i < 6; i++)
        {
            bool closed = i / 2 == area - 1;
            Assert.Equal(!closed, covers.GetCoverByIndex(EnemyModel.E_TEAM.Player, i).IsEmpty());
            Assert.Equal(!closed, covers.GetCoverByIndex(EnemyModel.E_TEAM.Box, i).IsEmpty());
        }
        Assert.Equal(0, moveOn);
        EngineLoop.RunFrames(35);
        Assert.Equal(1, moveOn);
        Assert.Empty(inZone);
        Assert.True(Vector3.Distance(refuge.transform.position, mover.transform.position) < 3f);
        int firstCover = first.CoverindexPubg;
        Assert.NotEqual(area - 1, firstCover / 2);
        Assert.True(covers.GetCoverByIndex(EnemyModel.E_TEAM.Box, firstCover).HasOwner("first"));
        Assert.True(scene.m_Tower[area - 1].activeSelf);

        EngineLoop.RunFrames(450);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i != area - 1, scene.m_Tower[i].activeSelf);
            Assert.Equal(i != area - 1, scene.m_Zone[i].transform.Find("Mesh").gameObject.activeSelf);
        }
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(i / 2 != area - 1, scene.m_PlayCover[i].gameObject.activeSelf);
            Assert.Equal(i / 2 != area - 1, scene.m_SecondCover[i].gameObject.activeSelf);
        }
        Assert.Equal(area == 3, scene.m_GuoDao[0].activeSelf);
        Assert.Equal(area == 1, scene.m_GuoDao[1].activeSelf);
    }
}
