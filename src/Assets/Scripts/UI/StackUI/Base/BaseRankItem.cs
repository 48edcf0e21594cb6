/*
 * Shows one row of the rob list or the defense log and starts a rob or revenge battle from it.
 * RefreshData stores the row's ids and flags, then calls RefreshResult to choose what to display.
 * Attack rows get a rob button. Defense rows get a defense-success mark, a revenge button or a
 * revenged mark. Rob sends an enter-level request for the stored index. Revenge first uploads
 * statistics, then sends a revenge request for the stored battle and opponent. Both replies are
 * handed to PVP_PublicMethod.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using pvp;
using UnityEngine;
using UnityEngine.UI;

public class BaseRankItem : MonoBehaviour {
    private Text             m_name;
    private Text             m_combatPowerText;
    private Text             m_honorNumText;
    private Text             m_goldNumText;
    private Text             m_diamondNumText;
    private Button           m_revengeButton;
    private Button           m_robButton;
    private GameObject m_defenseSuccess;
    private GameObject m_revengedImage;
    private int m_battleID;
    private int m_otheruid;
    private int m_index;
    private bool m_attack;     
    private bool m_win;
    private bool m_revenged;


    void Awake () {
        m_name = transform.Find ("Name").GetComponent<Text> ();
        m_combatPowerText = transform.Find ("CombatPower").GetComponent<Text> ();
        m_honorNumText = transform.Find ("HonorNum").GetComponent<Text> ();
        m_goldNumText = transform.Find ("GoldNum").GetComponent<Text> ();
        m_diamondNumText = transform.Find ("DiamondNum").GetComponent<Text> ();
        m_revengeButton = transform.Find("RevengeButton").GetComponent<Button>();
        m_robButton = transform.Find("RobButton").GetComponent<Button>();
        m_defenseSuccess = transform.Find("DefenseSuccess").gameObject;
        m_revengedImage = transform.Find("Revenged").gameObject;
    }
    
    void OnEnable () {
        m_robButton.onClick.AddListener(Rob);
        m_revengeButton.onClick.AddListener(CommitStatistics);
    }
    void OnDisable () {
        m_robButton.onClick.RemoveAllListeners();
        m_revengeButton.onClick.RemoveAllListeners();
    }
    
    public void RefreshData(RobBaseInfo _data, bool _attack) {
        m_name.text = _data.name;
        m_combatPowerText.text = string.Format("战斗力：{0}", _data.power);
        m_honorNumText.text = _data.honor.ToString();
        m_goldNumText.text = _data.gold.ToString();
        m_diamondNumText.text = _data.diamond.ToString();
        m_attack = _attack;
        // battle_result 1 counts as a win, and the value is inverted on defense rows. As a result,
        // a defense row with any other result shows the defense-success mark.
        m_win = _data.battle_result == 1;
        if (!m_attack)
        {
            m_win = !m_win;
        }
        m_battleID = _data.battle_id;
        // battle_state 1 marks a row that was already revenged, which takes precedence over the
        // win or loss display.
        m_revenged = _data.battle_state == 1; 
        m_otheruid = _data.uid;
        m_index = _data.index;
        RefreshResult(m_attack, m_win, m_revenged);
    }

    public void RefreshResult(bool _attack, bool _win, bool _revenged)
    {
        // Attack rows show the rob button, which is made non-interactable when no rob attempts
        // remain.
        if (_attack)
        {
            m_robButton.gameObject.SetActive(true);
            if ((int)BaseManager.Instance.BaseRobNumber <= 0)
            {
                m_robButton.interactable = false;
            }
        }
        else
        {
            if (!_revenged)
            {
                if (_win)
                {
                    m_defenseSuccess.SetActive(true);
                }
                else
                {
                    m_revengeButton.gameObject.SetActive(true);
                }
            }
            else
            {
                m_revengedImage.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Revenge runs only as the callback after the statistics upload.
    /// </summary>
    void CommitStatistics()
    {
        NetUtil.Instance.UploadStatistics(Revenge);
    }

    void Revenge()
    {
		// Both battle starts set m_ExitToFrom to 2 and set BaseData's battle type (1 here, 3 for
		// Rob) before sending.
		GlobalData.m_ExitToFrom = 2;
        uint _cmd = 100028u;
        TakeRevengeReq request = new TakeRevengeReq ();
        request.attack          = new UserInfo();
        request.attack.uid      = SaveManager.Instance.GetUID();
        request.battle_id       = m_battleID;
        request.defend          = new UserInfo();
        request.defend.uid      = m_otheruid;
        BaseData.Instance.BattleType = 1;
        request.clientinfo = PVP_PublicMethod.GetClientInfo();
        // fort_level_num is the saved "maxPvp1" play count plus one.
        request.fort_level_num = SaveManager.Instance.GetPlayCounts("maxPvp1")+1;
        HttpUtility.Instance.HttpRequest (6, bReturn: false, bEncrypt: true, cmd: _cmd, obj: request, callBack: OnRevenge);
    }

    void OnRevenge(uint _cmd, byte[] _content)
    {
        PVP_PublicMethod.Revenge(_cmd, _content);
    }

    void Rob()
    {
		GlobalData.m_ExitToFrom = 2;
        uint _cmd = 100018u;
        EnterLevelReq request = new EnterLevelReq();
        request.player = new pvp.UserInfo();
        request.player.uid = SaveManager.Instance.GetUID();
        request.clientinfo = PVP_PublicMethod.GetClientInfo();
        request.fort_level_num = SaveManager.Instance.GetPlayCounts("maxPvp1")+1;
        request.battle_type = 3;
		BaseData.Instance.BattleType = request.battle_type;
        request.defend = new RobBaseInfo();
        // Only the row index is set on the defender.
        request.defend.index = m_index;
		HttpUtility.Instance.HttpRequest (6, bReturn: false, bEncrypt: true, cmd: _cmd, obj: request, callBack: OnRob);
    }

    void OnRob(uint _cmd, byte[] _content)
    {
        PVP_PublicMethod.EnterLevel(_cmd, _content);
    }
}
