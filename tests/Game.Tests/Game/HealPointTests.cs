using UnityEngine;
using Xunit;

// PVP heal points (HealPointMgr): "create heal point" puts a heal point (effect ef_healPoint) 0.8 m in front of the
// configured cover of each team (pvp_level heal_point: the second cover), under that cover and turned as it is.
public class HealPointTests
{
    static SceneCover Cover(CoversManager covers, EnemyModel.E_TEAM team, int tag, Vector3 at, float yaw)
    {
        SceneCover cover = new GameObject(team + "cover" + tag).AddComponent<SceneCover>();
        cover.m_tag = tag;
        cover.transform.position = at;
        cover.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
        covers.AddSceneCover(tag, cover, team);
        return cover;
    }

    [Fact]
    public void HealPointsArePutBeforeTheConfiguredCoverOfEachTeam()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("CoversManager");
        root.AddComponent<Animator>();
        CoversManager covers = root.AddComponent<CoversManager>();
        Cover(covers, EnemyModel.E_TEAM.Player, 0, Vector3.zero, 0f);
        SceneCover ours = Cover(covers, EnemyModel.E_TEAM.Player, 1, new Vector3(0f, 0f, 5f), 0f);
        Cover(covers, EnemyModel.E_TEAM.Enemy, 0, new Vector3(0f, 0f, 40f), 180f);
        SceneCover theirs = Cover(covers, EnemyModel.E_TEAM.Enemy, 1, new Vector3(0f, 0f, 30f), 180f);
        new GameObject("HealPointMgr").AddComponent<HealPointMgr>();

        vp_GlobalEvent.Send(EventName.CREATE_HEAL_POINT);
        Assert.Equal(1, ours.transform.childCount);
        Assert.Equal(1, theirs.transform.childCount);
        Transform ourHeal = ours.transform.GetChild(0);
        Transform theirHeal = theirs.transform.GetChild(0);
        Assert.Equal("ef_healPoint(Clone)", ourHeal.name);
        Assert.True(Vector3.Distance(new Vector3(0f, 0f, 5.8f), ourHeal.position) < 0.001f);
        Assert.True(Vector3.Distance(new Vector3(0f, 0f, 29.2f), theirHeal.position) < 0.001f);
        Assert.Equal(Quaternion.identity, theirHeal.localRotation);
    }
}
