/*
 * Holds the shared state of a PVP match and builds its rosters. In match mode, GetMatchData asks
 * the server for AI opponents; OnGetMatchData fills PvpAiList from the reply and calls EnterFight;
 * then OnEnterFight, after 0.1 seconds, resets the team dictionary, builds the rosters through
 * AddInitialData, clears statistics and loads the loading_PVP scene. In robot mode the AI entries
 * use random weapons from RandomWpnList instead of server data. Nearly all data is static, and
 * CurPvpType and CurPvpMode must be set before the request, because both are read later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Network;
using UnityEngine;
using UnityEngine.UI;
using pvp;

public class PvpManager
{
    #region 单例
    private static PvpManager m_instance;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked locking: the outer null test skips the lock once the instance exists, and the
    /// inner test stops two threads that both passed the first one from each creating an instance.
    /// </summary>
    public static PvpManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new PvpManager();
                    }
                }
            }
            return m_instance;
        }
    }
    #endregion

    /// <summary>
    /// Keyed by PVP_Team; after AddInitialData, AllTeam holds every member of both sides, with the
    /// local player first.
    /// </summary>
    public static Dictionary<PVP_Team, List<RobotData>> PvpTeamDic = new Dictionary<PVP_Team, List<RobotData>>();
    /// <summary>
    /// Filled by OnGetMatchData and emptied only by ClearMatchAIData, so a second reply without
    /// that call appends to the old entries.
    /// </summary>
    public static List<PvpAiData> PvpAiList = new List<PvpAiData>();
    public static ObscuredFloat PvpRobotCoe = 0.5f;
    /// <summary>
    /// Weapon IDs for robot-mode AI, filled by GetRandomWpnList only while empty and kept across
    /// matches.
    /// </summary>
    public static List<ObscuredString> RandomWpnList = new List<ObscuredString>();
    public static Pvp_UiType m_uiType;

    /// <summary>
    /// True when the last match reply carried the coefficient lists, so the PvpAiData hp, defend
    /// and hurt hold the _coe fields rather than absolute values.
    /// </summary>
    private static ObscuredBool m_isPvpCoeMatch=false;          //是否时系数匹配成功
     private static ObscuredInt m_pvpEnemyIndex = 0;                //当前pvp敌人的索引（模型个数）

    public static ObscuredBool IsPvpCoeMatch
    {
        get { return m_isPvpCoeMatch; }
        set { m_isPvpCoeMatch = value; }
    }

    public static ObscuredInt PvpEnemyIndex
    {
        get { return m_pvpEnemyIndex; }
        set { m_pvpEnemyIndex = value; }
    }

    static ObscuredFloat m_pvpPlayerHp = 0;
    public static ObscuredFloat PvpPlayerHp
    {
        get { return m_pvpPlayerHp; }
        set { m_pvpPlayerHp = value; }
    }

    private static PVP_MODE m_curPvpMode;
    /// <summary>
    /// 当前pvp竞技场模式
    /// </summary>
    public static PVP_MODE CurPvpMode
    {
        get { return m_curPvpMode; }
        set { m_curPvpMode = value; }
    }

    private static PVP_TYPE m_curPvpType;
    public static PVP_TYPE CurPvpType
    {
        get { return m_curPvpType; }
        set { m_curPvpType = value; }
    }

    /// <summary>
    /// Unlike the other settings, this one belongs to the instance and is reached through Instance.
    /// </summary>
    private PVP_KIND m_curPvpKind;
    public PVP_KIND CurPvpKind
    {
        get { return m_curPvpKind; }
        set { m_curPvpKind = value; }
    }
    /// <summary>
    /// 玩家当前胜局数
    /// </summary>
    private static ObscuredInt m_playerWins =0;
    public static ObscuredInt PlayerWins
    {
        get { return m_playerWins; }
        set { m_playerWins = value; }
    }
    /// <summary>
    /// 玩家段位
    /// </summary>
    private static ObscuredInt m_playerRank = 0;
    public static ObscuredInt PlayerRank 
    {
        get { return m_playerRank; }
        set { m_playerRank = value; }
    }
    /// <summary>
    /// Clearing first is required, because InitializeDic uses Add, which throws on a key that
    /// already exists; it also recomputes PvpPlayerHp, so call this before AddInitialData.
    /// </summary>
    public void ClearData()
    {
        PvpTeamDic.Clear();
        InitializeDic();
    }

    public void ClearMatchAIData()
    {
        PvpAiList.Clear();
    }

    /// <summary>
    /// 初始化团队字典
    /// </summary>
    void InitializeDic()
    {
        PvpTeamDic.Add(PVP_Team.PlayerTeam, new List<RobotData>());
        PvpTeamDic.Add(PVP_Team.EnemyTeam, new List<RobotData>());
        PvpTeamDic.Add(PVP_Team.AllTeam, new List<RobotData>());
        PvpPlayerHp = getPvpPlayerHp();
    }

    /// <summary>
    /// Builds one player entry and CurPvpType*2-1 AI entries. For P_3V3 the loop runs 5 times: i =
    /// 0 and 1 are below 3-1 and join PlayerTeam, while i = 2 to 4 join EnemyTeam, giving 3 against
    /// 3 with 6 in AllTeam. In match mode, entry i reads PvpAiList[i], so the list needs at least
    /// that many items.
    /// </summary>
    public void AddInitialData()
    {
        // Robot mode needs the random weapon pool, which is built only on first use.
        if (!IsMatch())                          //如果不是pvp匹配（121）
        {
            if (RandomWpnList.Count == 0)
            {
                GetRandomWpnList();
            }
        }
        RobotData player = new RobotData();
        player.m_id = 0;
        player.m_name = SaveManager.Instance.GetPlayerNetName();
        // PvpPlayerHp was computed by InitializeDic during ClearData.
        player.m_blood = PvpPlayerHp;
        player.m_defend = PlayerDataManager.GetInstance().m_playerData.hero_total_def;

        player.m_kill = 0;
        player.m_dead = 0;
        player.m_weaponID = PlayerDataManager.GetInstance().P_weaponData[0].m_weaponID.ToString();
        // Grenade and RPG counts come from the inventory counts of items 401 and 402.
        player.m_grenadeCount = ItemManager.instance.getItemNumById(401);
        player.m_rpgCount = ItemManager.instance.getItemNumById(402);
        player.m_team = EnemyModel.E_TEAM.Player;
        player.m_score = PlayerWins;
        PvpTeamDic[PVP_Team.AllTeam].Add(player);
        PvpTeamDic[PVP_Team.PlayerTeam].Add(player);

        for (int i = 0; i < ((int)CurPvpType * 2 - 1); i++)
        {
            RobotData data = new RobotData();
            data.m_name = IsMatch() ? PvpAiList[i].name : "PVP机器人";
            data.m_team = i >= ((int)CurPvpType - 1) ? EnemyModel.E_TEAM.Enemy : EnemyModel.E_TEAM.Player;
            // Robot mode picks a pool entry with Random.Range over [0, Count), so several AI can
            // get the same weapon.
            data.m_weaponID = IsMatch() ? (ObscuredString)PvpAiList[i].weapon_id.ToString() : RandomWpnList[UnityEngine.Random.Range(0, RandomWpnList.Count)];
            data.m_aiID = IsMatch() ? PvpAiList[i].ai_ID : (ObscuredInt)0;
            data.m_score =  IsMatch() ? PvpAiList[i].score : (ObscuredInt)0;
            if (data.m_team == EnemyModel.E_TEAM.Player)
            {
                PvpTeamDic[PVP_Team.PlayerTeam].Add(data);
            }
            else if (data.m_team == EnemyModel.E_TEAM.Enemy)
            {
                PvpTeamDic[PVP_Team.EnemyTeam].Add(data);
            }
            PvpTeamDic[PVP_Team.AllTeam].Add(data);
        }
        // Restarts PvpEnemyIndex at 0 for the new roster.
        PvpEnemyIndex = 0;
    }

    /// <summary>
    /// 获取玩家的血量
    /// </summary>
    /// <returns></returns>
    public ObscuredFloat getPvpPlayerHp()
    {
        //武器ID判断
        GunData gun = GunDataManager.Instance.QueryGun(PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID);
        // The result is hero max HP plus ten times the Attack of one weapon, with the fraction
        // dropped. The primary weapon is the starting choice; the secondary replaces it if its
        // level is higher, or if the levels tie and its star is higher. For example, primary
        // Attack 12 gives 120, and with hero max HP 1000 the result is 1120.
        int _WeaponID = gun.WeaponID;
        WeaponDataManager.ST_SAVEPARTS parts = WeaponDataManager.instance.GetParts(_WeaponID);
        // A stored level of 0 counts as level 1 in the comparison below.
        int playerWeaponLv = parts.m_gunLevel == 0 ? 1 : WeaponDataManager.instance.GetParts(_WeaponID).m_gunLevel;
        int weaponStar = gun.WeaponStar;
        // Weapon stats are looked up by the key "<weaponID>_<star>".
        string weaponID = _WeaponID.ToString() + "_" + weaponStar;
        ST_WEAPON weaponST = WeaponDataManager.instance.GetWeaponData(weaponID);
        ObscuredFloat hurt = 0;
        hurt = weaponST.Attack * 10f;
        // A secondary slot with ID 0 or less is ignored, and the primary value stands.
        if (PlayerDataManager.GetInstance().P_weaponData[1].m_weaponID > 0)
        {
            GunData gun1 = GunDataManager.Instance.QueryGun(PlayerDataManager.GetInstance().P_weaponData[1].m_UniqueID);
            int _WeaponID1 = gun1.WeaponID;

            WeaponDataManager.ST_SAVEPARTS parts1 = WeaponDataManager.instance.GetParts(_WeaponID1);
            int playerWeaponLv1 = parts1.m_gunLevel == 0 ? 1 : WeaponDataManager.instance.GetParts(_WeaponID1).m_gunLevel;
            int weaponStar1 = gun1.WeaponStar;
            string weaponID1 = _WeaponID1 + "_" + weaponStar1;
            // If the secondary's level is lower, no branch runs and hurt keeps the primary value.
            if (playerWeaponLv1 > playerWeaponLv)
            {
                ST_WEAPON weaponST1 = WeaponDataManager.instance.GetWeaponData(weaponID1);
                hurt = weaponST1.Attack * 10f;
            }
            else if (playerWeaponLv1 == playerWeaponLv)
            {
                if (weaponStar1 > weaponStar)
                {
                    ST_WEAPON weaponST1 = WeaponDataManager.instance.GetWeaponData(weaponID1);
                    hurt = weaponST1.Attack * 10f;
                }
                else
                {
                    hurt = WeaponDataManager.instance.GetWeaponData(weaponID).Attack * 10f;
                }
            }
        }
        // The (int) cast drops the fraction of hurt before the addition.
        return PlayerDataManager.GetInstance().m_playerData.GetHeroMaxHP()+ (int)hurt;
    }
    /// <summary>
    /// 获取机器人匹配数据
    /// </summary>
    public void GetMatchData()
    {
        uint REQ_MATCH = 100084u;
        CSMatchReq req = new CSMatchReq();
        // The match type sent is the numeric PVP_TYPE value, which equals the team size.
        req.match_type = (int)CurPvpType;
        HttpUtility.Instance.HttpRequest(3, false, true, REQ_MATCH, req, OnGetMatchData);
    }
    /// <summary>
    /// 匹配假数据请求回调
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="content"></param>
    private void OnGetMatchData(uint cmd, byte[] content)
    {
        CSMatchRes res = PackCodec.Deserialize<CSMatchRes>(content);
        // A failed decode and a non-zero RetCode both end in the error popup, with -2 passed for
        // the null case.
        if (res != null && res.RetCode == 0)
        {
            switch (res.ai_data_type)
            {
                // Fixed data: hp, defend and hurt are absolute values converted to double, and
                // every AI uses its main weapon.
                case PVP_AI_DATA_TYPE.AI_DATA_FIX:
                    IsPvpCoeMatch = false;
                    for (int i = 0; i < res.num_ai_data_list.Count; i++)
                    {
                        PvpAiData tempPvpAiData = new PvpAiData();
                        tempPvpAiData.name = res.num_ai_data_list[i].name;
                        tempPvpAiData.score = res.num_ai_data_list[i].score;
                        tempPvpAiData.hp = (double)res.num_ai_data_list[i].hp;
                        tempPvpAiData.level = res.num_ai_data_list[i].level;
                        tempPvpAiData.defend = (double)res.num_ai_data_list[i].defend;
                        tempPvpAiData.enemy_ID = res.num_ai_data_list[i].enemy_ID;
                        tempPvpAiData.ai_ID = res.num_ai_data_list[i].ai_ID;
                        tempPvpAiData.grenade_count = res.num_ai_data_list[i].grenade_count;
                        tempPvpAiData.rpg_count = res.num_ai_data_list[i].rpg_count;
                        tempPvpAiData.weapon_id = res.num_ai_data_list[i].main_weapon.id;
                        tempPvpAiData.hurt = (double)res.num_ai_data_list[i].main_weapon.hurt;
                        PvpAiList.Add(tempPvpAiData);
                    }
                    break;
                case PVP_AI_DATA_TYPE.AI_DATA_COE:
                    IsPvpCoeMatch = true;
                    for (int i = 0; i < res.coe_ai_data_list.Count; i++)
                    {
                        PvpAiData tempPvpAiData = new PvpAiData();
                        tempPvpAiData.name = res.coe_ai_data_list[i].name;
                        tempPvpAiData.score = res.coe_ai_data_list[i].score;
                        tempPvpAiData.hp = res.coe_ai_data_list[i].hp_coe;
                        tempPvpAiData.level = res.coe_ai_data_list[i].level;
                        tempPvpAiData.defend = res.coe_ai_data_list[i].defend_coe;
                        tempPvpAiData.enemy_ID = res.coe_ai_data_list[i].enemy_ID;
                        tempPvpAiData.ai_ID = res.coe_ai_data_list[i].ai_ID;
                        tempPvpAiData.grenade_count = res.coe_ai_data_list[i].grenade_count;
                        tempPvpAiData.rpg_count = res.coe_ai_data_list[i].rpg_count;
                        // Random.Range(0, 100) gives 0 to 99, and a value below 50 picks the
                        // deputy weapon, so each weapon has an even chance; hurt is taken from the
                        // same weapon as the ID.
                        bool _tempBool = UnityEngine.Random.Range(0, 100) >= 50 ? false : true;
                        tempPvpAiData.weapon_id = _tempBool ? res.coe_ai_data_list[i].deputy_weapon.id : res.coe_ai_data_list[i].main_weapon.id;
                        tempPvpAiData.hurt = _tempBool ? res.coe_ai_data_list[i].deputy_weapon.hurt_coe : res.coe_ai_data_list[i].main_weapon.hurt_coe;
                        PvpAiList.Add(tempPvpAiData);
                    }
                    break;
            }

            // Only a successful reply goes on to EnterFight, and PvpAiList is already filled so
            // AddInitialData can read it later.
            EnterFight();
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(res == null ? -2 : res.RetCode);
        }
    }
    /// <summary>
    /// enterFight请求
    /// </summary>
    private void EnterFight()
    {
        uint REQ_FIGHT = 100086u;
        CSEnterFightReq req = new CSEnterFightReq();
        req.rank_type = 400;
        HttpUtility.Instance.HttpRequest(2, false, false, REQ_FIGHT, req, OnEnterFight);
    }
    /// <summary>
    /// enterFight 请求回调
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="content"></param>
    private void OnEnterFight(uint cmd, byte[] content)
    {
        CSEnterFightRes res = PackCodec.Deserialize<CSEnterFightRes>(content);
        if (res != null && res.RetCode == 0)
        {
            // Setup runs after a 0.1 second delay, and the order matters: ClearData rebuilds the
            // dictionary and player HP that AddInitialData reads, and the scene loads last.
            TimerUtil.In(0.1f, delegate
            {
                ClearData();
                AddInitialData();
                PvpGameStatistics.ClearData();

                AudioMusicManager.PlayEffectByID("UI_button");
                GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pvp);
                GlobalLevelData.Instance.SetScrollLevelCount(0);
                CurPvpKind = PVP_KIND.PVP;
                Application.LoadLevel("loading_PVP");
            });
      
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(res == null ? -2 : res.RetCode);
        }
    }


    /// <summary>
    /// 获取随机武器，机器人用
    /// </summary>
    private void GetRandomWpnList()
    {
        string _wpn_id = string.Empty;
        // Keeps every config weapon ID that starts with the character 6, and appends without
        // clearing, which is why AddInitialData calls this only while the pool is empty.
        for (int i = 0; i < wpnConfig.Instance().num(); i++)
        {
            _wpn_id = wpnConfig.Instance().get(i, "wpn_ID");
            if (_wpn_id.StartsWith("6"))
            {
                RandomWpnList.Add(_wpn_id);
            }
        }
    }

    /// <summary>
    /// 是否为PVP匹配模式
    /// </summary>
    /// <returns></returns>
    public ObscuredBool IsMatch()
    {
        // Any other mode, such as Robot, counts as not a match.
        return CurPvpMode == PVP_MODE.Match;
    }

    // GlobalData.m_ExitToFrom: 从哪里进入PVP
    public static class EenPVPFrom
    {
        public const int EpvpAsyn = 1;
        public const int EpvpWeaponProduce = 3;
    }

    public enum PVP_KIND
    {
        Base = 0,
        PVP = 1,
    }

    public enum PVP_MODE
    {
        Match = 1,
        Robot = 2,
    }

    public enum PVP_TYPE
    {
        /// <summary>
        /// The numeric value is the team size, which AddInitialData uses for its loop count and its
        /// team split.
        /// </summary>
        P_1V1 = 1,
        P_2V2 = 2,
        P_3V3 = 3,
        P_4V4 = 4,
    }

    public enum PVP_Team
    {
        PlayerTeam = 1,
        EnemyTeam = 2,
        AllTeam = 3,
    }

    public enum Pvp_UiType
    {
        PVP_pvp_UI = 0,
        PVP_base_UI = 1,
        _base_UI = 2,
    }
}
