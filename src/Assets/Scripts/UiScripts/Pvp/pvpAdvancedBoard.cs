/*
 * Shows a division reward panel for a PvP score and grants the rewards it lists. InitScore
 * activates the object, picks a header sprite, a reward table column and a report source from the
 * board type, and resolves the division from the score. It then fills the division images and
 * builds or reuses one child per reward under the grid, hiding any leftover children. The confirm
 * button only deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class pvpAdvancedBoard: MonoBehaviour 
{
	private Transform AdvancedRewardItems;

	private Button m_confirmButton;
	private Image m_divisionTypeI;
	private Image m_divisionLvI;
	private Text m_confirmButtonText;
	private Image m_ico;
	private Image m_tag;
	private Image m_bg;

	private Transform m_GridLayout;
	private int m_score;

	public enum BoardType
	{
		Advanced = 0,
		DailyReward
	}

	void Awake() 
	{
		m_confirmButton = transform.Find("confirmButton").GetComponent<Button>();

	 	m_confirmButtonText = transform.Find ("confirmButton/Text").GetComponent<Text>();

		m_divisionTypeI = transform.Find ("DanText/DivisionType").GetComponent<Image> ();
		m_divisionLvI = transform.Find ("DanText/DivisionLv").GetComponent<Image> ();
		m_ico = transform.Find ("Ico").GetComponent<Image> ();
		m_tag = transform.Find ("tag").GetComponent<Image> ();
		m_bg = transform.Find ("bg").GetComponent<Image> ();

		m_GridLayout = this.transform.Find ("Reward/Group");
		AdvancedRewardItems = transform.Find ("Reward/Group/pvpAdvanceditme");
	}

	void OnEnable() 
	{
		// Paired with RemoveAllListeners in OnDisable, so repeated enable cycles do not stack
		// ShutDown calls on one click.
		m_confirmButton.onClick.AddListener (ShutDown);
	}

	void OnDisable() 
	{
		m_confirmButton.onClick.RemoveAllListeners ();
	}

	public void InitScore(int _score , BoardType types)
	{
		gameObject.SetActive (true);

		// Both values keep these defaults if a board type other than the two handled cases is
		// passed.
		string _itemsType = string.Empty;
		DataReportManager.EN_ITEMSOURCE items = DataReportManager.EN_ITEMSOURCE.ITEM_WHERE;
		switch (types) 
		{
		case BoardType.Advanced:
			m_tag.sprite = IconManager.Instance.GetSpriteByImgName ("BaseUI/UpgradeSuccessText");
			_itemsType = "Division_reward";
			items = DataReportManager.EN_ITEMSOURCE.ITEM_PVPAYSN_SUCCESS_PUSH;
			break;

		case BoardType.DailyReward:
			m_tag.sprite = IconManager.Instance.GetSpriteByImgName ("BaseUI/pvp_text_Grading");
			_itemsType = "Day_reward";
			items = DataReportManager.EN_ITEMSOURCE.ITEM_PVPINTERFACE;
			break;
		}

		m_score = _score;
		int num = PVP_PublicMethod.GetPVPDivision(m_score);
		// A negative division from GetPVPDivision is replaced with 1, so the images and reward row
		// of division 1 are used.
		if (num < 0) 
		{
			num = 1;
		}

		m_ico.sprite = PVP_PublicMethod.GetDivisionLogo (num);
		m_divisionTypeI.sprite = PVP_PublicMethod.GetDivisionType (num);
		m_divisionLvI.sprite = PVP_PublicMethod.GetDivisionTLv (num);

		// The reward string is looked up by division id in the column chosen above, then parsed
		// into item entries.
		string strRewards = PVP_points_online.Instance().getById(num.ToString(), _itemsType);
		GameDefine.ObjectInfo[] RewardsArray = RewardManager.GetReward(strRewards);
		for (int i = 0; i < RewardsArray.Length; i++) 
		{
			// Children are found by name, so a later call reuses the clones of an earlier one.
			// Only missing indices clone the template, which is then placed at scale one and zero
			// anchored position.
			Transform itemTrans = m_GridLayout.Find ("AdvancedRewardItems" + i);
			if (!itemTrans) 
			{
				itemTrans = Instantiate (AdvancedRewardItems) as Transform;
				itemTrans.gameObject.SetActive (true);
				itemTrans.SetParent (m_GridLayout);
				itemTrans.localScale = Vector3.one;
				RectTransform rectT = itemTrans.transform as RectTransform;
				rectT.anchoredPosition3D = Vector3.zero;
				itemTrans.name = "AdvancedRewardItems" + i;
			}
			AdvancedRewardItem item = itemTrans.GetComponent<AdvancedRewardItem> ();
			if (!item) 
			{
				item = itemTrans.gameObject.AddComponent<AdvancedRewardItem> ();
			}
			itemTrans.gameObject.SetActive (true);
			item.init (RewardsArray [i]);

			// Each reward is granted here as well as displayed, tagged with the report source
			// chosen from the board type.
			AddObjectManager.Instance.AddObjectByObjectInfo(RewardsArray[i], (int)items);
		}
		// Hides surplus children left by an earlier call with more rewards. With 4 shown before
		// and 2 now, indices 2 and 3 are hidden, and the walk stops when index 4 is not found.
		for (int j = RewardsArray.Length; ; j++) 
		{
			Transform extraTrans = m_GridLayout.Find ("AdvancedRewardItems" + j);
			if (!extraTrans) 
			{
				break;
			}
			extraTrans.gameObject.SetActive (false);
		}
	}

	void ShutDown()
	{
		gameObject.SetActive (false);
	}
}
