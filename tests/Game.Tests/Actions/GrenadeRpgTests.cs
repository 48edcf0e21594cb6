using PathologicalGames;
using UnityEngine;
using Xunit;
using static GameDefine;

// Grenade and RPG as the ActionManager runs them from the crouch: aiming takes the grenade (or the launcher) in hand
// and hides the gun; the throw (fire) starts at once for the grenade, but the crouch after it waits for the throw's
// animation event; the RPG fire waits for the end of its aim animation, then the rocket leaves the launcher.
public class GrenadeRpgTests
{
    [Fact]
    public void GrenadeAndRpgWaitForTheirAnimationEvents()
    {
        EngineLoop.Reset();
        bool guide = GuideSystem.m_grenadeGuide;
        PoolManager.Pools.Create("MyGame");
        new GameObject("ResoucesLoading").AddComponent<ResoucesLoading>();
        GameObject grenade = Resources.Load("items/" + ResoucesLoading.PLAYERGRENADE) as GameObject;
        grenade.name = ResoucesLoading.PLAYERGRENADE;
        Scenes.Child(grenade, "tail").AddComponent<GrenadesTail>();
        grenade.AddComponent<Grenades>();
        PoolManager.Pools["MyGame"].CreatePrefabPool(new PrefabPool(grenade.transform));
        (Resources.Load("items/RPG_Gun") as GameObject).AddComponent<RPGGun>();
        GameObject rocket = Resources.Load("items/" + ResoucesLoading.RPG_PRO) as GameObject;
        Scenes.Child(rocket, "tail").AddComponent<RPGTail>();
        rocket.AddComponent<RPGProjectile>();
        ActionKit.Police(out Animator animator, out RoleController role);
        GameObject gun = role.transform.Find("RightHand/gun").gameObject;
        EngineLoop.RunFrames(1);
        ActionKit.Send(ActionEvent.Event_Crouch);

        ActionKit.Send(ActionEvent.Event_GrendeAim);
        Assert.Equal((int)RoleActionType.E_GrenadesAim, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "AimGrenadeTree"));
        Assert.Equal(RoleController.CurWeapon.E_Grenade, role.m_curweapon);
        Assert.False(gun.activeSelf);
        ActionKit.Send(ActionEvent.Event_GrendeFire, 2);
        Assert.Equal((int)RoleActionType.E_GrenadesFire, animator.GetInteger("State"));
        ActionKit.Send(ActionEvent.Event_Crouch);
        Assert.Equal((int)RoleActionType.E_GrenadesFire, animator.GetInteger("State"));
        role.gameObject.SendMessage("AniGrenadeFire");
        Assert.True(role.m_IsThrowDone);
        Assert.Equal(RoleController.CurWeapon.E_Gun, role.m_curweapon);
        ActionKit.Send(ActionEvent.Event_Crouch);
        Assert.Equal((int)RoleActionType.E_CrouchRight, animator.GetInteger("State"));

        ActionKit.Send(ActionEvent.Event_RPGAim);
        Assert.Equal((int)RoleActionType.E_RPG_Aim, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "aim_stand_RPG_right"));
        Assert.Equal(RoleController.CurWeapon.E_RPG, role.m_curweapon);
        RPGGun launcher = role.GetComponentInChildren<RPGGun>();
        Assert.NotNull(launcher);
        ActionKit.Send(ActionEvent.Event_RPGFire);
        Assert.Equal((int)RoleActionType.E_RPG_Aim, animator.GetInteger("State"));
        Assert.False(launcher.m_IsRPGFireOut);
        role.gameObject.SendMessage("AniEventRPGAimEnd");
        ActionKit.Send(ActionEvent.Event_RPGFire);
        Assert.Equal((int)RoleActionType.E_RPG_Fire, animator.GetInteger("State"));
        Assert.True(ActionKit.Playing(animator, "fire_RPG_right"));
        Assert.True(launcher.m_IsRPGFireOut);
        GuideSystem.m_grenadeGuide = guide;
    }
}
