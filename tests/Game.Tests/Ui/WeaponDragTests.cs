using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The weapon screen's drag area finds the shown weapon model (GetUIWeapon): a drag stops its slow spin and turns
// it about z by the horizontal drag distance, the end of the drag lets it spin again, and showing the area again
// sets the model's display angle.
public class WeaponDragTests
{
    [Fact]
    public void DragTurnsTheWeaponModelAndStopsItsSpin()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject model = new GameObject("UIGun");
        model.AddComponent<UIWeaponController>();
        GameObject area = new GameObject("DragArea");
        var drag = area.AddComponent<DrogWeaponController>();
        EngineLoop.Step();

        var e = new PointerEventData(null) { position = new Vector2(100, 0) };
        drag.OnBeginDrag(e);
        model.transform.rotation = Quaternion.identity;
        EngineLoop.RunFrames(5);
        Assert.Equal(Quaternion.identity, model.transform.rotation);
        e.position = new Vector2(60, 0);
        drag.OnDrag(e);
        Assert.Equal(40f, model.transform.eulerAngles.z, 3);
        e.position = new Vector2(80, 0);
        drag.OnDrag(e);
        Assert.Equal(20f, model.transform.eulerAngles.z, 3);

        drag.OnEndDrag(e);
        Quaternion stopped = model.transform.rotation;
        EngineLoop.RunFrames(5);
        Assert.NotEqual(stopped, model.transform.rotation);

        area.SetActive(false);
        area.SetActive(true);
        Assert.True(Quaternion.Angle(Quaternion.Euler(270f, 96f, 0f), model.transform.rotation) < 0.01f);
    }
}
