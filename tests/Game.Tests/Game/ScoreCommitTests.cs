using System.Threading;
using UnityEngine;
using Xunit;

// Sending an endless-march score (MarchManager.CommitScore): the score goes to the march server; a reply that is
// not marked successful (status 0) pops the commit-score board (CommitScore), whose retry sends the last request
// again and closes the board, and whose close just closes it.
public class ScoreCommitTests
{
    static CommitScore WaitForBoard()
    {
        for (int i = 0; i < 300 && Object.FindObjectOfType<CommitScore>() == null; i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step();
        }
        return Object.FindObjectOfType<CommitScore>();
    }

    [Fact]
    public void UnacceptedScorePopsTheBoardWhoseRetrySendsItAgain()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            Scenes.Child(Resources.Load<GameObject>("common/CommitScore"), "CurUi").AddComponent<CommitScore>();
            int requests = GameServer.RequestCount;
            MarchManager.Instance.CommitScore(1, 5, 120, 900);
            CommitScore board = WaitForBoard();
            Assert.NotNull(board);
            Assert.Equal(requests + 1, GameServer.RequestCount);
            Assert.True(MarchManager.Instance.m_canUpload);

            GameObject popup = board.transform.parent.gameObject;
            board.Commit();
            EngineLoop.Step();
            Assert.True(popup == null);
            board = WaitForBoard();
            Assert.NotNull(board);
            Assert.Equal(requests + 2, GameServer.RequestCount);
            popup = board.transform.parent.gameObject;
            board.Close();
            EngineLoop.Step();
            Assert.True(popup == null);
            Assert.Equal(requests + 2, GameServer.RequestCount);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
