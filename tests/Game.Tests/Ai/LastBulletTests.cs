using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The last-bullet kill cam (BulletEffect): on the last bullet it masks the battle UI, hides the enemy blood bars and
// sends its distance to the hit point; the bullet starts 5 m ahead of the muzzle, speeds up towards the hit point,
// and when it gets there it hands the hit to the killed enemy and is gone.
public class LastBulletTests
{
    [Fact]
    public void LastBulletFliesToTheHitPointAndHandsTheHitToTheEnemy()
    {
        EngineLoop.Reset();
        BattleUIManager ui = new GameObject("joyStickControl").AddComponent<BattleUIManager>();
        GameObject police = new GameObject("Police");
        police.SetActive(false);
        police.AddComponent<RoleController>();
        GameObject bullet = new GameObject("lastBullet");
        bullet.AddComponent<AudioSource>();
        Scenes.Child(bullet, "bullet");
        GameObject tail = Scenes.Child(bullet, "bulletTail");
        tail.SetActive(false);
        bullet.AddComponent<BulletEffect>();
        EngineLoop.Step();

        GameObject enemy = new GameObject("enemy");
        List<object> ended = new List<object>();
        System.Action<object> onEnd = ms => ended.Add(ms);
        vp_TargetEvent<object>.Register(enemy, EventName.LASTBULLETEND, onEnd);
        List<float> distances = new List<float>();
        vp_GlobalCallback<float> onDistance = d => distances.Add(d);
        vp_GlobalEvent<float>.Register(EventName.BULLETTARGETDIS, onDistance);
        DamageHandler.MessageStu hit = new DamageHandler.MessageStu { beAttacked = enemy, hitPos = new Vector3(0f, 0.35f, 30f) };
        vp_GlobalEvent<object>.Send(EventName.BULLETTARGET, hit);
        vp_GlobalEvent<GameObject>.Send(EventName.ENEMYTARGET, enemy);
        vp_GlobalEvent.Send(EventName.LASTBULLET);
        vp_GlobalEvent<float>.Unregister(EventName.BULLETTARGETDIS, onDistance);
        Assert.Single(distances);
        Assert.Equal(25f, distances[0], 3);
        Assert.True(ui.IsMaskShow);
        Assert.True(tail.activeSelf);

        EngineLoop.RunFrames(10);
        Assert.Empty(ended);
        Assert.InRange(bullet.transform.position.z, 12.5f, 12.7f);
        EngineLoop.RunFrames(20);
        vp_TargetEvent<object>.Unregister(enemy, EventName.LASTBULLETEND, onEnd);
        Assert.Single(ended);
        Assert.Equal(enemy, ((DamageHandler.MessageStu)ended[0]).beAttacked);
        Assert.False(tail.activeSelf);
        Assert.True(bullet == null);
    }
}
