/*
 * Shows the local player's own row in a ranking list and opens the reward popup for that row.
 * UpdateUI stores a RankData and sets the rank text or a top-three icon, the name, the score, and
 * whether the claimed label or the query button is visible. The buttons wired in OnEnable call
 * ShowPopAward, which reads the stored data, so UpdateUI must run before any click. OnDisable
 * clears the listeners so that re-enabling the row does not stack duplicates.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using static GameDefine;

public class MyRankItem : MonoBehaviour {
	
	private Transform m_trans;
	private GameObject m_playerBg;
    private Text m_rankText;
    private Image m_rankIcon;
    private Text m_nameText;
    private Text m_scoreText;
    private Button m_queryButton;
    private Button m_completeButton;
    private GameObject m_gettedText;
    private GameObject m_huise;
	private RankData m_data;
	public RankUI m_parentUI;
	private EN_AWARDSTATE m_state;

	/// <summary>
	/// Indexed by rank minus one, so it needs at least three sprites to cover ranks 1 to 3.
	/// </summary>
	public Sprite[] m_rankIcons;

	void Awake()
	{
		m_trans = transform;
        m_rankText = m_trans.Find("rankText").GetComponent<Text>();
        m_nameText = m_trans.Find("nameText").GetComponent<Text>();
        m_scoreText = m_trans.Find("scoreText").GetComponent<Text>();
        m_queryButton = m_trans.Find("queryButton").GetComponent<Button>();
        m_completeButton = m_trans.Find("completeButton").GetComponent<Button>();
        m_rankIcon = m_trans.Find("rankIcon").GetComponent<Image>();
        m_gettedText = m_trans.Find("gettedText").gameObject;
		m_playerBg = m_trans.Find ("PlayerBg").gameObject;
	}
    void OnEnable()
	{
        m_queryButton.onClick.AddListener(ShowPopAward);
        m_completeButton.onClick.AddListener(ShowPopAward);
	}

	private void ShowPopAward()
	{
        AudioMusicManager.PlayEffectByID("UI_button");
        // While this flag is set, rewards cannot be claimed yet, so a dialog is shown and no
        // reward lookup happens.
        if (MarchManager.Instance.m_isMarchProcess)
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "尚未进入奖励领取阶段！", false, 0);
            return;
        }
        //查询是否有战区奖励：超出名次范围的玩家，会造成空指针
        List<GameDefine.ObjectInfo> list = RankManager.Instance.GetRewardByID((int)(m_data.m_netRank) - 1);
        if (list != null && list.Count > 0) //增加保护判断
        {
            // Only the first entry's type picks the branch: a physical item goes to OpenCellNum
            // instead of the reward popup.
            if (list[0].objectType == EN_ObjectType.ObjectTrueThing)
            {
                m_parentUI.OpenCellNum();
            }
            else
            {
                //查到，显示战区奖励
                //显示之前，已在RankUi.UpdateUi()中进行状态数据初始化
                m_parentUI.ShowPopAward((int)m_data.m_netRank, EN_AWARDSTATE.e_Complete, m_data, (int)m_data.m_netRank, m_rankText.text);
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "未获得赛事奖励！", false, 0);
            return;
        }
	}
	void OnDisable()
	{
        m_queryButton.onClick.RemoveAllListeners();
        m_completeButton.onClick.RemoveAllListeners();
	}



	public void UpdateUI(RankData data)
	{
		m_data = data;
		m_playerBg.SetActive (true);
		
		//排名
        m_rankText.gameObject.SetActive((int)data.m_netRank > 3 || (int)data.m_netRank < 0);
        m_rankText.text = ((int)data.m_netRank) >= 0 ? data.m_netRank.ToString() : "未上榜";
        m_rankIcon.gameObject.SetActive((int)data.m_netRank > 0 && (int)data.m_netRank <= 3);
        if ((int)data.m_netRank > 0 && (int)data.m_netRank <= 3)
        {
            m_rankIcon.sprite = m_rankIcons[(int)data.m_netRank - 1];
        }

        // The name always comes from local save data, not from the RankData passed in.
        m_nameText.text = SaveManager.Instance.GetPlayerNetName();
        m_scoreText.text = data.m_netScore.ToString();

        // Both are hidden first so that exactly one ends up visible: the claimed label if the
        // award was taken, otherwise the query button.
        m_queryButton.gameObject.SetActive(false);
        m_gettedText.SetActive(false);
        if (data.m_isGetAward)
        {
            m_gettedText.SetActive(true);
        }
        else
        {
            m_queryButton.gameObject.SetActive(true);
        }
	}
}
