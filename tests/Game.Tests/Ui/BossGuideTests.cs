using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle guides: a boss's blood guide (LevelBoosAk) reports its health percent on each change and starts its
// guide below its blood threshold, and the level-1 shop-guide boss turns invincible below a tenth; the level-15 boss
// (Level15BoosAk) pauses below half health with the "try the M4A1" tip, whose button resumes and hands the gun; the
// skill guide (Level3SkillGuid) pauses and lifts the asked joystick button into the guide until the skill is released.
public class BossGuideTests
{
    static void FreshPause()
    {
        typeof(PauseGameManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Time.timeScale = 1f;
    }

    // The guide board a guide made from its prefab (hidden until needed).
    static GameObject Guide(MonoBehaviour guide)
    {
        return (GameObject)guide.GetType().GetField("m_guid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(guide);
    }

    [Fact]
    public void BloodGuideReportsPercentStartsItsGuideAndMakesTheShopBossInvincible()
    {
        EngineLoop.Reset();
        EnemyModel model = TaskEnemyKit.Enemy("boss");
        model.enemy_HP = 1000f;
        model.Enemy_CurrentHp = 1000f;
        model.enemy_type = 13;
        model.Loaded = true;
        LevelBoosAk guide = model.gameObject.AddComponent<LevelBoosAk>();
        guide.setEnemyID("boss1");
        guide.setBlood(30, 7);
        var percents = new List<string>();
        var started = new List<int>();
        int downs = 0;
        vp_GlobalCallback<string, string> percent = (kind, value) => { if (kind == "BloodZonePrecent") percents.Add(value); };
        vp_GlobalCallback<int> start = id => started.Add(id);
        vp_GlobalCallback down = () => downs++;
        vp_GlobalEvent<string, string>.Register("GuideSystemEventName", percent);
        vp_GlobalEvent<int>.Register("GUIDE_START", start);
        vp_GlobalEvent.Register(EventName.PLAYER_DOWN_ACTION, down);
        GlobalLevelData.Instance.levelNum = 1;
        GuideSystem.m_level1BossIsShow = true;
        try
        {
            EngineLoop.Step();
            Assert.Equal(new[] { "boss1|100" }, percents);
            Assert.Empty(started);
            EngineLoop.Step();
            Assert.Single(percents);

            model.Enemy_CurrentHp = 250f;
            EngineLoop.Step();
            Assert.Equal("boss1|25", percents[1]);
            Assert.Equal(7, Assert.Single(started));
            Assert.Equal(0, downs);

            model.Enemy_CurrentHp = 50f;
            EngineLoop.Step();
            Assert.Equal("boss1|5", percents[2]);
            Assert.Equal(EnemyModel.E_ENEMY_STATE.Invincible, model.State);
            Assert.Equal(1, (int)model.BehaviorTree.GetVariable("m_guidspecial").GetValue());
            Assert.False(GuideSystem.m_level1BossIsShow);
            Assert.Equal(1, downs);
        }
        finally
        {
            vp_GlobalEvent<string, string>.Unregister("GuideSystemEventName", percent);
            vp_GlobalEvent<int>.Unregister("GUIDE_START", start);
            vp_GlobalEvent.Unregister(EventName.PLAYER_DOWN_ACTION, down);
            GuideSystem.m_level1BossIsShow = false;
        }
    }

    [Fact]
    public void HalfHealthBossPausesWithTheTipAndItsButtonHandsTheGun()
    {
        EngineLoop.Reset();
        FreshPause();
        GameObject tip = UiKit.Build(Resources.Load("common/TipCanvas") as GameObject, "TipButton:Button", "TipButton/systemBoard/boardText:Text");
        tip.name = "Level15Tip";
        EnemyModel model = TaskEnemyKit.Enemy("boss15");
        model.enemy_HP = 1000f;
        model.Enemy_CurrentHp = 600f;
        Level15BoosAk boss = model.gameObject.AddComponent<Level15BoosAk>();
        GameObject shown = Guide(boss);
        Assert.Equal("Level15Tip(Clone)", shown.name);
        var given = new List<int>();
        vp_GlobalCallback<int, int, int> got = (kind, id, star) => given.Add(id);
        vp_GlobalEvent<int, int, int>.Register(EventName.SENDGUIDEAWARD, got);
        try
        {
            EngineLoop.Step();
            Assert.False(shown.activeSelf);
            model.Enemy_CurrentHp = 400f;
            EngineLoop.Step();
            Assert.True(shown.activeSelf);
            Assert.Equal("BOSS太强，体验下M4A1吧！", shown.transform.Find("TipButton/systemBoard/boardText").GetComponent<Text>().text);
            Assert.Equal(0f, Time.timeScale);

            shown.transform.Find("TipButton").GetComponent<Button>().onClick.Invoke();
            EngineLoop.Step();
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(2, Assert.Single(given));
            Assert.True(shown == null);
        }
        finally
        {
            vp_GlobalEvent<int, int, int>.Unregister(EventName.SENDGUIDEAWARD, got);
        }
    }

    [Fact]
    public void SkillGuideLiftsTheButtonUntilTheSkillIsReleased()
    {
        EngineLoop.Reset();
        FreshPause();
        GameObject canvas = UiKit.Build(Resources.Load("battleui/GuideCanvas") as GameObject, "guideSystem/normalSmallBoard_4/boardText:Text");
        canvas.name = "SkillGuide";
        GameObject joystick = new GameObject("joyStickControl");
        GameObject skill = Scenes.Child(joystick, "skillBomb");
        skill.SetActive(false);
        GameObject guide = Guide(new GameObject("Level3").AddComponent<Level3SkillGuid>());
        Assert.Equal("SkillGuide(Clone)", guide.name);
        Assert.False(guide.activeSelf);

        vp_GlobalEvent<string>.Send(EventName.GUIDSKILL, "skillBomb");
        Assert.True(guide.activeSelf);
        Assert.True(skill.activeSelf);
        Assert.Same(guide.transform.Find("guideSystem"), skill.transform.parent);
        Assert.Equal("体验下全屏轰炸吧！", guide.transform.Find("guideSystem/normalSmallBoard_4/boardText").GetComponent<Text>().text);
        Assert.Equal(0f, Time.timeScale);

        vp_GlobalEvent.Send(EventName.RELEASSKILL);
        EngineLoop.Step();
        Assert.Same(joystick.transform, skill.transform.parent);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(guide == null);
    }
}
