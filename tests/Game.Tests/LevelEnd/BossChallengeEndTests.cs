using UnityEngine;
using Xunit;

// The boss challenge's end: the spawn manager's last kill (BossCLGGameMgr.GAMEWIN) opens the challenge's result
// board in the scene UI, which records a won challenge; the boss's frenzy taking the last of the defence ruins it,
// and the board records a lost one.
public class BossChallengeEndTests
{
    static Transform Battle()
    {
        Transform boards = LevelEndKit.Battle(EN_MODETYPE.E_BossChallenge);
        string[] grid = new string[10];
        for (int i = 0; i < grid.Length; i++)
        {
            grid[i] = "DefenceIcon/bg/PowerGroup/" + i;
        }
        GameObject prefab = LevelEndKit.Prefab<BossCLGSuccessMgr>("battleui/BossCLGSuccess", grid);
        if (prefab.transform.Find("blackground3/itemslot") == null)
        {
            UiKit.Build(prefab, "Amin/resultSuccess:Image", "Amin/resultFail:Image", "DefenceIcon/Value:Text", "ExitBtn:Button", "AgainBtn:Button");
            Scenes.Child(prefab, "blackground3/itemslot").AddComponent<ItemSlot>();
        }
        return boards;
    }

    [Fact]
    public void TheChallengesWinRecordsAWonChallenge()
    {
        Transform boards = Battle();
        int won = PlayerPrefs.GetInt("BCLGWin", 0);
        int total = PlayerPrefs.GetInt("BCLGTotal", 0);

        vp_GlobalEvent.Send(BossCLGGameMgr.GAMEWIN);

        BossCLGSuccessMgr board = Assert.Single(boards.GetComponentsInChildren<BossCLGSuccessMgr>());
        Assert.True(UiKit.Shown(board, "Amin/resultSuccess"));
        Assert.Equal(won + 1, PlayerPrefs.GetInt("BCLGWin", 0));
        Assert.Equal(total + 1, PlayerPrefs.GetInt("BCLGTotal", 0));
    }

    [Fact]
    public void TheFrenzyTakingTheLastDefenceRecordsALostChallenge()
    {
        Transform boards = Battle();
        int won = PlayerPrefs.GetInt("BCLGWin", 0);
        int total = PlayerPrefs.GetInt("BCLGTotal", 0);

        BossCLGGameMgr.Instance.Current_DefenceValue -= 3;
        Assert.Empty(boards.GetComponentsInChildren<BossCLGSuccessMgr>());
        BossCLGGameMgr.Instance.Current_DefenceValue -= BossCLGGameMgr.Instance.Current_DefenceValue;

        BossCLGSuccessMgr board = Assert.Single(boards.GetComponentsInChildren<BossCLGSuccessMgr>());
        Assert.True(UiKit.Shown(board, "Amin/resultFail"));
        Assert.Equal(won, PlayerPrefs.GetInt("BCLGWin", 0));
        Assert.Equal(total + 1, PlayerPrefs.GetInt("BCLGTotal", 0));
    }
}
