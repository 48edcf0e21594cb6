using UnityEngine;
using Xunit;

// The battle camera (FPSCameraController on the main camera): the player's run direction slides it 1.3 m to the
// other side and back; an explosion within 25 m of the camera root shakes it and it settles on its first angles;
// a victory zooms it out (field of view 45 -> 35 over two seconds).
public class BattleCameraTests
{
    [Fact]
    public void CameraSlidesWithTheRunShakesNearBlastsAndZoomsOnVictory()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        new GameObject("CameraRoot");
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        Camera camera = go.AddComponent<Camera>();
        go.transform.localPosition = new Vector3(0.65f, 1f, 0f);
        go.transform.localEulerAngles = new Vector3(10f, 0f, 0f);
        go.AddComponent<FPSCameraController>();
        EngineLoop.RunFrames(1);
        Assert.Equal(45f, camera.fieldOfView);

        vp_GlobalEvent<int>.Send(EventName.MOVEDIR, 1);
        EngineLoop.RunFrames(40);
        Assert.InRange(go.transform.localPosition.x, -0.7f, -0.6f);
        vp_GlobalEvent<int>.Send(EventName.MOVEDIR, -1);
        EngineLoop.RunFrames(40);
        Assert.InRange(go.transform.localPosition.x, 0.6f, 0.7f);

        vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 1, new Vector3(0f, 0f, 30f));
        EngineLoop.RunFrames(3);
        Assert.Equal(10f, go.transform.localEulerAngles.x, 3);
        vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 1, new Vector3(0f, 0f, 10f));
        EngineLoop.RunFrames(3);
        Assert.True(Mathf.Abs(go.transform.localEulerAngles.x - 10f) > 0.1f);
        EngineLoop.RunFrames(300);
        Assert.Equal(10f, go.transform.localEulerAngles.x, 3);

        vp_GlobalEvent.Send(EventName.GAMESUCESS);
        EngineLoop.RunFrames(90);
        Assert.InRange(camera.fieldOfView, 34.5f, 35.2f);
    }
}
