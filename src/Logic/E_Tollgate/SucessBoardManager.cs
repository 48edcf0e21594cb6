using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SucessBoardManager : MonoBehaviour
{
    Text m_coinValue;
    Text m_expValue;
    GameObject[] m_stars = new GameObject[3];

    void Start()
    {
        m_coinValue = this.transform.Find("passImg/goldImg/coin_value").GetComponent<Text>();
        m_expValue = this.transform.Find("passImg/expImg/exp_value").GetComponent<Text>();
        for (int i = 0; i < m_stars.Length; i++)
        {
            m_stars[i] = this.transform.Find("starBoard/star_" + (i + 1)).gameObject;
        }

        showMoney();
        LevelEnd();

        PlayerDataManager.GetInstance().P_gameData.m_KillNum += (ObscuredInt)GameStatistics.GetKillEnemyCount();
        PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum += (ObscuredInt)GameStatistics.GetHitHeadCount();

        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum, GameStatistics.GetKillEnemyCount());
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_headShoot, GameStatistics.GetHitHeadCount());

        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, true);
        AudioMusicManager.PlayEffectByID("BG_sucess", this.audio);
    }

    void showMoney()
    {
        int levelNum = GlobalLevelData.Instance.levelNum;
        ObscuredInt coin = (ObscuredInt)(int)MissionInfo.GetMissonAward(levelNum, 1);
        ObscuredFloat exp = MissionInfo.GetMissonAward(levelNum, 2);
        m_coinValue.text = coin.ToString();
        m_expValue.text = exp.ToString();

        PlayerDataManager.GetInstance().MoneyChange(coin);
        PlayerDataManager.GetInstance().AddExp(exp);
    }

    //按本关三个目标的完成情况计星, 保存最好的星数和通关状态, 并解锁下一关
    void LevelEnd()
    {
        int levelNum = GlobalLevelData.Instance.levelNum;
        int star = CountStar(levelNum);
        SaveManager.Instance.saveLevelStar(levelNum, Mathf.Max(star, SaveManager.Instance.loadLevelStar()[levelNum - 1]));
        SaveManager.Instance.saveLevelStatus(levelNum, (int)GameDefine.EN_LevelStatus.EN_Passed);

        int nextLevel = GlobalLevelData.Instance.nextLevelNum;
        if (SaveManager.Instance.loadLevelStatusForLevel(nextLevel) == (int)GameDefine.EN_LevelStatus.EN_Locking)
        {
            SaveManager.Instance.saveLevelStatus(nextLevel, (int)GameDefine.EN_LevelStatus.EN_Unlock);
        }
        SaveManager.addSuccessNum();
    }

    int CountStar(int levelNum)
    {
        //胜利即消灭了所有敌人; 游戏结束, 血条记下剩余血量, 计时记下用时
        GameStatistics.SetKillAllEnemy();
        vp_GlobalEvent.Send(EventName.GAME_END);
        vp_GlobalEvent.Send(EventName.SETPLAYERHP);
        int star = 0;
        for (int i = 0; i < m_stars.Length; i++)
        {
            int missionType = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "obj_" + (i + 1) + "_type");
            float missionValue = level.Instance().getFloatById(GlobalLevelData.GetAdventrureLevelId(levelNum), "obj_" + (i + 1) + "_param");
            bool finish = MissionInfo.isFinishMission(missionType, missionValue);
            m_stars[i].SetActive(finish);
            star += finish ? 1 : 0;
        }
        return star;
    }
}
