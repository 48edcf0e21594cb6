/*
 * Runs the end-of-battle and pause-menu buttons: retry the level, give up, go home, finish, or
 * leave because of an event. Each path first sets the static isPass flag and then, depending on
 * the current game mode, records a DataReportManager event. Most paths then call ReturnMainMenu,
 * which resets statistics, points the loading scene at the menu, resumes the game and calls
 * GuideFinish. GuideFinish reads isPass, so every caller must set the flag before it runs. Awake
 * registers two global event handlers that OnDestroy removes, and OnEnable shows the level's
 * energy cost.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class RsetScene : MonoBehaviour
{
    /// <summary>
    /// Static, so it holds its value beyond this component; each exit path sets it and GuideFinish
    /// passes it to the guide system as the pass result.
    /// </summary>
    public static bool isPass;

    /// <summary>
    /// Event name that DirectorReturn listens for; public so senders can use the same string.
    /// </summary>
    public static string DIRECTORYBACK = "DirectoryBack";

    private Transform m_energyGo;

    private Transform m_onceImage;

    private Text m_needEnergyText;

    void Awake()
    {
        // Looks the children up by name; if either is missing, the field stays null and OnEnable
        // skips the energy display.
        m_energyGo  = transform.Find("Energy");
        m_onceImage = transform.Find("OnceImage");
        if (m_energyGo != null )
        {
            // Needs a child named Text under Energy that carries a Text component.
            m_needEnergyText = m_energyGo.Find("Text").GetComponent<Text>();
        }
        // Paired with the Unregister calls in OnDestroy, so the global event system does not keep
        // calling handlers on a destroyed component.
        vp_GlobalEvent.Register(EventName.NEXT_LEVEL, nextLevel);
        vp_GlobalEvent.Register(DIRECTORYBACK, DirectorReturn);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.NEXT_LEVEL, nextLevel);
        vp_GlobalEvent.Unregister(DIRECTORYBACK, DirectorReturn);
    }

    /// <summary>
    /// Handler for NEXT_LEVEL: reports a pass to the guide but does not load another scene.
    /// </summary>
    public void nextLevel()
    {
        isPass = true;
        GuideFinish();
    }

    void OnEnable()
    {
        // Runs every time the panel is enabled, so the cost is read again for the current
        // levelNum; Awake has already run, so the fields are set.
        if (m_energyGo != null && m_onceImage != null)
        {
            ShowNeedEnergy();
        }
    }

    void ShowNeedEnergy()
    {
        // Reads the "energy" value of the adventure level id that matches levelNum; -1 means the
        // level has no cost.
        int _tmpEnergy = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(GlobalLevelData.Instance.levelNum), "energy");
        // With no cost, the energy row is hidden and OnceImage moves to its parent's origin;
        // otherwise a cost of 5 shows as "-5".
        if (_tmpEnergy == -1)
        {
            m_onceImage.transform.localPosition       = Vector3.zero;
            m_energyGo.gameObject.SetActive(false);
        }
        else
        {
            m_needEnergyText.text = string.Format("-{0}", _tmpEnergy);
        }
    }

    /// <summary>
    /// Retry: reports DATA_REDEFINE, clears statistics and loads the "loading" scene without
    /// setting m_nextScene, unlike ReturnMainMenu.
    /// </summary>
    public void ReSetScene()
    {
        isPass = false;
        DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_REDEFINE);
        GameStatistics.ResetData();
        int _tmpEnergy = 0;
        if (GlobalLevelData.Instance.IsStory())
        {
            _tmpEnergy = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(GlobalLevelData.Instance.levelNum), "energy");
            _tmpEnergy = _tmpEnergy != -1 ? _tmpEnergy : 0;
        }
        GlobalLevelData.Instance.SetModeType(GlobalLevelData.Instance.CurModeType);
        Application.LoadLevel("loading");
        PauseGameManager.Instance().ResumeGame();
        // isPass is false here, so on story levels the guide is told the level was not passed.
        GuideFinish();
    }

    /// <summary>
    /// Give up: the report depends on the mode. PvpAsyn sends FAIL_DEAD with both combat powers,
    /// Pvp sends nothing, Pung sends DATA_BACK, and the default branch covers the rest.
    /// </summary>
    public void ReturnChoose()
    {
        isPass = false;
        switch (GlobalLevelData.Instance.CurModeType)
        {
            case EN_MODETYPE.E_PvpAsyn:
            {
                DataReportManager.instance.BaseLevel(DataReportManager.EN_LEVELFAIL.FAIL_DEAD,
                                                     BaseData.Instance.AttackerInfo.m_combatPower,
                                                     BaseData.Instance.DefenderInfo.m_combatPower,
                                                     (int)BaseData.Instance.BattleType);
                break;
            }
            case EN_MODETYPE.E_Pve:
            {
                DataReportManager.instance.levelRecordPve(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_GAVEUP);
                break;
            }
            case EN_MODETYPE.E_Pvp:
                break;
            case EN_MODETYPE.E_Pung:
            {
                DataReportManager.instance.levelRecordPUBG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_BACK);
                break;
            }
            default:
            {
                // Any mode that is not Adventure, Infinite or golden sends no report but still
                // returns to the menu.
                if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
                {
                    DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_GAVEUP);
                }
                else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
                {
                    DataReportManager.instance.levelRecordInfinite(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_GAVEUP);
                }
                else if (GlobalLevelData.Instance.IsGolden())
                {
                    DataReportManager.instance.levelRecordGolden(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_GAVEUP);
                }
                break;
            }
        }
        ReturnMainMenu();
    }

    /// <summary>
    /// Same shape as ReturnChoose, but it reports FAIL_HOME (DATA_HOME for Pung), and PvpAsyn sends
    /// no report.
    /// </summary>
    public void EndReturnChoose()
    {
        isPass = false;
        switch (GlobalLevelData.Instance.CurModeType)
        {
            case EN_MODETYPE.E_PvpAsyn:
            {
                break;
            }
            case EN_MODETYPE.E_Pve:
            {
                DataReportManager.instance.levelRecordPve(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_HOME);
                break;
            }
            case EN_MODETYPE.E_Pvp:
                break;
            case EN_MODETYPE.E_Pung:
            {
                DataReportManager.instance.levelRecordPUBG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_HOME);
                break;
            }
            default:
            {
                if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
                {
                    DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_HOME);
                }
                else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
                {
                    DataReportManager.instance.levelRecordInfinite(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_HOME);
                }
                else if (GlobalLevelData.Instance.IsGolden())
                {
                    DataReportManager.instance.levelRecordGolden(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_HOME);
                }
            
                break;
            }
        }

        ReturnMainMenu();
    }

    /// <summary>
    /// Success exit: isPass is true, so GuideFinish inside ReturnMainMenu reports a pass for story
    /// levels. BossChallenge gets its own report only on this path.
    /// </summary>
    public void SucessReturnChoose()
    {
        isPass = true;
        switch (GlobalLevelData.Instance.CurModeType)
        {
            case EN_MODETYPE.E_PvpAsyn:
            {
                break;
            }
            case EN_MODETYPE.E_Pve:
            {
                DataReportManager.instance.levelRecordPve(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_FINALRESULTS);
                break;
            }
            case EN_MODETYPE.E_Pvp:
                break;
            case EN_MODETYPE.E_Pung:
            {
                DataReportManager.instance.levelRecordPUBG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_END);
                break;
            }
            case EN_MODETYPE.E_BossChallenge:
            {
                DataReportManager.instance.levelRecordBCLG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_FINALRESULTS);
                break;
            }
            default:
            {
                if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
                {
                    // For Adventure, two guide events are sent and a LevelAction is logged for
                    // nextLevelNum before the menu loads.
                    vp_GlobalEvent<int>.Send("GUIDE_FINISH", 56);
                    vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "exitButtonFirst");
                    DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_FINALRESULTS);
                    DataReportManager.instance.LevelAction(GlobalLevelData.Instance.nextLevelNum, 0);
                }
                else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
                {
                    DataReportManager.instance.levelRecordInfinite(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_FINALRESULTS);
                }
                else if (GlobalLevelData.Instance.IsGolden())
                {
                    DataReportManager.instance.levelRecordGolden(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_FINALRESULTS);
                }
                break;
            }
        }
        ReturnMainMenu();
    }

    /// <summary>
    /// Leave from pause: this first clears the audio pause flag and restores the effects. The mode
    /// checks then run in order, and only the first match acts.
    /// </summary>
    public void PauseReturnChoose()
    {
        isPass = false;
        AudioMusicManager.isPause = false;
        AudioMusicManager.RecoverAllEffect();

        if (GlobalLevelData.Instance.IsStory())
        {
            DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_HOME);
            ReturnMainMenu();
        }
        else if (GlobalLevelData.Instance.IsInfinite())
        {
            DataReportManager.instance.levelRecordInfinite(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_HOME);
            PauseGameManager.Instance().ResumeGame();
            vp_GlobalEvent.Send(EventName.ENDLESS_BOARD);
        }
        else if (GlobalLevelData.Instance.IsGolden())
        {
            DataReportManager.instance.levelRecordGolden(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_HOME);
            PauseGameManager.Instance().ResumeGame();
            vp_GlobalEvent.Send(EventName.GOLDEN_BOARD);
        }
        else if (GlobalLevelData.Instance.IsBase())
        {
            vp_GlobalEvent.Send(EventName.END_PVP_BOARD);
        }
        else if (GlobalLevelData.Instance.IsPve())
        {
            DataReportManager.instance.levelRecordPve(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_HOME);
            // ReturnMainMenu resumes the game again, so on this path ResumeGame runs twice.
            PauseGameManager.Instance().ResumeGame();
            ReturnMainMenu();
        }
        else if (GlobalLevelData.Instance.IsPUBG())
        {
            DataReportManager.instance.levelRecordPUBG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELDATA.DATA_HOME);
            PauseGameManager.Instance().ResumeGame();
            // Closes the PUBG battle as failed and zeroes its scene index and kill and death
            // counters before leaving.
            PUBGDataMag.Instance.FailBattle();
            PUBGDataMag.Instance.PUBGSceneIndex = 0;
            PUBGDataMag.PUBGEnemyBattle = 0;
            PUBGDataMag.Instance.TotalEnemyDieNum = 0;
            PUBGDataMag.Instance.TotalDieNum = 0;
            GameModeManager.Instance.GameEnd();
            ReturnMainMenu();
        }
        else if (GlobalLevelData.Instance.IsPvp())
        {
            GameModeManager.Instance.GameEnd();
            // Ends the mode and sends PVP_OVER with false and 1 before leaving.
            vp_GlobalEvent<ObscuredBool, ObscuredInt>.Send(EventName.PVP_OVER, false, 1);
            ReturnMainMenu();
        }
        else if (GlobalLevelData.Instance.IsBossCLG())
        {
            DataReportManager.instance.levelRecordBCLG(GlobalLevelData.Instance.GetCurrentSelectLevelName(), (int)DataReportManager.EN_LEVELFAIL.FAIL_HOME);
            GameModeManager.Instance.GameEnd();
            ReturnMainMenu();
        }
    }

    /// <summary>
    /// Handler for DIRECTORYBACK: counts as not passed and returns to the menu.
    /// </summary>
    public void DirectorReturn()
    {
        isPass = false;
        ReturnMainMenu();
    }

    /// <summary>
    /// Order matters: m_nextScene is set before "loading" is loaded, and GuideFinish runs last so
    /// it sees the isPass value that the caller set.
    /// </summary>
    private void ReturnMainMenu()
    {
        GameStatistics.ResetData();
        GlobalLevelData.Instance.m_nextScene = "MenuScene";
        // Only this path sets the exit-from-battle flag; ReturnWeaponIntensify does not.
        GlobalData.m_isExitFormBattle = true;
        Application.LoadLevel("loading");
        PauseGameManager.Instance().ResumeGame();
        AudioMusicManager.ClearPool();
        PlayerDataManager.GetInstance().BattleOver();
        GuideFinish();
    }

    /// <summary>
    /// A lighter return to the menu: it does not touch isPass, the exit flag, the audio pool,
    /// BattleOver or the guide.
    /// </summary>
    public void ReturnWeaponIntensify()
    {
        GameStatistics.ResetData();
        GlobalLevelData.Instance.m_nextScene = "MenuScene";
        Application.LoadLevel("loading");
        PauseGameManager.Instance().ResumeGame();
    }

    /// <summary>
    /// Only story levels notify the guide, and they also set EnterChoose.m_isBattle; other modes do
    /// nothing here.
    /// </summary>
    private void GuideFinish()
    {
        if (GlobalLevelData.Instance.IsStory())
        {
            EnterChoose.m_isBattle = true;
            GuideSystem.Instance().GuideLevelPass(isPass);
        }
    }
}
