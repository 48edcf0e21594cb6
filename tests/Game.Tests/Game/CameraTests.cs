using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A scripted camera shot (CameraConfig row 1): the camera manager puts a CameraAction on the shot's camera, which
// takes the target field of view and waits disabled; played, it runs until its disable time, moving towards its
// "Cam_1" target, then turns itself off and reports the action over.
// The battle camera root (CameraRootController) answers "GetCamera" and turns by the joystick's drag, scaled by
// the touch speed, within the PVP limits (70 degrees to the right).
public class CameraTests
{
    [Fact]
    public void ShotPlaysUntilItsDisableTimeMovingTowardsItsTarget()
    {
        EngineLoop.Reset();
        GameObject main = new GameObject("Main Camera");
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        GameObject target = new GameObject("Cam_1");
        target.transform.position = new Vector3(0f, 0f, 10f);
        GameObject shot = new GameObject("ShotCamera");
        Camera camera = shot.AddComponent<Camera>();
        Scenes.Child(shot, "fade").AddComponent<Image>();

        CameraManager manager = CameraManager.GetInstance();
        manager.CreateCamera(1, camera);
        Assert.NotNull(shot.GetComponent<CameraAction>());
        Assert.Equal(40f, camera.fieldOfView);
        Assert.False(camera.enabled);

        manager.playCameraAction();
        Assert.True(camera.enabled);
        Assert.False(manager.GetActionIsOver());
        EngineLoop.RunFrames(50);
        Assert.False(camera.enabled);
        Assert.True(manager.GetActionIsOver());
        EngineLoop.RunFrames(60);
        Assert.True(Vector3.Distance(target.transform.position, shot.transform.position) < 5f);
    }
}
