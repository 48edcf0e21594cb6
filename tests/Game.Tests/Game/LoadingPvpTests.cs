using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PVP loading screen (Loading_PVP): for a PVP fight it shows the PVP panel with a blue row for each member of
// the player's team and a red row for each enemy (name; no division outside matched fights), only as many rows as
// the team size, then opens the fight's scene after at least 3 s. For a base robbery it shows the base panel with
// the attacker's and defender's names and combat power.
public class LoadingPvpTests
{
    static RobotData Member(string name, EnemyModel.E_TEAM team)
    {
        RobotData data = new RobotData();
        data.m_name = name;
        data.m_team = team;
        data.m_weaponID = "1";
        return data;
    }

    [Fact]
    public void PvpLoadingShowsBothTeamsAndOpensTheFight()
    {
        EngineLoop.Reset();
        PvpManager.Instance.CurPvpKind = PvpManager.PVP_KIND.PVP;
        PvpManager.CurPvpType = PvpManager.PVP_TYPE.P_2V2;
        PvpManager.CurPvpMode = PvpManager.PVP_MODE.Robot;
        PvpManager.PvpTeamDic.Clear();
        PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam] = new List<RobotData>
        {
            Member("hero", EnemyModel.E_TEAM.Player), Member("red1", EnemyModel.E_TEAM.Enemy),
            Member("mate", EnemyModel.E_TEAM.Player), Member("red2", EnemyModel.E_TEAM.Enemy),
        };
        GlobalLevelData.Instance.m_nextScene = "pvp_fight";
        GameObject root = new GameObject("Loading_PVP");
        root.SetActive(false);
        Scenes.Child(root, "Panel");
        Scenes.Child(root, "TextTip").AddComponent<Text>();
        for (int i = 1; i <= 3; i++)
        {
            foreach (string side in new[] { "Blue", "Red" })
            {
                GameObject row = Scenes.Child(root, "PanelPVP/" + side + "Image/" + side + "Panel" + i);
                row.SetActive(false);
                Scenes.Child(row, "Name").AddComponent<Text>();
                Scenes.Child(row, "CombatPower").AddComponent<Text>();
                Scenes.Child(row, "weaponsico").AddComponent<Image>();
                row.AddComponent<LoadingpvpUserInfoItem>();
            }
        }
        root.AddComponent<Loading_PVP>();
        root.SetActive(true);
        EngineLoop.Step();

        Assert.True(root.transform.Find("PanelPVP").gameObject.activeSelf);
        Assert.False(root.transform.Find("Panel").gameObject.activeSelf);
        Transform blue = root.transform.Find("PanelPVP/BlueImage");
        Transform red = root.transform.Find("PanelPVP/RedImage");
        Assert.Equal("hero", blue.Find("BluePanel1/Name").GetComponent<Text>().text);
        Assert.Equal("mate", blue.Find("BluePanel2/Name").GetComponent<Text>().text);
        Assert.Equal("red1", red.Find("RedPanel1/Name").GetComponent<Text>().text);
        Assert.Equal("red2", red.Find("RedPanel2/Name").GetComponent<Text>().text);
        Assert.False(blue.Find("BluePanel1/CombatPower").gameObject.activeSelf);
        Assert.False(blue.Find("BluePanel3").gameObject.activeSelf);
        Assert.False(red.Find("RedPanel3").gameObject.activeSelf);

        int frames = 1;
        for (; frames < 600 && EngineLoop.LoadedScene != "pvp_fight"; frames++)
        {
            EngineLoop.Step();
        }
        Assert.Equal("pvp_fight", EngineLoop.LoadedScene);
        Assert.True(frames >= 90);
        PvpManager.PvpTeamDic.Clear();
        PvpManager.Instance.CurPvpKind = PvpManager.PVP_KIND.Base;
    }

    [Fact]
    public void BaseRobberyLoadingShowsAttackerAndDefender()
    {
        EngineLoop.Reset();
        PvpManager.Instance.CurPvpKind = PvpManager.PVP_KIND.Base;
        BaseData.Instance.AttackerInfo = new BaseData.UserInfo { m_name = "robber", m_combatPower = 900, m_score = 10 };
        BaseData.Instance.DefenderInfo = new BaseData.UserInfo { m_name = "owner", m_combatPower = 700, m_score = 20 };
        GlobalLevelData.Instance.m_nextScene = "base_fight";
        GameObject root = new GameObject("Loading_PVP");
        root.SetActive(false);
        Scenes.Child(root, "PanelPVP");
        Scenes.Child(root, "TextTip").AddComponent<Text>();
        foreach (string side in new[] { "Attacker", "Defender" })
        {
            string panel = "Panel/" + side + "Image/" + side + "Panel/";
            Scenes.Child(root, panel + "Name").AddComponent<Text>();
            Scenes.Child(root, panel + "CombatPower").AddComponent<Text>();
            Scenes.Child(root, panel + "DivisionImage").AddComponent<Image>();
        }
        root.AddComponent<Loading_PVP>();
        root.SetActive(true);
        EngineLoop.Step();

        Assert.True(root.transform.Find("Panel").gameObject.activeSelf);
        Assert.False(root.transform.Find("PanelPVP").gameObject.activeSelf);
        Assert.Equal("robber", root.transform.Find("Panel/AttackerImage/AttackerPanel/Name").GetComponent<Text>().text);
        Assert.Equal("900", root.transform.Find("Panel/AttackerImage/AttackerPanel/CombatPower").GetComponent<Text>().text);
        Assert.Equal("owner", root.transform.Find("Panel/DefenderImage/DefenderPanel/Name").GetComponent<Text>().text);
        Assert.Equal("700", root.transform.Find("Panel/DefenderImage/DefenderPanel/CombatPower").GetComponent<Text>().text);
    }
}
