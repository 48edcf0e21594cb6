using UnityEngine;
using Xunit;

// The boss close-up (CameraFeatureCtl): "camera feature begin" turns the main camera to 3 m above the given point
// and narrows its view to 20°; "camera feature end" puts the camera back as it was with a 45° view, and the
// close-up removes itself.
public class CameraFeatureTests
{
    [Fact]
    public void CloseUpTurnsAndNarrowsTheCameraAndEndRestoresIt()
    {
        EngineLoop.Reset();
        Camera camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        camera.transform.localEulerAngles = new Vector3(10f, 0f, 0f);
        camera.fieldOfView = 60f;
        GameObject go = new GameObject("CameraFeature");
        go.AddComponent<CameraFeatureCtl>();

        vp_GlobalEvent<Vector3>.Send(EventName.CAMERA_FEATURE_BEGIN, new Vector3(10f, -3f, 0f));
        EngineLoop.RunFrames(5);
        Assert.InRange(camera.fieldOfView, 20.1f, 59.9f);
        EngineLoop.RunFrames(400);
        Assert.True(Vector3.Distance(Vector3.right, camera.transform.forward) < 0.001f);
        Assert.Equal(20f, camera.fieldOfView);

        vp_GlobalEvent.Send(EventName.CAMERA_FEATURE_END);
        EngineLoop.Step();
        Assert.True(Vector3.Distance(new Vector3(10f, 0f, 0f), camera.transform.localEulerAngles) < 0.01f);
        Assert.Equal(45f, camera.fieldOfView);
        EngineLoop.Step();
        Assert.Null(go.GetComponent<CameraFeatureCtl>());
    }
}
