using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Enemy;
using UnityEngine;
using Xunit;

// The tank's show. Its entrance close-up: a camera rises 2 m over the player's body, the battle UI hides and the
// player stops firing; it zooms in from 60 to 15 degrees in half a second, holds for the task's delay, zooms back
// out, then the UI comes back and the close-up camera goes away. Its skill effects: shown at its head or laser point,
// turned to the player, gone after their time.
public class TankShowTests
{
    [Fact]
    public void CloseUpZoomsOnTheTankAndGivesTheUiBack()
    {
        EngineLoop.Reset();
        GameObject prefab = Resources.Load<GameObject>("actor/common/TankCloseCam");
        Scenes.Child(prefab, "Camera").AddComponent<Camera>();
        prefab.AddComponent<TankCloseCameraScript>();
        EnemyModel player = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "ally");
        player.RobotData.m_team = EnemyModel.E_TEAM.Player;
        player.transform.position = new Vector3(0f, 0f, -10f);
        GameObject sceneUi = new GameObject("sceneUI");
        int gaveUpFire = 0;
        vp_GlobalEvent.Register(EventName.GIVEUPFIRE, () => gaveUpFire++);
        EnemyModel tank = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK);
        tank.transform.position = new Vector3(0f, 0f, 10f);

        Assert.Equal(TaskStatus.Success, AiKit.Run(tank, new TankCloseCameraAction().With("m_delayTime", 1f)));
        tank.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().DisableBehavior();
        TankCloseCameraScript closeUp = Object.FindObjectOfType<TankCloseCameraScript>();
        Camera camera = closeUp.transform.Find("Camera").GetComponent<Camera>();
        Assert.Equal(new Vector3(0f, 2f, -10f), closeUp.transform.position);
        Assert.False(sceneUi.activeSelf);
        Assert.Equal(1, gaveUpFire);

        EngineLoop.RunFrames(18);
        Assert.Equal(15f, camera.fieldOfView);
        Assert.True(camera.transform.forward.z > 0.9f);
        EngineLoop.RunFrames(15);
        Assert.Equal(15f, camera.fieldOfView);
        Assert.False(sceneUi.activeSelf);
        EngineLoop.RunFrames(40);
        Assert.Equal(60f, camera.fieldOfView);
        Assert.True(sceneUi.activeSelf);
        Assert.False(closeUp.gameObject.activeSelf);
    }

    [Fact]
    public void TankEffectTurnsToThePlayerFromItsLaserPointAndEnds()
    {
        EngineLoop.Reset();
        EnemyModel player = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.PVE_ROBOT, "ally");
        player.RobotData.m_team = EnemyModel.E_TEAM.Player;
        player.transform.position = new Vector3(10f, 0f, 0f);
        EnemyModel tank = AiKit.Enemy((int)EnemyModel.E_ENEMY_TYPE.TANK);
        Scenes.Child(tank.gameObject, "laser").AddComponent<FootPoint>().transform.position = new Vector3(0f, 1f, 0f);
        Task effect = AiKit.New("TankPlayEffect").With("m_effectId", "charge").With("m_posId", "laserPos").With("m_delTime", 1);
        Assert.Equal(TaskStatus.Success, AiKit.Run(tank, effect));
        tank.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().DisableBehavior();
        GameObject shown = GameObject.Find("ef_juli_tanke(Clone)");
        Assert.Equal(new Vector3(0f, 1f, 0f), shown.transform.position);
        Assert.True(shown.transform.forward.x > 0.99f);
        EngineLoop.RunFrames(32);
        Assert.True(shown == null);
    }
}
