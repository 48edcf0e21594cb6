using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Battle HUD feedback: kills within 15 s build a combo (the kill badge shows the combo, or the headshot streak,
// and a headshot is counted); a bounty battle's counter adds the gold (or diamonds) picked up; an RPG alert shows
// its warning and fades it out; the crosshair turns to the sniper scope while aiming and hides on victory.
public class BattleFeedbackTests
{
    static Sprite NewSprite() => Sprite.Create(new Texture2D(), new Rect(0, 0, 4, 4), Vector2.zero);

    [Fact]
    public void KillsBuildACombo()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject combo = new GameObject("combo");
        combo.AddComponent<Image>();
        combo.AddComponent<Animator>();
        combo.AddComponent<AudioSource>();
        Scenes.Child(combo, "comboText").AddComponent<Text>();
        Scenes.Child(combo, "commboProgress").AddComponent<Image>();
        Scenes.Child(combo, "commboProgress/ef_kill_guangxiao").AddComponent<ParticleSystem>();
        combo.AddComponent<CommboStatus>();
        GameObject badge = new GameObject("hitHead");
        Scenes.Child(badge, "hitHeadImg").AddComponent<Image>();
        Scenes.Child(badge, "hitHeadBg").AddComponent<Image>();
        badge.AddComponent<HitHeadEffect>();
        EngineLoop.Step();
        int shown = 0;
        vp_GlobalCallback<EnemyModel, int, int> onShow = (m, h, c) => shown = c;
        vp_GlobalEvent<EnemyModel, int, int>.Register(EventName.ENEMYDEAD_SHOW2, onShow);
        try
        {
            EnemyModel enemy = AiKit.Enemy(1);
            Text count = combo.transform.Find("comboText").GetComponent<Text>();
            Image kill = badge.transform.Find("hitHeadImg").GetComponent<Image>();
            int heads = (int)PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum;
            vp_GlobalEvent<EnemyModel, int>.Send(EventName.ENEMYDEAD_SHOW, enemy, 0);
            Assert.Equal("1", count.text);
            Assert.Equal(0.8f, kill.color.a, 3);
            vp_GlobalEvent<EnemyModel, int>.Send(EventName.ENEMYDEAD_SHOW, enemy, 1);
            vp_GlobalEvent<EnemyModel, int>.Send(EventName.ENEMYDEAD_SHOW, enemy, 1);
            Assert.Equal("3", count.text);
            Assert.Equal(2, shown);
            Assert.Equal(heads + 2, (int)PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum);
            vp_GlobalEvent<EnemyModel, int>.Send(EventName.ENEMYDEAD_SHOW, enemy, 0);
            Assert.Equal("4", count.text);
            Assert.Equal(4, shown);
            Assert.True(GameStatistics.GettMaxCommboCount() >= 4);

            EngineLoop.RunFrames(480);
            Assert.Equal(0f, count.color.a);
            vp_GlobalEvent<EnemyModel, int>.Send(EventName.ENEMYDEAD_SHOW, enemy, 0);
            Assert.Equal("1", count.text);
        }
        finally
        {
            vp_GlobalEvent<EnemyModel, int, int>.Unregister(EventName.ENEMYDEAD_SHOW2, onShow);
        }
    }

    [Fact]
    public void BountyCounterAddsThePickedUpGold()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden1;
        GameObject top = new GameObject("GoldUITop");
        Scenes.Child(top, "GoldGroup/GoldImage");
        Scenes.Child(top, "GoldGroup/DiamondImage");
        Scenes.Child(top, "GoldGroup/GoldNumText").AddComponent<Text>();
        top.AddComponent<GoldUITopManager>();
        EngineLoop.Step();
        Text num = top.transform.Find("GoldGroup/GoldNumText").GetComponent<Text>();
        Assert.Equal("0", num.text);
        Assert.True(top.transform.Find("GoldGroup/GoldImage").gameObject.activeSelf);
        Assert.False(top.transform.Find("GoldGroup/DiamondImage").gameObject.activeSelf);

        vp_GlobalEvent<int>.Send(EventName.GOLDEFFECTADD, 30);
        vp_GlobalEvent<int>.Send(EventName.GOLDEFFECTADD, 20);
        EngineLoop.RunFrames(15);
        Assert.Equal("50", num.text);

        GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden2;
        GameObject city = Object.Instantiate(top);
        Assert.False(city.transform.Find("GoldGroup/GoldImage").gameObject.activeSelf);
        Assert.True(city.transform.Find("GoldGroup/DiamondImage").gameObject.activeSelf);
        GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden1;
    }

    [Fact]
    public void RpgAlertShowsItsWarningThenFades()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject go = new GameObject("warning");
        Image image = go.AddComponent<Image>();
        var warning = go.AddComponent<WaringEffect>();
        warning.rpgWarningImage = NewSprite();
        warning.zombieHandWaring = NewSprite();
        vp_GlobalEvent.Send(EventName.RPGALERT);
        Assert.Same(warning.rpgWarningImage, image.sprite);
        Assert.Equal(1f, image.color.a);
        EngineLoop.RunFrames(75);
        Assert.InRange(image.color.a, 0.05f, 0.95f);
        EngineLoop.RunFrames(90);
        Assert.Equal(0f, image.color.a, 3);

        vp_GlobalEvent.Send(EventName.ZOMBIEHAND);
        Assert.Same(warning.zombieHandWaring, image.sprite);
        Assert.Equal(1f, image.color.a);
    }

    [Fact]
    public void CrosshairTurnsToTheScopeWhileAimingAndHidesOnVictory()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject go = new GameObject("Crosshair");
        Scenes.Child(go, "CrouchCrosshair/crossHairImage").AddComponent<Image>();
        Scenes.Child(go, "CrouchCrosshair/grenadesProgress").AddComponent<Image>();
        Scenes.Child(go, "CrouchCrosshair/grenadesProgress/ef_zhunxin_texiao");
        foreach (string s in new[] { "Left", "Right", "Up", "Down" }) Scenes.Child(go, "FireCrosshair/CrosshairImage/crossFire" + s).AddComponent<Image>();
        GameObject scope = Scenes.Child(go, "snipeCrossHair/snipeCrossHairImage");
        scope.SetActive(false);
        var cross = go.AddComponent<CrosshairColorChange>();
        EngineLoop.Step();

        cross.crossHair(Color.red);
        Assert.Equal(Color.red, go.transform.Find("FireCrosshair/CrosshairImage/crossFireUp").GetComponent<Image>().color);
        Assert.Equal(Color.red, go.transform.Find("CrouchCrosshair/grenadesProgress").GetComponent<Image>().color);
        vp_GlobalEvent<bool>.Send(EventName.SET_ZHUNXIN, false);
        Assert.False(go.transform.Find("CrouchCrosshair/grenadesProgress/ef_zhunxin_texiao").gameObject.activeSelf);
        vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, true);
        Assert.True(scope.activeSelf);
        Assert.False(go.transform.Find("FireCrosshair/CrosshairImage").gameObject.activeSelf);
        vp_GlobalEvent<bool>.Send(EventName.SNIPERAIM, false);
        Assert.False(scope.activeSelf);
        vp_GlobalEvent.Send(EventName.GAMESUCESS);
        Assert.False(go.activeSelf);
    }
}
