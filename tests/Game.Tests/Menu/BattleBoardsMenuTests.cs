using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Battle boards: the PUBG pick-up board compares the carried gun with the found one (found fire power red when
// lower, green otherwise) and its close button removes the board; the PVE result board gives each boss reward
// the team reached (one per two waves), crowns the top scorer, saves the wave progress, swaps the end banner for
// the result after two seconds and its quit button leaves for the menu.
public class BattleBoardsMenuTests
{
    static PUBGChangeGunBoard PickUp(int foundGun)
    {
        GameObject top = new GameObject("PUBGChangeGun");
        GameObject root = UiKit.Build(Scenes.Child(top, "Board"), "mask/CloseBtn:Button", "mask/Button:Button", "mask/CloseGunB:Button",
            "mask/NextGunImg:Image", "mask/CurGunImg:Image", "mask/NextGunNum:Text", "mask/CurGunNum:Text", "mask/CurrentGunType:Text",
            "mask/CurrentGunName:Text", "mask/NextGunType:Text", "mask/NextGunName:Text");
        var board = root.AddComponent<PUBGChangeGunBoard>();
        board.zAwake(new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectWeapen, objectId = foundGun, objectNum = 1 });
        return board;
    }

    [Fact]
    public void PickUpBoardComparesTheGunsAndCloses()
    {
        EngineLoop.Reset();
        PlayerData data = new GameObject("Police").AddComponent<PlayerData>();
        data.WeaponData = new HeroWeaponData { wpn_ID = 2 };
        vp_GlobalCallbackReturn<PlayerData> get = () => data;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, get);
        var weaker = PickUp(1);
        Assert.Equal("2", (string)PUBGDataMag.Instance.m_PUBGRoleWeaponId);
        Assert.Equal("AWM", UiKit.Text(weaker, "mask/CurrentGunName"));
        Assert.Equal("Sniper rifle", UiKit.Text(weaker, "mask/CurrentGunType"));
        Assert.Equal("300", UiKit.Text(weaker, "mask/CurGunNum"));
        Assert.Equal("M4A1", UiKit.Text(weaker, "mask/NextGunName"));
        Assert.Equal("220", UiKit.Text(weaker, "mask/NextGunNum"));
        Assert.Equal(new Color(1, 0, 0), weaker.transform.Find("mask/NextGunNum").GetComponent<Text>().color);
        var stronger = PickUp(3);
        Assert.Equal(new Color(0, 1, 0.4627451f), stronger.transform.Find("mask/NextGunNum").GetComponent<Text>().color);
        GameObject top = stronger.transform.root.gameObject;
        UiKit.Press(stronger, "mask/CloseBtn");
        EngineLoop.Step();
        Assert.True(top == null);
        vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, get);
    }

    [Fact]
    public void PveResultGivesTheReachedRewardsAndCrownsTheTopScorer()
    {
        EngineLoop.Reset();
        new GameObject("joyStickControl").AddComponent<BattleUIManager>();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        GameDefine.E_GameState state = player.m_gameState;
        bool over = player.m_IsGameOver;
        PveManager pve = PveManager.Instance;
        pve.m_CurCheckpoint = PveManager.Checkpoint.city;
        pve.m_CurDifficulty = PveManager.Difficulty.ordinary;
        pve.CurProgress = null;
        pve.WpnDebrisInfo.InitCurInfo();
        PveManager.PveWaveIndex = 4;
        pve.PlayerTeam.Clear();
        foreach (int score in new[] { 10, 30, 20 })
        {
            pve.PlayerTeam.Add(new RobotData { m_name = "p" + score, m_score = score, m_weaponID = "1" });
        }
        GameObject root = UiKit.PveVictoryBoard(new GameObject("PveVictoryBoard"));
        root.transform.Find("VictoryBoard").gameObject.SetActive(false);
        var board = root.AddComponent<Pve_victoryBoard>();
        const string best = "VictoryBoard/playerGrid/playerItme1/";
        Assert.True(UiKit.Shown(board, best + "MVP"));
        Assert.False(UiKit.Shown(board, "VictoryBoard/playerGrid/playerItme0/MVP"));
        Assert.Equal("p30", UiKit.Text(board, best + "playerName"));
        Assert.Equal("30", UiKit.Text(board, best + "playerIntegral"));
        Assert.True(UiKit.Shown(board, best + "rewardGrid/rewardItme1"));
        Assert.False(UiKit.Shown(board, best + "rewardGrid/rewardItme2"));
        Assert.Equal("Gun partx2", UiKit.Text(board, best + "rewardGrid/rewardItme0/neme"));
        Assert.Equal(4, SaveManager.Instance.GetPveProgress(0, 1));
        vp_GlobalEvent<ObscuredBool>.Send(EventName.END_PVE_SHOW, true);
        Assert.True(UiKit.Shown(board, "EndBoard/Success"));
        Assert.False(UiKit.Shown(board, "EndBoard/Fail"));
        EngineLoop.RunFrames(70);
        Assert.False(UiKit.Shown(board, "EndBoard"));
        Assert.True(UiKit.Shown(board, "VictoryBoard"));
        UiKit.Press(board, "VictoryBoard/QuitButton");
        EngineLoop.Step();
        Assert.Equal("MenuScene", GlobalLevelData.Instance.m_nextScene);
        Assert.Equal("loading", EngineLoop.LoadedScene);
        Assert.True(player.m_IsGameOver);
        player.m_gameState = state;
        player.m_IsGameOver = over;
    }
}
