/*
 * Drives the PVE end-of-match screen: first an end board showing success or failure, then a
 * victory board with per-player rows and the rewards earned. Enabling the object hooks up the quit
 * button and the END_PVE_SHOW listener, and runs Refresh at once, which fills the player rows and
 * grants the rewards. The event then calls Init, which picks the success or fail panel and starts
 * a two-second real-time countdown. Update checks that countdown and then swaps to the victory
 * board.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Pve_victoryBoard : MonoBehaviour
{
    private Image m_checkpoint;
    private Image m_difficulty;
    private Button m_QuitButton;
    private GameObject m_success;
    private GameObject m_fail;
    private GridLayoutGroup m_playerGrid;
    private List<PveVictoryPlayerItme> m_playerItme;
    private List<RobotData> PlayerTeam;
    /// <summary>
    /// One entry per boss, at indexes 0 to 2; every player row reads these same arrays.
    /// </summary>
    private ObscuredString[] m_itemID = new ObscuredString[3];
    private ObscuredInt[] m_itemNum = new ObscuredInt[3];
    private ObscuredBool m_startCount = false;
    private ObscuredFloat m_countTime = 0.0f;
    private GameObject m_victoryBoard;
    private GameObject m_endBoard;

    private void Awake()
    {
        this.m_QuitButton = base.transform.Find("VictoryBoard/QuitButton").GetComponent(typeof(Button)) as Button;
        this.m_difficulty = base.transform.Find("VictoryBoard/difficulty").GetComponent(typeof(Image)) as Image;
        this.m_checkpoint = base.transform.Find("VictoryBoard/checkpoint").GetComponent(typeof(Image)) as Image;
        this.m_playerGrid = base.transform.Find("VictoryBoard/playerGrid").GetComponent(typeof(GridLayoutGroup)) as GridLayoutGroup;
        this.m_playerItme = new List<PveVictoryPlayerItme>();
        for (int i = 0; i < 3; i++)
        {
            PveVictoryPlayerItme item = this.m_playerGrid.transform.Find(string.Format("playerItme{0}", i)).GetComponent(typeof(PveVictoryPlayerItme)) as PveVictoryPlayerItme;
            this.m_playerItme.Add(item);
        }
        this.m_endBoard = base.transform.Find("EndBoard").gameObject;
        this.m_victoryBoard = base.transform.Find("VictoryBoard").gameObject;
        this.m_success = base.transform.Find("EndBoard/Success").gameObject;
        this.m_fail = base.transform.Find("EndBoard/Fail").gameObject;
    }

    /// <summary>
    /// Called by END_PVE_SHOW; the flag chooses which end panel is visible, and the timestamp marks
    /// the start of Update's two-second wait.
    /// </summary>
    private void Init(ObscuredBool _isVictory)
    {
        // Re-runs the child lookups when the button reference is not cached, so the panels below
        // are set before use.
        if (null == this.m_QuitButton)
        {
            this.Awake();
        }
        this.m_success.SetActive((bool) _isVictory);
        this.m_fail.SetActive(!((bool) _isVictory));
        this.m_startCount = true;
        this.m_countTime = Time.realtimeSinceStartup;
    }

    private void OfferingPrizes()
    {
        for (int i = 0; i < 3; i++)
        {
            // Boss i+1 counts as reached at a wave index of 2, 4 or 6; with a wave index of 5 the
            // first two drops are granted and the third is not.
            if (PveManager.PveWaveIndex >= (i + 1) * 2)
            {
                PveManager.Instance.AddDebris(int.Parse(((string) this.m_itemID[i])), this.m_itemNum[i]);
            }
        }
        PveManager.Instance.SetProgress(PveManager.PveWaveIndex);
    }

    private void OnDisable()
    {
        this.m_QuitButton.onClick.RemoveAllListeners();
        vp_GlobalEvent<ObscuredBool>.Unregister(EventName.END_PVE_SHOW, new vp_GlobalCallback<ObscuredBool>(this.Init));
    }

    private void OnEnable()
    {
        this.m_QuitButton.onClick.AddListener(new UnityAction(this.ResponseQuitButton));
        vp_GlobalEvent<ObscuredBool>.Register(EventName.END_PVE_SHOW, new vp_GlobalCallback<ObscuredBool>(this.Init));
        // Refresh, and with it the prize grant in OfferingPrizes, runs on every enable of this
        // object.
        this.Refresh();
    }

    private void Refresh()
    {
        this.PlayerTeam = PveManager.Instance.PlayerTeam;
        for (int i = 0; i < 3; i++)
        {
            // All three slots take the same debris ID; only the counts differ, read from the
            // boss_1_drop to boss_3_drop fields of the current mode.
            this.m_itemID[i] = PveManager.Instance.WpnDebrisInfo.m_debrisId;
            this.m_itemNum[i] = pve_level_mode.Instance().getIntById(PveManager.Instance.GetModeId(), string.Format("boss_{0}_drop", i + 1));
        }
        // Finds the top score starting from 0; every row matching it gets the MVP flag, so tied
        // players all get it, and if all scores are 0 every row does.
        int num = 0;
        for (int j = 0; j < PveManager.Instance.PlayerTeam.Count; j++)
        {
            int score = PveManager.Instance.PlayerTeam[j].m_score;
            if (score > num)
            {
                num = score;
            }
        }
        for (int k = 0; k < 3; k++)
        {
            if (num == this.PlayerTeam[k].m_score)
            {
                this.m_playerItme[k].Refresh(this.PlayerTeam[k], this.m_itemID, this.m_itemNum, true);
            }
            else
            {
                this.m_playerItme[k].Refresh(this.PlayerTeam[k], this.m_itemID, this.m_itemNum, false);
            }
        }
        this.OfferingPrizes();
        // The current checkpoint and difficulty values select the numbered sprite names for the
        // two header images.
        this.m_checkpoint.sprite = IconManager.Instance.GetSpriteByImgName(string.Format("PVE/PVEV_model{0}", (int) PveManager.Instance.m_CurCheckpoint));
        this.m_difficulty.sprite = IconManager.Instance.GetSpriteByImgName(string.Format("PVE/PVEV_diff{0}", (int) PveManager.Instance.m_CurDifficulty));
    }

    private void ResponseQuitButton()
    {
        // Resets battle statistics, routes the loading scene on to the menu, and un-pauses the
        // game before leaving.
        GameStatistics.ResetData();
        GlobalLevelData.Instance.m_nextScene = "MenuScene";
        GlobalData.m_isExitFormBattle = true;
        Application.LoadLevel("loading");
        PauseGameManager.Instance().ResumeGame();
        AudioMusicManager.ClearPool();
        PlayerDataManager.GetInstance().BattleOver();
    }

    private void Update()
    {
        if (this.m_startCount)
        {
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            // realtimeSinceStartup is not scaled by Time.timeScale, so the two-second delay still
            // elapses while the game is paused.
            if ((realtimeSinceStartup - 2f) >= this.m_countTime)
            {
                this.m_startCount = false;
                this.m_countTime = 0f;
                this.m_endBoard.SetActive(false);
                this.m_victoryBoard.SetActive(true);
            }
        }
    }
}
