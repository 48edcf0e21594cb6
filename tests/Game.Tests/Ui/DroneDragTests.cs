using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The drone screen's drag area finds the shown drone model through GET_UI_DRONE and turns it about y by the
// horizontal drag distance (leftward drag turns it positively).
public class DroneDragTests
{
    [Fact]
    public void DragAreaTurnsTheDroneModelByTheDragDistance()
    {
        EngineLoop.Reset();
        GameObject model = new GameObject("UIDrone");
        model.AddComponent<UIDroneController>();
        var area = new GameObject("UIDroneController").AddComponent<DrogDroneController>();

        var e = new PointerEventData(null) { position = new Vector2(100, 0) };
        area.OnBeginDrag(e);
        e.position = new Vector2(60, 0);
        area.OnDrag(e);
        Assert.Equal(40f, model.transform.eulerAngles.y, 3);
        e.position = new Vector2(80, 0);
        area.OnDrag(e);
        Assert.Equal(20f, model.transform.eulerAngles.y, 3);
        Assert.Equal(0f, model.transform.eulerAngles.x, 3);
    }
}
