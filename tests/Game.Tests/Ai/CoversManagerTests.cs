using UnityEngine;
using Xunit;

// The cover manager of the battle scene: covers sorted by tag, each giving its sub points to one robot at a time; a
// random cover is picked among the free ones, or any when all are taken.
public class CoversManagerTests
{
    // The scene's cover manager, on its object with the animator it reads.
    static CoversManager Manager()
    {
        GameObject root = new GameObject("CoversManager");
        root.AddComponent<Animator>();
        return root.AddComponent<CoversManager>();
    }

    [Fact]
    public void EachRobotGetsItsOwnSubPointOfACoverUntilItReleasesIt()
    {
        EngineLoop.Reset();
        CoversManager covers = Manager();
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

    // A side whose covers are all taken still gets a cover index (the one the robot then shares); the pick ends.
    [Fact]
    public void ARandomCoverIsPickedWhenEveryCoverIsTaken()
    {
        EngineLoop.Reset();
        CoversManager covers = Manager();
        covers.AddSceneCover(0, new GameObject("refuge").AddComponent<SceneCover>(), EnemyModel.E_TEAM.Enemy);
        EnemyModel robot = EnemyWeaponTaskTests.Enemy("a");
        for (int i = 0; covers.GetCoverList(EnemyModel.E_TEAM.Enemy)[0].IsEmpty(); i++)
        {
            covers.UseCoverSubPos(0, EnemyModel.E_TEAM.Enemy, "robot" + i, robot);
        }
        var pick = System.Threading.Tasks.Task.Run(() => covers.GetRandomCoverIndex(EnemyModel.E_TEAM.Enemy));
        Assert.True(pick.Wait(2000));
        Assert.Equal(0, pick.Result);
    }
}
