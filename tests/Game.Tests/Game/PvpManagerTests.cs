using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameDefine;

// PVP teams (PvpManager): a match of N against N is the player (saved net name, blood = hero max HP + 10 x the main
// gun's attack, main weapon, grenades and rockets in the bag, wins as score) and 2N - 1 matched robots (name, weapon,
// AI and score from the server's match reply); the first N - 1 robots join the player's team, the others the enemy team.
public class PvpManagerTests
{
    [Fact]
    public void MatchTeamsAreThePlayerAndTheMatchedRobots()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        SaveManager.Instance.SavePlayerNetName("hero");
        GunDataManager.Instance.InitData();
        GunData gun = GunDataManager.Instance.AddGun(1101, 3);
        PlayerDataManager players = PlayerDataManager.GetInstance();
        P_WeaponData[] saved = players.P_weaponData;
        players.P_weaponData = new P_WeaponData[3];
        players.P_weaponData[0].m_weaponID = 1101;
        players.P_weaponData[0].m_UniqueID = gun.UniqueID;
        players.initPlayerData();
        WeaponDataManager.instance.weaponDataInitLocal();
        PvpManager.CurPvpMode = PvpManager.PVP_MODE.Match;
        PvpManager.CurPvpType = PvpManager.PVP_TYPE.P_2V2;
        PvpManager.PlayerWins = 7;
        PvpManager.Instance.ClearMatchAIData();
        PvpManager.PvpTeamDic.Clear();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            // The match time over, the PVP panel asks the server for the match, then enters the fight, which forms the teams.
            PvpManager.Instance.GetMatchData();
            UiKit.StepUntil(() => PvpManager.PvpTeamDic.Count > 0);
        }
        finally
        {
            GameServer.Stop();
        }
        List<RobotData> all = PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam];
        List<RobotData> mates = PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam];
        List<RobotData> enemies = PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam];
        RobotData player = all[0];
        int attack = (int)WeaponDataManager.instance.GetWeaponData("1101_3").Attack;
        Assert.Equal(144 + 2 * ((int)WeaponDataManager.instance.GetParts(1101).m_gunLevel - 1), attack);   // wpn_star 1101_3 + 2 a gun level (wpn_promote)
        float blood = players.m_playerData.GetHeroMaxHP() + 10 * attack;
        Assert.Equal(4, all.Count);
        Assert.Equal("hero", (string)player.m_name);
        Assert.Equal(blood, (float)player.m_blood);
        Assert.Equal("1101", (string)player.m_weaponID);
        Assert.Equal(ItemManager.instance.getItemNumById(401), (int)player.m_grenadeCount);
        Assert.Equal(ItemManager.instance.getItemNumById(402), (int)player.m_rpgCount);
        Assert.Equal(7, (int)player.m_score);
        Assert.Equal(2, mates.Count);
        Assert.Same(player, mates[0]);
        Assert.Equal(PvpManager.PvpAiList[0].name, (string)mates[1].m_name);
        Assert.Equal(EnemyModel.E_TEAM.Player, mates[1].m_team);
        Assert.Equal(2, enemies.Count);
        PvpAiData last = PvpManager.PvpAiList[2];
        Assert.Equal(last.name, (string)enemies[1].m_name);
        Assert.Equal(EnemyModel.E_TEAM.Enemy, enemies[1].m_team);
        Assert.Equal(last.weapon_id.ToString(), (string)enemies[1].m_weaponID);
        Assert.Equal((int)last.ai_ID, (int)enemies[1].m_aiID);
        Assert.Equal((int)last.score, (int)enemies[1].m_score);
        players.P_weaponData = saved;
        PvpManager.Instance.ClearMatchAIData();
    }
}
