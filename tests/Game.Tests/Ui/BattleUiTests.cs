using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Battle UI: the hit tips light the side the enemy hit from; the boss axe effect shows for two seconds.
public class BattleUiTests
{
    [Fact]
    public void HitTipsLightTheSideOfTheEnemy()
    {
        EngineLoop.Reset();
        new GameObject("Main Camera");
        foreach (string n in new[] { "leftOneTips", "leftTwoTips", "middleTips", "rightOneTips", "rightTwoTips" })
        {
            GameObject tip = new GameObject(n);
            tip.AddComponent<Image>().color = new Color(1, 1, 1, 0);
            tip.AddComponent<PlayerHitEffect>();
        }
        new GameObject("HitTips").AddComponent<PlayerHitTips>();
        EngineLoop.Step();
        GameObject enemy = new GameObject("enemy");
        enemy.transform.position = new Vector3(10, 0, 0);
        vp_GlobalEvent<GameObject>.Send(EventName.ENEMYHITPLAYER, enemy);
        Assert.Equal(1f, GameObject.Find("rightTwoTips").GetComponent<Image>().color.a);
        Assert.Equal(0f, GameObject.Find("middleTips").GetComponent<Image>().color.a);
        enemy.transform.position = new Vector3(0, 0, 10);
        vp_GlobalEvent<GameObject>.Send(EventName.ENEMYHITPLAYER, enemy);
        Assert.Equal(1f, GameObject.Find("middleTips").GetComponent<Image>().color.a);
        EngineLoop.RunFrames(70);
        Assert.Equal(0f, GameObject.Find("middleTips").GetComponent<Image>().color.a);
    }

    [Fact]
    public void BossAxeEffectShowsForTwoSeconds()
    {
        EngineLoop.Reset();
        var ui = ScreenKit.Open<BossUIMgr>("Axe", "BossBlood");
        GameObject axe = ui.transform.Find("Axe").gameObject;
        axe.SetActive(false);
        ui.SetAxeEff();
        Assert.True(axe.activeSelf);
        EngineLoop.RunFrames(45);
        Assert.True(axe.activeSelf);
        EngineLoop.RunFrames(30);
        Assert.False(axe.activeSelf);
    }
}
