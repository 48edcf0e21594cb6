using UnityEngine;
using Xunit;

// The sniper's scan plane over an enemy's head (ScanEnemy): held in the scope for 2 s the enemy is scanned, and the
// plane confirms the escaping target (type 9) or marks any other enemy as not the target; looking away before the
// end cancels the scan, and nothing is scanned when the player is not in the sniper view.
public class SniperScanTests
{
    static GameObject Plane(EnemyModel enemy)
    {
        GameObject plane = new GameObject("scan");
        Scenes.Child(plane, "ScaningPlane");
        Scenes.Child(plane, "NotTarget");
        Scenes.Child(plane, "ComfireTarget");
        plane.AddComponent<ScanEnemy>();
        vp_TargetEvent<EnemyModel>.Send(plane, EventName.ENEMY_SCAN_CREATE, enemy);
        return plane;
    }

    static bool Shown(GameObject plane, string name)
    {
        return plane.transform.Find(name).gameObject.activeSelf;
    }

    [Fact]
    public void TwoSecondsInTheScopeConfirmTheEscapingTargetOrMarkAnotherEnemy()
    {
        EngineLoop.Reset();
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        data.WeaponData = new HeroWeaponData();
        data.WeaponData.wpn_type = 2;
        data.m_IsFirst = true;
        vp_GlobalCallbackReturn<PlayerData> getData = () => data;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, getData);
        EnemyModel runner = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.ESCAPEENMEY, "runner");
        runner.transform.position = new Vector3(0f, 0f, 20f);
        GameObject runnerPlane = Plane(runner);
        EnemyModel soldier = AiKit.Enemy(1, "soldier");
        GameObject soldierPlane = Plane(soldier);

        vp_TargetEvent<int>.Send(runner.gameObject, EventName.SIGHTENEMY, 1);
        EngineLoop.RunFrames(58);
        Assert.Equal(new Vector3(0f, 0.5f, 20f), runnerPlane.transform.position);
        Assert.False(Shown(runnerPlane, "ComfireTarget"));
        EngineLoop.RunFrames(4);
        Assert.True(Shown(runnerPlane, "ComfireTarget"));
        Assert.False(Shown(runnerPlane, "NotTarget"));

        vp_TargetEvent<int>.Send(soldier.gameObject, EventName.SIGHTENEMY, 1);
        EngineLoop.RunFrames(30);
        vp_TargetEvent<int>.Send(soldier.gameObject, EventName.SIGHTENEMY, 0);
        EngineLoop.RunFrames(40);
        Assert.False(Shown(soldierPlane, "NotTarget"));
        vp_TargetEvent<int>.Send(soldier.gameObject, EventName.SIGHTENEMY, 1);
        EngineLoop.RunFrames(62);
        Assert.True(Shown(soldierPlane, "NotTarget"));
        Assert.False(Shown(soldierPlane, "ComfireTarget"));

        data.m_IsFirst = false;
        EnemyModel other = AiKit.Enemy(1, "other");
        GameObject otherPlane = Plane(other);
        vp_TargetEvent<int>.Send(other.gameObject, EventName.SIGHTENEMY, 1);
        EngineLoop.RunFrames(62);
        vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, getData);
        Assert.False(Shown(otherPlane, "NotTarget"));
    }
}
