/*
 * Holds PUBG mode state for the whole process in a lazily created singleton and several static
 * fields: weapon snapshots, scene and grade settings, death counters and end-of-fight scores. The
 * two Count methods turn counters into outcomes: TotalDieNum reaching 3 runs the fail path, while
 * enough enemy deaths with mask 3 run the success path unless a fail has already cleared
 * m_PUBGResultBool. Both paths report the result with command 100088 and store the returned scores
 * in MyPUBGEndFightStruct. GetMatchData fetches AI opponents with command 100084 and fills the
 * static PUBGAiList and IsPUBGCoeMatch.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PUBGDataMag
{
    /// <summary>
    /// Static, so it is shared across all instances; it is read and written through IsPUBGCoeMatch.
    /// </summary>
    private static ObscuredBool m_isPUBGCoeMatch;

    public ObscuredInt m_PUBGSorce;

    /// <summary>
    /// 进入场景前PUBG玩家的武器Id
    /// </summary>
    public ObscuredString m_PUBGRoleWeaponId;

    public ObscuredInt m_lastSceneIndex = (ObscuredInt)0;

    public int PUBGEnemyAlive;

    public bool m_nextindexbool = false;

    public string m_PUBGCurrentScene;

    public bool m_PUBGCountTimePauseBool = false;

    public bool m_PUBGCountTimeSaveBool = true;

    // MASK战胜判断条件
    public bool m_MaskBool = false;

    private ObscuredInt MyCurrentMask = 0;

    public bool m_PUBGResultBool = true;

    /// <summary>
    /// PUBG结束战斗数组
    /// </summary>
    public struct PUBGEndFight
    {
        public ObscuredInt _totalScore;
        public ObscuredInt _vectoryScore;
        public ObscuredInt _defeatScore;
    }

    /// <summary>
    /// Filled by OnUploadIntegral from the server's end-fight reply; left unchanged when the reply
    /// fails.
    /// </summary>
    public PUBGEndFight MyPUBGEndFightStruct = new PUBGEndFight();

    public int[] MyPUBGTaskArray = new int[4];

    private static PUBGDataMag m_instance = null;

    /// <summary>
    /// Created on first access with no locking; the same instance is returned on every later call.
    /// </summary>
    public static PUBGDataMag Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PUBGDataMag();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 是否是系数排名模式
    /// </summary>
    public static ObscuredBool IsPUBGCoeMatch
    {
        get { return m_isPUBGCoeMatch; }
        set { m_isPUBGCoeMatch = value; }
    }

    private int m_pubgsceneindex;

    public int PUBGSceneIndex
    {
        get { return m_pubgsceneindex; }
        set { m_pubgsceneindex = value; }
    }

    /// <summary>
    /// 进入场景前PUBG玩家的武器数据
    /// </summary>
    public GameDefine.P_WeaponData[] p_weapondata;

    /// <summary>
    /// 计数怪物死掉的数量
    /// </summary>
    public ObscuredInt TotalDieNum = 0;

    /// <summary>
    /// Adds the delta and clamps at 0, so 1 plus -2 stays 0. Reaching 3 or more clears
    /// m_PUBGResultBool, which blocks the success path. It also runs the fail path on that call and
    /// on each later call that leaves the count at 3 or more.
    /// </summary>
    public void CountTotalDieNum(ObscuredInt _addNum)
    {
        TotalDieNum += _addNum;
        if (TotalDieNum < 0)
        {
            TotalDieNum = 0;
        }
        else if (TotalDieNum >= 3)
        {
            m_PUBGResultBool = false;
            OnPUBGFailWay();
        }
    }

    /// <summary>
    /// 上传结束挑战数据
    /// </summary>
    public void FailBattle()
    {
        // Reports a loss with the same command and rank type as the win report; the reply goes to
        // OnUploadIntegral.
        uint cmd = 100088;
        pvp.CSEndFightReq req = new pvp.CSEndFightReq();
        req.rank_type = 500;
        req.is_victory = false;
        HttpUtility.Instance.HttpRequest(2, false, false, cmd, req, OnUploadIntegral);
    }

    // 敌人死亡，统计获胜
    public ObscuredInt TotalEnemyDieNum = 0;

    /// <summary>
    /// The win threshold is three times the static PUBGEnemyBattle, so a value of 4 gives 12. With
    /// PUBGEnemyBattle at 0, any non-negative count already meets it.
    /// </summary>
    public void CountTotalEnemyDieNum(ObscuredInt _addNum)
    {
        TotalEnemyDieNum += _addNum;
        if (TotalEnemyDieNum < 0)
        {
            TotalEnemyDieNum = 0;
        }
        else if (TotalEnemyDieNum >= PUBGEnemyBattle * 3)
        {
            m_MaskBool = false;
            // m_MaskBool is reset each time the threshold is met and set only when the manager
            // reports mask 3.
            MyCurrentMask = PUBGManager.Instance.GetMyCurrentMask();
            switch ((int)MyCurrentMask)
            {
                case 3:
                    m_MaskBool = true;
                    break;

                default:
                    break;
            }

            // Both conditions must hold, so a fail recorded through CountTotalDieNum keeps later
            // enemy deaths from producing a win.
            if (m_MaskBool && m_PUBGResultBool)
            {
                OnPUBGSuccessWay();
            }
        }
    }

    /// <summary>
    /// After a 0.5 second delay, records the player's current weapon id with star 1 as the
    /// last-scene gun. It then shows the next-scene board, sets the countdown pause flag and ends
    /// the game.
    /// </summary>
    public void OnPUBGNextSceneWay()
    {
        // 等待0.5秒
        float _delay = 0.5f;
        TimerUtil.Callback _callback = () =>
        {
            // 增加上把武器的数据
            PlayerData _localData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            PUBGDataMag.Instance.MyPubgLastGunstruct.m_GunId = _localData.WeaponData.wpn_ID;
            PUBGDataMag.Instance.MyPubgLastGunstruct.m_GunStar = (ObscuredInt)(1);

            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PUBGNextSceneBoard, false);
            PUBGDataMag.Instance.m_PUBGCountTimePauseBool = true;
            Debug.Log("EnemyDie");
            GameModeManager.Instance.GameEnd();
        };
        TimerUtil.In(_delay, _callback);
    }

    public void OnPUBGFailWay()
    {
        // Set before the board event fires one second later, so the shared POPSUCESSBOARD event is
        // sent with SuccessPUBG already false.
        SuccessPUBG = false;

        // 弹出失败界面
        float _delay = 1f;
        TimerUtil.Callback _callback = () =>
        {
            vp_GlobalEvent.Send(EventName.POPSUCESSBOARD);
        };
        TimerUtil.In(_delay, _callback);

        // Level record code 13 marks this path; the success path sends 12.
        DataReportManager.instance.levelRecordPUBG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 13);

        PUBGDataMag.Instance.FailBattle();

        // 对局结束
        GameModeManager.Instance.GameEnd();

        // 隐藏PVE剩余时间框
        float _delay2 = 0.2f;
        // The countdown is hidden 0.2 seconds later, ahead of the board at 1 second, while GameEnd
        // runs at once.
        TimerUtil.Callback _callback2 = () =>
        {
            vp_GlobalEvent.Send(EventName.PVE_HIDE_COUNTDOWN);
        };
        TimerUtil.In(_delay2, _callback2);

        vp_GlobalEvent<GameDefine.ActionEvent, int>.Send(EventName.ACTIONEVENT, GameDefine.ActionEvent.Event_Dead, 11);
    }

    public void OnPUBGSuccessWay()
    {
        // GAMESUCESS is sent at once, while the flag, board and server report wait one second.
        vp_GlobalEvent.Send(EventName.GAMESUCESS);

        TimerUtil.In(1f, () =>
        {
            // Set before the board event, so the same POPSUCESSBOARD event as the fail path runs
            // with SuccessPUBG true.
            SuccessPUBG = true;

            // 弹出胜利界面
            vp_GlobalEvent.Send(EventName.POPSUCESSBOARD);

            DataReportManager.instance.levelRecordPUBG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 12);

            // 统计积分
            uint cmd = 100088;
            pvp.CSEndFightReq req = new pvp.CSEndFightReq();
            req.rank_type = 500;
            req.is_victory = true;
            HttpUtility.Instance.HttpRequest(2, false, true, cmd, req, OnUploadIntegral);
        });
    }

    /// <summary>
    /// 统计积分
    /// </summary>
    private void OnUploadIntegral(uint cmd, byte[] content)
    {
        // Scores are copied only when the reply decodes and RetCode is 0; otherwise the previous
        // values stay.
        pvp.CSEndFightRes response = Network.PackCodec.Deserialize<pvp.CSEndFightRes>(content);
        if (response != null && response.RetCode == 0)
        {
            MyPUBGEndFightStruct._defeatScore = response.defeat_score;
            MyPUBGEndFightStruct._totalScore = response.total_num;
            MyPUBGEndFightStruct._vectoryScore = response.victory_score;
        }
    }

    /// <summary>
    /// 是否胜利
    /// </summary>
    public static bool SuccessPUBG = false;

    /// <summary>
    /// 获取匹配数据.
    /// </summary>
    public void GetMatchData()
    {
        uint _cmd = 100084;
        pvp.CSMatchReq _req = new pvp.CSMatchReq();
        _req.match_type = 1;
        _req.rank_type = 500;
        // The reply is handled in OnGetMatchData, which appends to PUBGAiList.
        HttpUtility.Instance.HttpRequest(3, false, true, _cmd, _req, OnGetMatchData);
    }

    private void OnGetMatchData(uint cmd, byte[] content)
    {
        pvp.CSMatchRes _res = Network.PackCodec.Deserialize<pvp.CSMatchRes>(content);
        if (_res != null && _res.RetCode == 0)
        {
            // Type 1 fills PubgAiData from absolute values and type 2 from coefficient fields. Any
            // other type leaves PUBGAiList and IsPUBGCoeMatch untouched. New entries are appended,
            // and the list is not cleared here.
            switch ((int)_res.ai_data_type)
            {
                case 1://1-普通
                    IsPUBGCoeMatch = false;
                    for (int i = 0; i < _res.num_ai_data_list.Count; i++)
                    {
                        PubgAiData _pubgai = new PubgAiData();
                        _pubgai.name = _res.num_ai_data_list[i].name;
                        _pubgai.score = _res.num_ai_data_list[i].score;
                        _pubgai.hp = _res.num_ai_data_list[i].hp;
                        _pubgai.level = _res.num_ai_data_list[i].level;
                        _pubgai.defend = _res.num_ai_data_list[i].defend;
                        _pubgai.enemy_ID = _res.num_ai_data_list[i].enemy_ID;
                        _pubgai.ai_ID = _res.num_ai_data_list[i].ai_ID;
                        _pubgai.grenade_count = _res.num_ai_data_list[i].grenade_count;
                        _pubgai.rpg_count = _res.num_ai_data_list[i].rpg_count;
                        _pubgai.weapon_id = _res.num_ai_data_list[i].main_weapon.id;
                        _pubgai.hurt = _res.num_ai_data_list[i].main_weapon.hurt;
                        PUBGAiList.Add(_pubgai);
                    }
                    break;

                case 2://2-系数
                    IsPUBGCoeMatch = true;
                    for (int i = 0; i < _res.coe_ai_data_list.Count; i++)
                    {
                        PubgAiData _pubgai = new PubgAiData();
                        _pubgai.name = _res.coe_ai_data_list[i].name;
                        _pubgai.score = _res.coe_ai_data_list[i].score;
                        _pubgai.hp = _res.coe_ai_data_list[i].hp_coe;
                        _pubgai.level = _res.coe_ai_data_list[i].level;
                        _pubgai.defend = _res.coe_ai_data_list[i].defend_coe;
                        _pubgai.enemy_ID = _res.coe_ai_data_list[i].enemy_ID;
                        _pubgai.ai_ID = _res.coe_ai_data_list[i].ai_ID;
                        _pubgai.grenade_count = _res.coe_ai_data_list[i].grenade_count;
                        _pubgai.rpg_count = _res.coe_ai_data_list[i].rpg_count;
                        // Range(0, 100) returns 0 to 99, so values 50 to 99 pick the main weapon
                        // and 0 to 49 the deputy, an even split.
                        bool _selectType = UnityEngine.Random.Range(0, 100) >= 50 ? true : false;
                        _pubgai.weapon_id = _selectType == false ? _res.coe_ai_data_list[i].deputy_weapon.id : _res.coe_ai_data_list[i].main_weapon.id;
                        _pubgai.hurt = _selectType == false ? _res.coe_ai_data_list[i].deputy_weapon.hurt_coe : _res.coe_ai_data_list[i].main_weapon.hurt_coe;
                        PUBGAiList.Add(_pubgai);
                    }
                    break;

                default:
                    break;
            }
        }
        else
        {
            // -2 is passed when the reply could not be decoded; otherwise the server's RetCode is
            // passed.
            PopUiManager.GetInstance().ShowNetError(_res == null ? -2 : _res.RetCode);
        }
    }

    public static int PUBGEnemyBattle = 0;

    public static List<PubgAiData> PUBGAiList = new List<PubgAiData>();

    /// <summary>
    /// In coefficient matches, hp, defend and hurt hold the hp_coe, defend_coe and hurt_coe values
    /// instead of absolute ones; IsPUBGCoeMatch tells which kind is stored.
    /// </summary>
    public class PubgAiData
    {
        public string name = string.Empty;
        public ObscuredInt score = 0;
        public ObscuredDouble hp = 0;
        public ObscuredInt level = 0;
        public ObscuredDouble defend = 0;
        public ObscuredInt enemy_ID = 0;
        public ObscuredInt ai_ID = 0;
        public ObscuredInt grenade_count = 0;
        public ObscuredInt rpg_count = 0;
        public ObscuredInt weapon_id = 0;
        public ObscuredDouble hurt = 0;
    }

    private ObscuredInt m_pubgImgPosindex = 0;

    public ObscuredInt PUBGImgIndex
    {
        get { return m_pubgImgPosindex; }
        set { m_pubgImgPosindex = value; }
    }

    public int mPUBGRobotModel;

    private ObscuredBool m_inheritbool = false;

    public ObscuredBool PUBGInheritBool
    {
        get { return m_inheritbool; }
        set { m_inheritbool = value; }
    }

    private ObscuredInt m_gunType = 1;

    public ObscuredInt PUBGGunType
    {
        get { return m_gunType; }
        set { m_gunType = value; }
    }

    public struct PUBGLastSceneGun
    {
        public ObscuredInt m_GunId;
        public ObscuredInt m_GunStar;
    }

    /// <summary>
    /// Written by OnPUBGNextSceneWay with the weapon the player held when the next-scene board was
    /// shown.
    /// </summary>
    public PUBGLastSceneGun MyPubgLastGunstruct = new PUBGLastSceneGun();

    /// <summary>
    /// 二级菜单难度等级.
    /// </summary>
    private PUBGGrade m_PubgGrade;

    public PUBGGrade M_PUBGGrade
    {
        get { return m_PubgGrade; }
        set { m_PubgGrade = value; }
    }

    /// <summary>
    /// Members carry explicit values 1 to 5, so casts from int map onto those numbers.
    /// </summary>
    public enum PUBGGrade
    {
        SliverGrade = 1,
        GoldGrade = 2,
        PlatinumGrade = 3,
        DiamondGrade = 4,
        SuperiorGrade = 5
    }
}
