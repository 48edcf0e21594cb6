using System.Threading;
using UnityEngine;
using Xunit;

// The battle royale's tally (PUBGDataMag): killing the battle's enemies three times over with the last mask (3) on
// wins (victory at once, the result board a second later, the won fight reported to the server); the player's
// third death loses (result board a second later, the lost fight reported).
public class PubgTallyTests
{
    static void RunUntil(System.Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step();
        }
    }

    [Fact]
    public void ThreeRoundsOfKillsWinAndThreeDeathsLose()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameServerSetting.Url = GameServer.Start();
        int[] masks = PUBGManager.m_MaskArray;
        try
        {
            PUBGDataMag pubg = PUBGDataMag.Instance;
            pubg.TotalDieNum = 0;
            pubg.TotalEnemyDieNum = 0;
            pubg.m_PUBGResultBool = true;
            PUBGDataMag.PUBGEnemyBattle = 2;
            PUBGManager.m_MaskArray = new[] { 3 };
            PUBGManager.Instance.SelectPUBGMask();
            int wins = 0, boards = 0;
            vp_GlobalEvent.Register(EventName.GAMESUCESS, () => wins++);
            vp_GlobalEvent.Register(EventName.POPSUCESSBOARD, () => boards++);

            pubg.CountTotalEnemyDieNum(5);
            Assert.Equal(0, wins);
            pubg.CountTotalEnemyDieNum(1);
            Assert.Equal(1, wins);
            EngineLoop.RunFrames(25);
            Assert.Equal(0, boards);
            RunUntil(() => boards == 1 && GameServer.LastCommand == 100088u);
            Assert.Equal(1, boards);
            Assert.True(PUBGDataMag.SuccessPUBG);
            Assert.Equal(100088u, GameServer.LastCommand);

            pubg.CountTotalDieNum(2);
            Assert.Equal(1, boards);
            Assert.True(pubg.m_PUBGResultBool);
            int requests = GameServer.RequestCount;
            pubg.CountTotalDieNum(1);
            Assert.False(pubg.m_PUBGResultBool);
            Assert.False(PUBGDataMag.SuccessPUBG);
            RunUntil(() => boards == 2 && GameServer.RequestCount > requests);
            Assert.Equal(2, boards);
            Assert.True(GameServer.RequestCount > requests);
        }
        finally
        {
            PUBGManager.m_MaskArray = masks;
            GameServer.Stop();
        }
    }
}
