using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

// The RPG button of the boss challenge ride (RPGPlayerShoot): a press aims (unless the role already aims the RPG)
// and fires; a ride shot starts a one-second cooldown (its progress shown and emptying, the challenge's two bullet
// marks on) during which presses do nothing; then the progress hides, the marks go off and the ready effect plays.
public class RideRpgButtonTests
{
    [Fact]
    public void PressFiresAndTheRideShotCoolsDownForASecond()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject joy = new GameObject("joyStickControl");
        Scenes.Child(joy, "Crosshair/CrouchCrosshair/grenadesProgress").AddComponent<Image>();
        Scenes.Child(joy, "Crosshair/CrouchCrosshair/crossHairImage");
        Scenes.Child(joy, "Crosshair/FireCrosshair/CrosshairImage");
        new GameObject("Main Camera");
        GameObject button = new GameObject("item_rpg");
        Image progress = Scenes.Child(button, "item_progress").AddComponent<Image>();
        progress.gameObject.SetActive(false);
        ParticleSystem ready = Scenes.Child(button, "uief_jinengshuaxin_tishi").AddComponent<ParticleSystem>();
        RPGPlayerShoot shoot = button.AddComponent<RPGPlayerShoot>();
        GameObject[] marks = { new GameObject("bullet1"), new GameObject("bullet2") };
        GameObject[] oldMarks = BossCLGGameMgr.Instance.m_UIBullet;
        BossCLGGameMgr.Instance.m_UIBullet = marks;
        RoleActionType state = RoleActionType.E_RPG_Aim;
        vp_GlobalEventReturn<RoleActionType>.Register(EventName.ROLESTATE, () => state);
        int aims = 0, fires = 0;
        vp_GlobalEvent.Register(EventName.RPG_AIM, () => aims++);
        vp_GlobalEvent.Register(EventName.RPG_FIRE, () => fires++);
        EngineLoop.RunFrames(1);

        shoot.OnPointerClick(new PointerEventData(null));
        Assert.Equal((0, 1), (aims, fires));
        state = RoleActionType.E_Idle;
        shoot.OnPointerClick(new PointerEventData(null));
        Assert.Equal((1, 2), (aims, fires));

        vp_GlobalEvent.Send(EventName.RPG_FIRE_RIDE);
        Assert.True(progress.gameObject.activeSelf);
        Assert.True(marks[0].activeSelf && marks[1].activeSelf);
        EngineLoop.RunFrames(15);
        Assert.InRange(progress.fillAmount, 0.4f, 0.6f);
        shoot.OnPointerClick(new PointerEventData(null));
        Assert.Equal(2, fires);
        EngineLoop.RunFrames(17);
        Assert.False(progress.gameObject.activeSelf);
        Assert.False(marks[0].activeSelf || marks[1].activeSelf);
        Assert.True(ready.isPlaying);
        shoot.OnPointerClick(new PointerEventData(null));
        Assert.Equal(3, fires);
        BossCLGGameMgr.Instance.m_UIBullet = oldMarks;
    }
}
