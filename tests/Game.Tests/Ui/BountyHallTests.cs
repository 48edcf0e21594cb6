using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The bounty hall (GoldenCanvas): it opens on the gold-factory mode with its lock off and its effect on, shows each
// mode's free runs left (1 when not entered today) and the saved net name; the crack button selects the diamond
// mode; with no bounty activity open on the server the ranking reads "not open" and hides the upload button.
public class BountyHallTests
{
    [Fact]
    public void HallSelectsModesAndShowsRunsLeft()
    {
        EngineLoop.Reset();
        // A fresh PopGiftManager: an earlier test that ended with a server ask open (time, activity control, rank)
        // leaves its one-at-a-time flag set, and the next ask would return without calling back.
        PopGiftManager.Internals = null;
        GameServerSetting.Url = GameServer.Start();
        try
        {
            SaveManager.Instance.SaveGoldenTimes(EN_MODETYPE.E_Golden1, 2);
            SaveManager.Instance.SaveGoldenTimesEnterTime(EN_MODETYPE.E_Golden1, DateTime.Now.ToString());
            SaveManager.Instance.SaveGoldenTimesEnterTime(EN_MODETYPE.E_Golden2, DateTime.Now.AddDays(-1).ToString());
            SaveManager.Instance.SavePlayerNetName("hero");
            const string M = "model/model/";
            GoldenCanvas hall = BountyHall().AddComponent<GoldenCanvas>();

            Assert.Equal(EN_MODETYPE.E_Golden1, hall._CurModeType);
            Assert.False(Shown(hall, M + "GoldButton/Lock"));
            Assert.True(Shown(hall, M + "CrackButton/Lock"));
            Assert.True(Shown(hall, M + "GoldButton/effectGold"));
            Assert.Equal("剩余次数：2", Text(hall, M + "GoldButton/Text"));
            Assert.Equal("剩余次数：1", Text(hall, M + "CrackButton/Text"));
            Assert.Equal("hero", Text(hall, "name/nameText"));
            Assert.False(Shown(hall, "Rules/receiveAward"));

            Press(hall, M + "CrackButton");
            Assert.Equal(EN_MODETYPE.E_Golden2, GoldenStatic.m_curModeType);
            Assert.True(Shown(hall, M + "GoldButton/Lock"));
            Assert.False(Shown(hall, M + "CrackButton/Lock"));
            Assert.True(Shown(hall, M + "CrackButton/effectCrack"));
            Assert.False(Shown(hall, M + "GoldButton/effectGold"));

            FieldInfo asking = typeof(GoldenCanvas).GetField("isinit", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True((bool)asking.GetValue(hall));
            for (int i = 0; i < 300 && (bool)asking.GetValue(hall); i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.False((bool)asking.GetValue(hall));
            Assert.True(Shown(hall, "RankingList/Nohuodong"));
            Assert.Equal("活动未开启!", Text(hall, "Rules/integral"));
            Assert.False(Shown(hall, "Rules/Upload"));
            Assert.False(Shown(hall, "RankingList/selfRankItem"));
        }
        finally
        {
            GameServer.Stop();
            GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden1;
        }
    }
}
