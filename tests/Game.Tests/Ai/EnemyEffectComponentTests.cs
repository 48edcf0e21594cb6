using UnityEngine;
using Xunit;

// The small components on enemies and their guns, run by the engine loop: flashes and cure marks that hide after
// their time, the laser sight owner and its scopes, and the attach point of a cover.
public class EnemyEffectComponentTests
{
    [Fact]
    public void CureMarkAndMuzzleFlashesHideAfterTheirTimeAndShowAgainWhenEnabled()
    {
        EngineLoop.Reset();
        GameObject cure = new GameObject("ef_cure");
        cure.AddComponent<CureCtrl>();
        GameObject flash = new GameObject("muzzle");
        flash.AddComponent<MuzzleFlash>();
        GameObject friend = new GameObject("muzzleFriend");
        friend.AddComponent<MuzzleFlashFriend>();

        EngineLoop.Step();
        Assert.Equal(-90f, cure.transform.eulerAngles.x - 360f, 3);
        Assert.True(flash.activeSelf);
        EngineLoop.RunFrames(4);
        Assert.False(flash.activeSelf);
        Assert.False(friend.activeSelf);
        Assert.True(cure.activeSelf);

        flash.SetActive(true);
        EngineLoop.Step();
        Assert.True(flash.activeSelf);
        EngineLoop.RunFrames(85);
        Assert.False(cure.activeSelf);
    }

    [Fact]
    public void LaserOwnerHidesWhenTheShootingEndsAndTheSteadyScopeStaysLit()
    {
        EngineLoop.Reset();
        GameObject gun = new GameObject("ef_gunfire");
        LineRenderer blink = Scenes.Child(gun, "laser1").AddComponent<LineRenderer>();
        blink.gameObject.AddComponent<LaserScope>();
        LineRenderer steady = Scenes.Child(gun, "laser2").AddComponent<LineRenderer>();
        steady.gameObject.AddComponent<LaserScope>().m_laserType = 2;
        LaserOwer owner = gun.AddComponent<LaserOwer>();
        owner.SetLaserScope();
        EngineLoop.Step();
        Assert.False(blink.enabled);
        Assert.True(steady.enabled);

        owner.Shoot(-1);
        Assert.False(gun.activeSelf);
        Assert.False(blink.enabled);

        owner.Shoot(3);
        EngineLoop.RunFrames(2);
        Assert.True(gun.activeSelf);
        Assert.True(steady.enabled);
        Assert.False(blink.enabled);
    }

    [Fact]
    public void CoverPointKeepsOneCopyOfThePrefabItCarries()
    {
        EngineLoop.Reset();
        CustomPoint point = new GameObject("point").AddComponent<CustomPoint>();
        point.transform.position = new Vector3(4f, 0f, 1f);
        GameObject crate = new GameObject("crate");
        GameObject barrel = new GameObject("barrel");

        GameObject first = point.Attach(crate);
        Assert.Equal("crate(Clone)", first.name);
        Assert.Same(point.transform, first.transform.parent);
        Assert.Equal(new Vector3(4f, 0f, 1f), first.transform.position);
        Assert.Same(first, point.Attach(crate));

        GameObject second = point.Attach(barrel);
        EngineLoop.Step();
        Assert.True(first == null);
        Assert.Equal("barrel(Clone)", second.name);
        Assert.Equal(1, point.transform.childCount);
    }
}
