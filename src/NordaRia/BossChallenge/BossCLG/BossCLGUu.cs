/*
 * Runs the Boss Challenge lobby panel, which shows the player's network name, a server rank list,
 * a rule popup and two start buttons. Each time the panel is enabled it wires its buttons and
 * events, requests the rank list and refreshes the name. Disabling the panel removes those
 * listeners again, so they never pile up across enable cycles. The rank reply lands in
 * OnGetQueryRank, which either rebuilds a pool of PVP_RankItem rows or shows the retry button and
 * error node. Starting a fight stores the chosen mode as the scroll level count and loads the
 * loading scene after a short delay.
 */
using UnityEngine ;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Network;
using pvp;

public class BossCLGUI : MonoBehaviour
{
    private struct RankItem
    {
        public int Score;
        public string Name;
        public int Rank;
    }

    private Text n_name ;
    private Button m_FreshData;
    private Button m_Creditbtn;
    private Button m_Mercenarybtn;
    private Button m_Rulebtn;
    private Button m_SingleStartbtn;
    private Button m_MultipleStartbtn;
    /// <summary>
    /// Set to 0 for single and 1 for multiple just before EnterFight reads it; it stays -1 only
    /// until a start button is pressed.
    /// </summary>
    private int m_GameMode = -1;
    private PopGiftManager.ActiveQueryRank m_curActiveQueryRank;
    private GameObject m_rulePanel;
    private Text m_ruleText;
    private Text m_ruletitle;
    private Button m_ruleclosebtn;
    private Transform m_rankGrid;
    /// <summary>
    /// Row pool that grows to the longest rank list seen and is never shrunk; rows beyond the
    /// current list are hidden.
    /// </summary>
    private List<PVP_RankItem> m_RankItem;
    private GameObject m_RankItemPrefab;
    private Button m_connectButton;
    private GameObject m_rankNeterror;

    private void Awake ()
    {
        m_connectButton     = this.transform.Find("Root/RankPanel/connectButton").GetComponent<Button>();
        m_rankNeterror      = this.transform.Find("Root/RankPanel/rankNeterror").gameObject;
        n_name              = this.transform.Find("Root/NamePanel/NameText").GetComponent<Text> ();
        m_FreshData         = this.transform.Find("Root/NamePanel/RefreshButton").GetComponent<Button> ();
        m_Creditbtn         = this.transform.Find("Root/CreditButton").GetComponent<Button> ();
        m_Rulebtn           = this.transform.Find("Root/RuleButton").GetComponent<Button>();
        m_Mercenarybtn      = this.transform.Find("Root/MercenaryButton").GetComponent<Button> ();
        m_SingleStartbtn    = this.transform.Find("Root/RankPanel/SingleStartBTN").GetComponent<Button> ();
        m_MultipleStartbtn  = this.transform.Find("Root/RankPanel/btnbg/MultipleStartBTN").GetComponent<Button> ();

        this.m_rankGrid         = this.transform.Find("Root/RankPanel/RankScroll/grid");
        this.m_RankItemPrefab   = this.transform.Find("Root/RankPanel/RankScroll/grid/RankItem").gameObject;
        // Hides the template row; each clone is switched on as it is created.
        this.m_RankItemPrefab.SetActive(false);

        this.m_rulePanel        = this.transform.Find("Root/RuleInfoPanel").gameObject;
        this.m_ruleclosebtn     = this.transform.Find("Root/RuleInfoPanel/Background/closeButton").GetComponent<Button>();
        this.m_ruleText         = this.transform.Find("Root/RuleInfoPanel/ruleDesc/scrollrect/Text").GetComponent<Text>();
        this.m_ruletitle        = this.transform.Find("Root/RuleInfoPanel/Text").GetComponent<Text>();

        // The rule text comes from pvp_rule entry "4", with each & turned into a line break.
        this.m_ruleText.text    = pvp_rule.Instance().getById("4", "Description").Replace( "&", "\n");
        this.m_ruletitle.text   = "Boss攻防战规则";
    }

    /// <summary>
    /// Registering here and removing in OnDisable keeps exactly one copy of each listener while the
    /// panel is active.
    /// </summary>
    private void OnEnable()
    {
        RegisterAllMessages();
        GetQueryRank();
        FreshDataAndUI();
    }

    private void OnDisable()
    {
        UnregisterAllMessages();
    }

    private void RegisterAllMessages ()
    {
        vp_TargetEvent.Register( transform, EventName.MAINMENUBACK, OnBackMain );
        vp_GlobalEvent.Register( EventName.PLAYERDATACHANGE, FreshDataAndUI ); 
        m_Creditbtn.onClick.AddListener(GotoCredit);
        m_FreshData.onClick.AddListener(FreshDataAndUI);
        m_Mercenarybtn.onClick.AddListener(GotoMercenary);
        m_SingleStartbtn.onClick.AddListener(GotoSingleDefence);
        m_MultipleStartbtn.onClick.AddListener(GotoMultipleDefence);
        m_Rulebtn.onClick.AddListener(GotoRulePanel);
        m_connectButton.onClick.AddListener( GetQueryRank);
        // The close handler is an anonymous delegate, so only RemoveAllListeners in
        // UnregisterAllMessages can remove it.
        m_ruleclosebtn.onClick.AddListener(delegate() {
            m_rulePanel.SetActive(false);
        });
    }

    private void UnregisterAllMessages ()
    {
        vp_TargetEvent.Unregister( transform, EventName.MAINMENUBACK, OnBackMain );
        vp_GlobalEvent.Unregister( EventName.PLAYERDATACHANGE, FreshDataAndUI );
        // RemoveAllListeners clears only listeners added from script, which are the ones
        // RegisterAllMessages adds.
        m_Creditbtn.onClick.RemoveAllListeners();
        m_FreshData.onClick.RemoveAllListeners();
        m_Mercenarybtn.onClick.RemoveAllListeners();
        m_SingleStartbtn.onClick.RemoveAllListeners();
        m_MultipleStartbtn.onClick.RemoveAllListeners();
        m_Rulebtn.onClick.RemoveAllListeners();
        m_ruleclosebtn.onClick.RemoveAllListeners();
        m_connectButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Fired through the MAINMENUBACK target event on this transform. Hiding the panel runs
    /// OnDisable before control returns to the main menu.
    /// </summary>
    private void OnBackMain ()
    {
        this.gameObject.SetActive(false);
        MainFunc.back();
    }

    private void GotoCredit()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CreditShop, false);
    }

    private void GotoMercenary()
    {

    }

    private void GotoSingleDefence()
    {
        this.m_GameMode = 0;
        this.EnterFight();
    }

    private void GotoMultipleDefence()
    {
        this.m_GameMode = 1;
        this.EnterFight();
    }

    private void GotoRulePanel()
    {
        this.m_rulePanel.SetActive(true);
    }


    private void FreshDataAndUI()
    {
        n_name.text = SaveManager.Instance.GetPlayerNetName() ;
    }

    /// <summary>
    /// Copies the query result into PVP_RankData in reverse order, then writes row rankcount-1-i
    /// from ranklist[i], so the two reversals cancel and row k shows query entry k. With three
    /// entries, ranklist is [q2, q1, q0], and i = 0 puts q2 into row 2. Score and rank arrive as
    /// strings parsed with int.Parse, which throws on non-numeric text.
    /// </summary>
    private void SetRankListData()
    {
        int rankcount = m_curActiveQueryRank.Query_rank_list.Count;
        List<PVP_RankData> ranklist = new List<PVP_RankData>();
        for(int i=m_curActiveQueryRank.Query_rank_list.Count-1; i>=0; i--)
        {
            PVP_RankData temrank = new PVP_RankData();

            temrank.m_name = (string)m_curActiveQueryRank.Query_rank_list[i].m_nanel;
            temrank.m_score = int.Parse((string)m_curActiveQueryRank.Query_rank_list[i].m_score);
            temrank.m_rank = int.Parse((string)m_curActiveQueryRank.Query_rank_list[i].m_ranking);

            ranklist.Add(temrank);
        }

        if (null == m_RankItem)
        {
            m_RankItem = new List<PVP_RankItem>();
        }

        // Creates rows only for the shortfall and hides any surplus; rows kept from an earlier,
        // longer list are shown again by the loop below.
        if (m_RankItem.Count < rankcount)
        {
            for (int i = m_RankItem.Count; i < rankcount; i++)
            {
                GameObject temgo = Instantiate(m_RankItemPrefab) as GameObject;
                temgo.transform.SetParent(m_rankGrid, false);
                temgo.SetActive(true);

                m_RankItem.Add(temgo.transform.GetComponent<PVP_RankItem>());
            }
        }
        else if (m_RankItem.Count > rankcount)
        {
            for (int i = rankcount; i < m_RankItem.Count; i++)
            {
                m_RankItem[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < rankcount; i++)
        {
            m_RankItem[rankcount-1-i].gameObject.SetActive(true);
            m_RankItem[rankcount-1-i].RefreshData(ranklist[i]);
        }
    }

    /// <summary>
    /// Records the button press first; the mode and scene switch run after 0.1 seconds through
    /// TimerUtil.
    /// </summary>
    private void EnterFight()
    {
        DataReportManager.instance.RecordPvpButton("boss攻防战");
        // 打开加载界面
        TimerUtil.In(0.1f, delegate() {
            GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_BossChallenge);
            // The delegate reads m_GameMode when the timer fires, not when the button is pressed.
            GlobalLevelData.Instance.SetScrollLevelCount(m_GameMode);
            Application.LoadLevel("loading");
        });
    }

    /// <summary>
    /// Also bound to the retry button, so a failed request can be repeated; the result arrives in
    /// OnGetQueryRank.
    /// </summary>
    private void GetQueryRank()
    {
        PopGiftManager.Internals.GetQueryRank(PopGiftManager.EnmRankType.EnmBossCLG, false, OnGetQueryRank);
    }

    private void OnGetQueryRank(PopGiftManager.ActiveNetStatus NetStatus)
    {
        // On success the cached ranks are read back from PopGiftManager and the retry controls are
        // hidden. Any other status keeps the old rows and shows the retry button and error node.
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            this.m_curActiveQueryRank = PopGiftManager.Internals.GetActiveQueryRanks(PopGiftManager.EnmRankType.EnmBossCLG);
            this.SetRankListData();
            m_connectButton.gameObject.SetActive(false);
            m_rankNeterror.gameObject.SetActive(false);
        }
        else
        {
            m_connectButton.gameObject.SetActive(true);
            m_rankNeterror.gameObject.SetActive(true);
        }
    }
}
