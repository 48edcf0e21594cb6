/*
 * Builds and runs another bounty-mode result panel. Start finds the widgets, closes the countdowns
 * and shows the type-99999 drop count plus that count divided by 100. Both amounts are credited to
 * the player. It then runs the same level-end push logic, stats update, save, audio switch and a
 * levelRecord report. SetCatDog is public and can be called separately to show and save the event
 * score.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SucessBoardManager4 : MonoBehaviour
{
    Text m_coinValue;
    Text m_diamondValue;
    Text m_luckValue;
    Button m_returnChoose;
    /// <summary>
    /// Only assigned once SetCatDog runs.
    /// </summary>
    Text m_curScore; //总积分值
    void Start()
    {
        m_coinValue = this.transform.Find("GoldenSuccessImage/GoldGroup/GoldText").GetComponent<Text>();
        m_diamondValue = this.transform.Find("GoldenSuccessImage/DiamondGroup/DiamondText").GetComponent<Text>();
        m_luckValue = this.transform.Find("GoldenSuccessImage/LuckyGroup/LuckyText").GetComponent<Text>();
        m_returnChoose = this.transform.Find("GoldenSuccessImage/exit").GetComponent<Button>();

        CountDownCtrl.Instance.CloseAll();
        // showMoney credits the rewards before the stats update and SaveGameData further down.
        showMoney();
        showSucessBoard();

        PlayerDataManager.GetInstance().P_gameData.m_KillNum += (ObscuredInt)GameStatistics.GetKillEnemyCount();
        PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum += (ObscuredInt)GameStatistics.GetHitHeadCount();

        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum, GameStatistics.GetKillEnemyCount());
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_headShoot, GameStatistics.GetHitHeadCount());
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);

        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, true);
        AudioMusicManager.PlayEffectByID("BG_sucess", this.audio);

        DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 5, 0);//悬红模式关卡学习报告
    }

    void showMoney()
    {
        ObscuredInt luckNum = 1;
        m_luckValue.text = luckNum + string.Empty;

        ObscuredInt getNum = DropItemDataManger.Instance.GetDropRealItemNumByType(99999);
        // The second value uses integer division by 100. For example, 250 gives 2 and 99 gives 0.
        ObscuredInt getNum2 = (ObscuredInt)((int)getNum / 100);

        m_coinValue.text = getNum.ToString();
        m_diamondValue.text = getNum2.ToString();

        // Both shown amounts are credited: the quotient through DiamondsChange and the full count
        // through MoneyChange.
        PlayerDataManager.GetInstance().DiamondsChange(getNum2);
        PlayerDataManager.GetInstance().MoneyChange(getNum);
    }

    void showSucessBoard()
    {
        LevelEnd();
    }

    void LevelEnd()
    {
        // Same push logic as the other bounty board: the key depends on the mode, the value is the
        // ModeGroup[1] unlock level, and Golden4 sends nothing.
        GlobalLevelData.Instance.GoldenLevelEnd();

        //竞核推广，小蓝点更新
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1) {
            PushManager.Instance.PushPoint("bounty1Push", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden2) {
            PushManager.Instance.PushPoint("bounty2Push", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden3) {
            PushManager.Instance.PushPoint("bounty3Push", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden4) {
        }
    }

    void showTitleEffect()
    {
    }

    void EnableButton()
    {
        m_returnChoose.interactable = true;
    }

    public void ExitButton()
    {
    }

    public void repeatButton()
    {
    }

#region 设置狗叫声分数（暂时）
    public void SetCatDog() {
        // The score text is looked up here rather than in Start.
        m_curScore = this.transform.Find("GoldenSuccessImage/ScorePanel/CurrentScore").GetComponent<Text>();
        // If the big-battle event is open, the current score is shown. Otherwise a fixed message
        // replaces it.
        if (PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveBigBattle).IsInOpen())
        {
            m_curScore.text = "当前得分：" + GameStatistics.GetCatDogScore();
        }
        else
        {
            m_curScore.text = "活动未开启";
        }

        // The score is saved whether or not the event is open.
        SaveManager.Instance.SaveCatDogScore((ObscuredInt)GameStatistics.GetCatDogScore());
    }

    void OnDestory()
    {
    }
#endregion
}
