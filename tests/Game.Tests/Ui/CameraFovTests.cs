using UnityEngine;
using Xunit;

// The weapon-showcase camera (UIPlayercameracontroller): on "UICameraMoveFov" it zooms in from 50 to 40 degrees over
// half a second, and back out to 50 when the event says false; the view never leaves that range.
public class CameraFovTests
{
    [Fact]
    public void ZoomsInAndOutBetweenFiftyAndForty()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("UICamera");
        Camera camera = go.AddComponent<Camera>();
        camera.fieldOfView = 50f;
        go.AddComponent<UIPlayercameracontroller>();
        EngineLoop.Step();

        vp_GlobalEvent<bool>.Send("UICameraMoveFov", true);
        EngineLoop.Step();
        Assert.InRange(camera.fieldOfView, 40.01f, 49.99f);
        EngineLoop.RunFrames(60);
        Assert.Equal(40f, camera.fieldOfView, 3);

        vp_GlobalEvent<bool>.Send("UICameraMoveFov", false);
        EngineLoop.RunFrames(60);
        Assert.Equal(50f, camera.fieldOfView, 3);
    }
}
