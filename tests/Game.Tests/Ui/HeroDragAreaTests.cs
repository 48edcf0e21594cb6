using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The main menu's drag area (DrogController) finds the shown hero model (GetUIPlayer) and hands it the drag: the
// hero turns about y by the horizontal drag distance, a drop turns it once more by the last step; after a role
// switch the area drives the new hero.
public class HeroDragAreaTests
{
    static GameObject Hero(string name)
    {
        GameObject hero = new GameObject(name);
        hero.AddComponent<Animator>();
        Scenes.Child(hero, "hand/gun").AddComponent<PlayerGun>();
        hero.AddComponent<UIPlayerController>();
        return hero;
    }

    [Fact]
    public void DragTurnsTheShownHeroAndFollowsARoleSwitch()
    {
        EngineLoop.Reset();
        GameObject hero = Hero("UIHero");
        DrogController drag = new GameObject("DragArea").AddComponent<DrogController>();

        var e = new PointerEventData(null) { position = new Vector2(100, 0) };
        drag.OnBeginDrag(e);
        e.position = new Vector2(60, 0);
        drag.OnDrag(e);
        Assert.Equal(40f, hero.transform.eulerAngles.y, 3);
        e.position = new Vector2(80, 0);
        drag.OnDrag(e);
        Assert.Equal(20f, hero.transform.eulerAngles.y, 3);
        drag.OnDrop(e);
        Assert.Equal(0f, Mathf.DeltaAngle(0f, hero.transform.eulerAngles.y), 3);

        Object.DestroyImmediate(hero);
        GameObject other = Hero("UIHero2");
        vp_GlobalEvent.Send(EventName.SWITCH_ROLE);
        e.position = new Vector2(0, 0);
        drag.OnBeginDrag(e);
        e.position = new Vector2(-30, 0);
        drag.OnDrag(e);
        Assert.Equal(30f, other.transform.eulerAngles.y, 3);
    }
}
