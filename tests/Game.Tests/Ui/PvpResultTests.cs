using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PVP result screen (robot match): first the win/lose banner, two seconds later the board with both teams'
// kills and deaths, the player's own row marked, and the MVP star on the fighter with the best kills minus deaths.
public class PvpResultTests
{
    static RobotData Fighter(string name, int kill, int dead)
    {
        return new RobotData { m_name = name, m_kill = kill, m_dead = dead, m_weaponID = "1" };
    }

    [Fact]
    public void RobotMatchResultShowsBothTeamsAndTheMvp()
    {
        EngineLoop.Reset();
        var saved = new Dictionary<PvpManager.PVP_Team, List<RobotData>>(PvpManager.PvpTeamDic);
        var mode = PvpManager.CurPvpMode;
        var type = PvpManager.CurPvpType;
        PvpManager.CurPvpMode = PvpManager.PVP_MODE.Robot;
        PvpManager.CurPvpType = PvpManager.PVP_TYPE.P_2V2;
        PvpManager.PvpTeamDic.Clear();
        PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam] = new List<RobotData> { Fighter("me", 3, 1), Fighter("mate", 6, 1) };
        PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam] = new List<RobotData> { Fighter("foe1", 4, 0), Fighter("foe2", 0, 2) };
        PvpGameStatistics.ClearData();
        PvpGameStatistics.addTeamKillNumDebug(9);
        PvpGameStatistics.addTeamKillNumDebug1(4);
        const string v = "victoryBoard/";
        GameObject root = UiKit.PvpVictoryBoard(new GameObject("pvp_victory"));
        var result = root.AddComponent<pvp_victory>();
        result.Init(true, 0);
        Assert.True(UiKit.Shown(result, "EndBoard/Success"));
        Assert.False(UiKit.Shown(result, "EndBoard/Fail"));
        Assert.False(UiKit.Shown(result, "victoryBoard"));
        Assert.True(UiKit.Shown(result, v + "WithoutT"));
        EngineLoop.RunFrames(70);
        Assert.True(UiKit.Shown(result, "victoryBoard"));
        Assert.False(UiKit.Shown(result, "EndBoard"));
        Assert.True(UiKit.Shown(result, v + "successful"));
        Assert.False(UiKit.Shown(result, v + "AwardPanel"));
        Assert.Equal("9", UiKit.Text(result, v + "TeammatesAll/allnumber"));
        Assert.Equal("4", UiKit.Text(result, v + "EnemyAll/allnumber"));
        Transform mates = root.transform.Find(v + "Teammates"), foes = root.transform.Find(v + "Enemy");
        Assert.Equal(3, mates.childCount);
        Transform me = mates.GetChild(1), mate = mates.GetChild(2), foe = foes.GetChild(0);
        Assert.True(me.Find("bg2").gameObject.activeSelf);
        Assert.Equal("6", mate.Find("Kill").GetComponent<Text>().text);
        Assert.Equal("foe1", foe.Find("name").GetComponent<Text>().text);
        Assert.True(mate.Find("mvp").gameObject.activeSelf);
        Assert.False(me.Find("mvp").gameObject.activeSelf);
        Assert.False(foe.Find("mvp").gameObject.activeSelf);
        Assert.False(foe.Find("integral").gameObject.activeSelf);
        PvpGameStatistics.ClearData();
        PvpManager.PvpTeamDic.Clear();
        foreach (var team in saved)
        {
            PvpManager.PvpTeamDic[team.Key] = team.Value;
        }
        PvpManager.CurPvpMode = mode;
        PvpManager.CurPvpType = type;
    }
}
