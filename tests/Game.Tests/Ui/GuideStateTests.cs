using UnityEngine;
using Xunit;

// The guide's state: the one-time guide flags (weapon levelled, diamonds sent, equipment levelled, discount sent)
// and the guide step are saved and read back at the next start (a step below 1 starts at 1); the battle marks
// (blown jerricans, dropped billboards, dead enemies) hold until the next level starts.
public class GuideStateTests
{
    [Fact]
    public void GuideFlagsAndStepSurviveARestartAndBattleMarksClearAtLevelStart()
    {
        EngineLoop.Reset();
        GuideStateManager state = GuideStateManager.Instance();
        state.isLevelUpEquip = 0;
        state.isYetSendDiamond1 = 0;
        state.isYetSendTimedWpn = 0;
        state.setLevelUpWpnTrue();
        state.setYetSendTimedWpn();
        state.isLevelUpWpn = 0;
        state.isYetSendTimedWpn = 0;
        state.GameStartInit();
        Assert.Equal(GuideConst.state_true, state.isLevelUpWpn);
        Assert.Equal(GuideConst.state_true, state.isYetSendTimedWpn);
        Assert.Equal(GuideConst.state_false, state.isYetSendDiamond1);
        Assert.Equal(GuideConst.state_false, state.isLevelUpEquip);

        int step = GuideSystem.Instance().getStep();
        GuideSystem.Instance().setStep(7);
        GuideSaveManager.Instance().saveStep();
        GuideSystem.Instance().setStep(2);
        GuideSaveManager.Instance().loadSetp();
        Assert.Equal(7, GuideSystem.Instance().getStep());
        PlayerPrefs.SetInt("step", 0);
        GuideSaveManager.Instance().loadSetp();
        Assert.Equal(1, GuideSystem.Instance().getStep());
        GuideSystem.Instance().setStep(step);

        state.AddJerricanBomb("jerrican_2");
        state.AddEnemyDie("boss");
        state.AddBillboardCanDrop("board_1");
        GuideSystem.m_isNoFight = true;
        Assert.True(state.isJerricanBomb("jerrican_2"));
        Assert.False(state.isJerricanBomb("jerrican_1"));
        Assert.True(state.isEnemyDie("boss"));
        Assert.True(state.isBillboardCanDrop("board_1"));
        state.LevelStartClearState();
        Assert.False(state.isJerricanBomb("jerrican_2"));
        Assert.False(state.isEnemyDie("boss"));
        Assert.False(state.isBillboardCanDrop("board_1"));
        Assert.False(GuideSystem.m_isNoFight);
    }
}
