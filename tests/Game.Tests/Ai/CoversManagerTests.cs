using UnityEngine;
using Xunit;

// The cover manager of the battle scene: covers sorted by tag, each giving its sub points to one robot at a time.
public class CoversManagerTests
{
    [Fact]
    public void EachRobotGetsItsOwnSubPointOfACoverUntilItReleasesIt()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("CoversManager");
        root.AddComponent<Animator>();
        CoversManager covers = root.AddComponent<CoversManager>();
        SceneCover far = new GameObject("cover2").AddComponent<SceneCover>();
        far.m_tag = 2;
        far.transform.position = new Vector3(10f, 0f, 0f);
        SceneCover near = new GameObject("cover1").AddComponent<SceneCover>();
        near.m_tag = 1;
        near.transform.position = new Vector3(0f, 0f, 5f);
        covers.AddSceneCover(far.m_tag, far, EnemyModel.E_TEAM.Enemy);
        covers.AddSceneCover(near.m_tag, near, EnemyModel.E_TEAM.Enemy);
        Assert.Same(CoversManager.Instance, covers);
        Assert.Equal(2, covers.GetCoverCount(EnemyModel.E_TEAM.Enemy));
        Assert.Same(near.transform, covers.GetCoverByIndex(EnemyModel.E_TEAM.Enemy, 0).targetTransform);

        EnemyModel a = EnemyWeaponTaskTests.Enemy("a");
        EnemyModel b = EnemyWeaponTaskTests.Enemy("b");
        Vector3 center = covers.UseCoverSubPos(0, EnemyModel.E_TEAM.Enemy, "a", a);
        Vector3 left = covers.UseCoverSubPos(0, EnemyModel.E_TEAM.Enemy, "b", b);
        Assert.Equal(new Vector3(-0.35f, 0f, 5f), center);
        Assert.Equal(new Vector3(-1.05f, 0f, 5f), left);
        Assert.Equal(center, covers.UseCoverSubPos(0, EnemyModel.E_TEAM.Enemy, "a", a));

        covers.ReleaseCoverSubPos(0, EnemyModel.E_TEAM.Enemy, "a");
        Assert.Equal(center, covers.UseCoverSubPos(0, EnemyModel.E_TEAM.Enemy, "c", b));
        Assert.Equal(new[] { "c", "b" }, covers.GetCoverByIndex(EnemyModel.E_TEAM.Enemy, 0).GetOwners().ToArray());
    }
}
