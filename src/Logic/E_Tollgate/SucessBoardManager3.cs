/*
 * Builds and runs the result panel for the bounty modes (Golden1 to Golden4). Start finds the
 * widgets, closes the countdowns and shows a reward count chosen by GoldenStatic.m_curModeType. It
 * then ends the level and updates a push point for the mode. After that it follows the same stats,
 * save, audio and report order as the endless board, reporting through levelRecordGolden. Nothing
 * here is delayed or animated.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SucessBoardManager3 : MonoBehaviour
{
    /// <summary>
    /// Widget references, resolved by path under GoldenSuccessImage in Start.
    /// </summary>
    Text m_coinValue;
    Text m_diamondValue;
    Text m_luckValue;
    Transform m_DiamondGroup;
    Transform m_GoldGroup;
    Transform m_LuckyGroup;
    Button m_returnChoose;
    void Start()
    {
        m_coinValue = this.transform.Find("GoldenSuccessImage/Grid/GoldGroup/GoldText").GetComponent<Text>();
        m_diamondValue = this.transform.Find("GoldenSuccessImage/Grid/DiamondGroup/DiamondText").GetComponent<Text>();
        m_luckValue = this.transform.Find("GoldenSuccessImage/Grid/LuckyGroup/LuckyText").GetComponent<Text>();
        m_returnChoose = this.transform.Find("GoldenSuccessImage/exit").GetComponent<Button>();
        m_DiamondGroup = this.transform.Find("GoldenSuccessImage/Grid/DiamondGroup");
        m_GoldGroup = this.transform.Find("GoldenSuccessImage/Grid/GoldGroup");
        m_LuckyGroup = this.transform.Find("GoldenSuccessImage/Grid/LuckyGroup");

        // All countdowns are closed before the results are filled in.
        CountDownCtrl.Instance.CloseAll();
        showMoney();
        showSucessBoard();

        PlayerDataManager.GetInstance().P_gameData.m_KillNum += (ObscuredInt)GameStatistics.GetKillEnemyCount();
        PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum += (ObscuredInt)GameStatistics.GetHitHeadCount();

        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum, GameStatistics.GetKillEnemyCount());
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_headShoot, GameStatistics.GetHitHeadCount());

        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        vp_GlobalEvent<bool>.Send(EventName.MUSICSTOP, true);
        AudioMusicManager.PlayEffectByID("BG_sucess", this.audio);

        DataReportManager.instance.levelRecordGolden(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 5);//悬红模式关卡学习报告
    }

    void showMoney()
    {
        // The luck value is always shown as 1.
        ObscuredInt luckNum = 1;
        m_luckValue.text = luckNum + string.Empty;

        ObscuredInt getNum = 0;
        // Both reward groups start hidden and the switch re-shows at most one. Golden3 and Golden4
        // leave both hidden, with getNum still 0.
        m_DiamondGroup.gameObject.SetActive(false);
        m_GoldGroup.gameObject.SetActive(false);
        switch(GoldenStatic.m_curModeType) {
            case EN_MODETYPE.E_Golden1:
                m_GoldGroup.gameObject.SetActive(true);
                // Golden1 shows the drop count for item type 99999, and Golden2 the count for item
                // type 8888.
                getNum = DropItemDataManger.Instance.GetDropRealItemNumByType(99999);
                break;
            case EN_MODETYPE.E_Golden2:
                m_DiamondGroup.gameObject.SetActive(true);
                getNum = DropItemDataManger.Instance.GetDropRealItemNumByType(8888);
                break;
            case EN_MODETYPE.E_Golden3:
                break;
            case EN_MODETYPE.E_Golden4:
                break;
        }
        // Both texts get the same count, but only the group left visible shows it.
        m_coinValue.text = getNum.ToString();
        m_diamondValue.text = getNum.ToString();
    }

    void showSucessBoard()
    {
        LevelEnd();
    }

    void LevelEnd()
    {
        // GoldenLevelEnd runs before the mode is checked for the push point.
        GlobalLevelData.Instance.GoldenLevelEnd();

        //竞核推广，小蓝点更新
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1)
        {
            // The push key depends on the mode, and its value is the unlock level of ModeGroup[1]
            // as a string. Golden4 sends no push.
            PushManager.Instance.PushPoint("bounty1Push", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden2)
        {
            PushManager.Instance.PushPoint("bounty2Push", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden3)
        {
            PushManager.Instance.PushPoint("bounty3Push", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden4)
        {
        }
    }

    void showTitleEffect()
    {
    }

    void EnableButton()
    {
        // Makes the exit button usable.
        m_returnChoose.interactable = true;
    }

    public void ExitButton()
    {
    }

    public void repeatButton()
    {
    }
}
