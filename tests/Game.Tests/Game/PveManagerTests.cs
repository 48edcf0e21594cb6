using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// PVE chapters (PveManager): the progress of a chapter and difficulty only rises and is saved; a progress reward is
// claimed per chapter and difficulty (saved); the mode id reads "<chapter>0<difficulty>"; each chapter allows three
// challenges a day, each one spends one until none is left (saved). Three deaths in a PVE fight end it (the fight
// report names the chapter, here the jungle): the end board is sent, and the countdown is hidden 0.2 s later.
public class PveManagerTests
{
    [Fact]
    public void ProgressOnlyRisesAndChallengesAreSpentPerChapter()
    {
        EngineLoop.Reset();
        PveManager pve = PveManager.Instance;
        pve.CurProgress = null;
        pve.CurProgressReward = null;
        pve.NumberChallenges = null;
        pve.m_CurCheckpoint = PveManager.Checkpoint.jungle;
        pve.m_CurDifficulty = PveManager.Difficulty.ordinary;
        Assert.Equal("202", pve.GetModeId());

        pve.SetProgress(4);
        pve.SetProgress(2);
        Assert.Equal(4, (int)pve.GetProgress());
        Assert.Equal(0, (int)pve.GetProgress(PveManager.Checkpoint.city, PveManager.Difficulty.ordinary));
        Assert.Equal(4, SaveManager.Instance.GetPveProgress(1, 1));
        Assert.False(pve.IsProgressReward(3));
        pve.SetProgressReward(3);
        Assert.True(pve.IsProgressReward(3));
        Assert.True(SaveManager.Instance.IsPveProgressReward(1, 1, 3));

        for (int i = 0; i < 3; i++)
        {
            Assert.True((bool)pve.SetCurNumberChallenges());
        }
        Assert.False((bool)pve.SetCurNumberChallenges());
        Assert.Equal(0, SaveManager.Instance.GetPVENum(PveManager.Checkpoint.jungle));
        Assert.Equal(3, (int)pve.NumberChallenges[(int)PveManager.Checkpoint.city]);
    }

    [Fact]
    public void ThirdDeathEndsThePveFight()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pve);
        PveManager pve = PveManager.Instance;
        pve.m_CurCheckpoint = PveManager.Checkpoint.jungle;
        pve.TotalDieNum = 0;
        int ended = 0;
        int hidden = 0;
        vp_GlobalEvent<ObscuredBool>.Register(EventName.END_PVE_BOARD, show => ended++);
        vp_GlobalEvent.Register(EventName.PVE_HIDE_COUNTDOWN, () => hidden++);
        pve.CountTotalDieNum(-1);
        Assert.Equal(0, (int)pve.TotalDieNum);
        pve.CountTotalDieNum(1);
        pve.CountTotalDieNum(1);
        Assert.Equal(0, ended);
        pve.CountTotalDieNum(1);
        Assert.Equal(1, ended);
        EngineLoop.RunFrames(5);
        Assert.Equal(0, hidden);
        EngineLoop.RunFrames(3);
        Assert.Equal(1, hidden);
        pve.TotalDieNum = 0;
    }
}
