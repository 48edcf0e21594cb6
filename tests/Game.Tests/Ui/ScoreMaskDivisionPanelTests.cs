using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Panels: the PVE score panel shows the team's names and refreshes the scores on its event; the battle mask
// fades in with the player made invulnerable and fades out giving play back; the PVP division board grants
// and lists the division's reward (Division_reward on advancing, Day_reward daily).
public class ScoreMaskDivisionPanelTests
{
    [Fact]
    public void PveScorePanelShowsTheTeamAndRefreshesScores()
    {
        EngineLoop.Reset();
        var team = PveManager.Instance.PlayerTeam;
        team.Clear();
        for (int i = 0; i < 3; i++)
        {
            team.Add(new RobotData { m_name = "p" + i, m_score = 10 * i });
        }
        GameObject root = new GameObject("PveScorePanel");
        for (int i = 0; i < 3; i++)
        {
            UiKit.Build(root, "Player" + i + "/Name:Text", "Player" + i + "/Score:Text");
        }
        var panel = root.AddComponent<PveScorePanel>();
        Assert.Equal("p2", UiKit.Text(panel, "Player2/Name"));
        Assert.Equal("分数：10", UiKit.Text(panel, "Player1/Score"));
        team[1].m_score = 75;
        vp_GlobalEvent.Send(EventName.PVE_REFRESH_SCORE);
        Assert.Equal("分数：75", UiKit.Text(panel, "Player1/Score"));
        Object.DestroyImmediate(root);
        team.Clear();
    }

    [Fact]
    public void BattleMaskFadesInInvulnerableAndOutBackToPlay()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        GameObject root = new GameObject("BattleUIMask");
        GameObject mask = Scenes.Child(root, "MaskPanel");
        mask.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        CanvasGroup group = mask.AddComponent<CanvasGroup>();
        root.AddComponent<BattleUIMask>();
        EngineLoop.Step();
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_SHOWUIMASK, null);
        Assert.Equal(GameDefine.E_GameState.E_God, PlayerDataManager.GetInstance().m_gameState);
        Assert.True(group.blocksRaycasts);
        EngineLoop.RunFrames(10);
        float alpha = mask.GetComponent<Image>().color.a;
        Assert.InRange(alpha, 0.25f, 0.45f);
        vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_HIDEMASK, null);
        Assert.Equal(GameDefine.E_GameState.E_GamePlay, PlayerDataManager.GetInstance().m_gameState);
        Assert.False(group.blocksRaycasts);
        EngineLoop.RunFrames(3);
        Assert.True(mask.GetComponent<Image>().color.a < alpha);
        EngineLoop.RunFrames(20);
        Assert.Equal(0f, mask.GetComponent<Image>().color.a);
        Object.DestroyImmediate(root);
    }

    [Fact]
    public void DivisionBoardGrantsAndListsTheDivisionsReward()
    {
        EngineLoop.Reset();
        GameObject root = UiKit.Build(new GameObject("pvpAdvancedBoard"), "confirmButton:Button", "confirmButton/Text:Text",
            "DanText/DivisionType:Image", "DanText/DivisionLv:Image", "Ico:Image", "tag:Image", "bg:Image",
            "Reward/Group/pvpAdvanceditme/Ico:Image", "Reward/Group/pvpAdvanceditme/num:Text");
        root.transform.Find("Reward/Group/pvpAdvanceditme").gameObject.SetActive(false);
        var board = root.AddComponent<pvpAdvancedBoard>();
        root.SetActive(false);
        var player = PlayerDataManager.GetInstance();
        int gold = player.GoldMoney, diamonds = player.Diamonds;
        int silver = PVP_points_online.Instance().getIntById("2", "total_points");
        Assert.Equal(2, PVP_PublicMethod.GetPVPDivision(silver));
        board.InitScore(silver, pvpAdvancedBoard.BoardType.Advanced);
        Assert.True(root.activeSelf);
        Assert.Equal("x50", UiKit.Text(board, "Reward/Group/AdvancedRewardItems0/num"));
        Assert.Equal("x1000", UiKit.Text(board, "Reward/Group/AdvancedRewardItems1/num"));
        Assert.Equal(diamonds + 50, (int)player.Diamonds);
        Assert.Equal(gold + 1000, (int)player.GoldMoney);
        UiKit.Press(board, "confirmButton");
        Assert.False(root.activeSelf);
        board.InitScore(1, pvpAdvancedBoard.BoardType.DailyReward);
        Assert.Equal("x500", UiKit.Text(board, "Reward/Group/AdvancedRewardItems0/num"));
        Assert.Equal(gold + 1500, (int)player.GoldMoney);
    }
}
