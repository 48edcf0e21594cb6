/*
 * Runs the PVP loading screen. Awake picks one of two layouts from the PVP kind: an
 * attacker-versus-defender panel, or blue and red team slots sized by the PVP type. Start fills
 * that layout from the match data, frees unused assets and starts StartLoading. StartLoading keeps
 * the screen up for at least three seconds and loads the enemy set for play scenes. It then loads
 * the next scene with activation held back, refreshing a random tip at most every 2.5 s. Focus and
 * pause events reopen or close the SDK loading view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Loading_PVP : MonoBehaviour
{
    private float time;
    private int nowFram;
    private AsyncOperation async;
    private AudioSource m_Audio;
    private Text _tips;
    private int m_first;
    private int m_defenderUID;
    private Text m_attackerName;
    private Text m_attackerCombatPower;
    private Image m_attackerDivision;
    private Text m_defenderName;
    private Text m_defenderCombatPower;
    private Image m_defenderDivision;
    private GameObject m_basePanel;
    private GameObject m_pvpPanel;

    private List<LoadingpvpUserInfoItem> m_BluepaneList = new List<LoadingpvpUserInfoItem>();
    private List<LoadingpvpUserInfoItem> m_RedaneList = new List<LoadingpvpUserInfoItem>();
    void Awake()
    {
        m_basePanel = transform.Find("Panel").gameObject;
        m_pvpPanel = transform.Find("PanelPVP").gameObject;

        // The Base kind uses the two-player panel. Its Text and Image references exist only in
        // this branch, which GetInfo relies on.
        if (PvpManager.Instance.CurPvpKind == PvpManager.PVP_KIND.Base)
        {
            m_pvpPanel.SetActive(false);
            m_basePanel.SetActive(true);

            m_attackerName = transform.Find("Panel/AttackerImage/AttackerPanel/Name").GetComponent<Text>();
            m_attackerCombatPower = transform.Find("Panel/AttackerImage/AttackerPanel/CombatPower").GetComponent<Text>();
            m_attackerDivision = transform.Find("Panel/AttackerImage/AttackerPanel/DivisionImage").GetComponent<Image>();

            m_defenderName = transform.Find("Panel/DefenderImage/DefenderPanel/Name").GetComponent<Text>();
            m_defenderCombatPower = transform.Find("Panel/DefenderImage/DefenderPanel/CombatPower").GetComponent<Text>();
            m_defenderDivision = transform.Find("Panel/DefenderImage/DefenderPanel/DivisionImage").GetComponent<Image>();
        }
        else if (PvpManager.Instance.CurPvpKind == PvpManager.PVP_KIND.PVP)
        {
            m_pvpPanel.SetActive(true);
            m_basePanel.SetActive(false);

            LoadingpvpUserInfoItem tempItem = null;
            // Activates the first N slots per side, where N is the int value of CurPvpType. A
            // value of 3 turns on BluePanel1 to 3 and RedPanel1 to 3.
            for (int i = 1; i < (int)PvpManager.CurPvpType + 1; i++)
            {
                tempItem = transform.Find("PanelPVP/BlueImage/BluePanel" + i).GetComponent<LoadingpvpUserInfoItem>();
                tempItem.gameObject.SetActive(true);
                m_BluepaneList.Add(tempItem);
                tempItem = transform.Find("PanelPVP/RedImage/RedPanel" + i).GetComponent<LoadingpvpUserInfoItem>();
                tempItem.gameObject.SetActive(true);
                m_RedaneList.Add(tempItem);
            }
        }
    }

    // Use this for initialization
    void Start()
    {

        GetInfo();

        PauseGameManager.Instance().ResumeGame();
        time = 0;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        _tips = transform.Find("TextTip").GetComponent<Text>();


        m_first = 0;

        SdkManager.GetInstance().openGameLoading();
        StartCoroutine(StartLoading());
    }

    private void GetInfo()
    {
        if (PvpManager.Instance.CurPvpKind == PvpManager.PVP_KIND.Base)
        {
            // A division is derived from each player's score and then shown as a logo sprite.
            int attackerDivison = PVP_PublicMethod.GetDivision(BaseData.Instance.AttackerInfo.m_score);
            int defenderDivison = PVP_PublicMethod.GetDivision(BaseData.Instance.DefenderInfo.m_score);

            m_attackerName.text = BaseData.Instance.AttackerInfo.m_name;
            m_attackerCombatPower.text = BaseData.Instance.AttackerInfo.m_combatPower.ToString();
            m_attackerDivision.sprite = PVP_PublicMethod.GetDivisionLogo(attackerDivison);

            m_defenderName.text = BaseData.Instance.DefenderInfo.m_name;
            m_defenderCombatPower.text = BaseData.Instance.DefenderInfo.m_combatPower.ToString();
            m_defenderDivision.sprite = PVP_PublicMethod.GetDivisionLogo(defenderDivison);
        }
        else if (PvpManager.Instance.CurPvpKind == PvpManager.PVP_KIND.PVP)
        {
            UpdateUserInfo();
        }
    }

    private void UpdateUserInfo()
    {
        int blueIndex = 0;
        int redIndex = 0;
        // Walks all fighters in list order. Player-team members fill blue slots in turn and all
        // others fill red slots. Each side needs at least as many activated slots as members.
        for (int i = 0; i < PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam].Count; i++)
        {
            if (PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam][i].m_team == EnemyModel.E_TEAM.Player)
            {
                m_BluepaneList[blueIndex++].ShowUpdate(PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam][i].m_name,
                    PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam][i].m_score,
                    PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam][i].m_weaponID);
            }
            else
            {
                m_RedaneList[redIndex++].ShowUpdate(PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam][i].m_name,
                    PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam][i].m_score,
                    PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam][i].m_weaponID);
            }
        }
    }

    void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    private IEnumerator StartLoading()
    {
        SetTimeAndWords();

        // The screen stays up at least three seconds before any loading begins.
        yield return new WaitForSeconds(3f);

        if (GlobalLevelData.Instance.m_nextScene.IndexOf("PlayScene_") >= 0)
        {
            // PVP levels always load enemy set 1.
            int idx = 1;
            ResoucesLoading.Instance.LoadEnemy(idx);

            while (ResoucesLoading.Instance.Loaded != 1)
            {
                time = SetTimeAndWords();
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            SetTimeAndWords();
        }

        // Activation is held back, and Unity then stops progress at 0.9, so this loop waits for
        // that point.
        async = Application.LoadLevelAsync(GlobalLevelData.Instance.m_nextScene);
        async.allowSceneActivation = false;
        while (!async.isDone && async.progress < 0.9f)
        {
            time = SetTimeAndWords();
            yield return new WaitForEndOfFrame();
        }

        float progress = 0.9f;
        // Adds frame time from 0.9 to 0.99, about 0.09 s at 60 fps, before activating the scene.
        while (!async.isDone && progress < 0.99f)
        {
            progress += Time.deltaTime;
            time = SetTimeAndWords();
            yield return new WaitForEndOfFrame();
        }

        GlobalData.m_firtloading = false;
        async.allowSceneActivation = true;
        yield return async;
    }

    private float SetTimeAndWords()
    {
        // time is 0 only before the first tip, so the first call always shows one. Afterwards a
        // new tip appears once 2.5 s have passed.
        if (time == 0 || Time.time - time > 2.5f)
        {
            SetWords();

            time = Time.time;
        }

        return time;
    }

    private void SetWords()
    {
        int randomNum = UnityEngine.Random.Range(0, tips_pvp.Instance().num());
        // The index always ranges over tips_pvp's count. Only the column name depends on whether
        // the mode is PVP.
        string filename = GlobalLevelData.Instance.IsPvp() ? "tips_pvp" : "tips_word";

        _tips.text = tips_pvp.Instance().get(randomNum, filename);
    }

    private bool m_isFocus;
    /// <summary>
    /// Regaining focus reopens the SDK loading view that OnApplicationPause closes.
    /// </summary>
    void OnApplicationFocus(bool isFocus) {
        if (isFocus && !m_isFocus)
        {
            m_isFocus = isFocus;
            SdkManager.GetInstance().openGameLoading();
        }
        m_isFocus = false;
    }

    void OnApplicationPause() {
        m_isFocus = false;
        SdkManager.GetInstance().closeGameLoading();
    }
}
