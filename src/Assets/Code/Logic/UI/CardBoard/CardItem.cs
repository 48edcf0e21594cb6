/*
 * Drives one card on a flip board. It reads its child widgets once and waits for its open
 * animation to finish before it accepts taps. A tap sends the board's card entry at the current
 * flip index to the server. A successful reply charges honor and then either reveals this card
 * (FlipCard) or lets the board reveal all of them. With too little honor it resets the board and
 * walks the board's pop list of packs until one under its buy limit is shown or the list ends. It
 * reads and changes shared board state: m_cardData, m_flipTimes, m_allFlip, m_flipCost,
 * m_popIndex.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class CardItem : MonoBehaviour
{
	private Text m_infoText;

	private Text m_costText;

	private Text m_saveText;

	private GameObject m_ef;

	private GameObject m_freeObj;

	private GameObject m_costObj;

	private GameObject m_highLight;

	private Image m_bgImage;

	private Image m_itemImage;

	public Button m_button;

	private CardBoard m_cardBoard;

	private Animator m_openAnim;

	private Animator m_flipAnim;

	public bool m_isFree;

	public bool m_flipped;

	public int m_id;

	public int m_worth;

	public int m_cost;

	public int m_open;

	public int m_save;

	public int m_num;

	public int m_type;

	private void Awake()
	{
		// The child paths are fixed, so if a child is renamed or missing, Find returns null and
		// the chained call throws.
		m_infoText = base.transform.Find("InfoText").GetComponent<Text>();
		m_costText = base.transform.Find("ef_CardItem/Bg/InfoPanel/Cost/CostText").GetComponent<Text>();
		m_saveText = base.transform.Find("SaveText").GetComponent<Text>();
		m_ef = base.transform.Find("ef_CardItem").gameObject;
		m_freeObj = base.transform.Find("ef_CardItem/Bg/InfoPanel/Free").gameObject;
		m_costObj = base.transform.Find("ef_CardItem/Bg/InfoPanel/Cost").gameObject;
		m_highLight = base.transform.Find("ef_CardItem/Bg/Card_Unfli").gameObject;
		m_bgImage = base.transform.Find("Bg").GetComponent<Image>();
		m_itemImage = base.transform.Find("ItemImage").GetComponent<Image>();
		m_button = base.transform.Find("TouchButton").GetComponent<Button>();
		// The owning CardBoard is taken from the grandparent transform.
		m_cardBoard = base.transform.parent.parent.transform.GetComponent<CardBoard>();
		m_openAnim = base.transform.GetComponent<Animator>();
		m_flipAnim = base.transform.Find("ef_CardItem").GetComponent<Animator>();
		// The save-type label is visible only in the editor or in debug builds.
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
		{
			m_saveText.gameObject.SetActive(true);
		}
		else
		{
			m_saveText.gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		// Each enable resets the card to face-down and free. The button stays disabled until
		// Update sees the open animation end.
		m_isFree = true;
		m_flipped = false;
		m_freeObj.SetActive(true);
		m_costObj.SetActive(false);
		m_highLight.SetActive(false);
		// OnDisable removes this listener, so repeated enable/disable cycles leave a single tap
		// handler.
		m_button.onClick.AddListener(UploadCardData);
		m_button.interactable = false;
		m_flipAnim.enabled = false;
	}

	private void OnDisable()
	{
		m_button.onClick.RemoveAllListeners();
	}

	public void RefreshInterface(int _cost)
	{
		m_costText.text = _cost.ToString();
		RefreshColor(_cost);
		// The cost panel hides once the card is flipped.
		m_freeObj.SetActive(m_isFree);
		m_costObj.SetActive(!m_flipped);
	}

	public void RefreshColor(int _cost)
	{
		// The cost turns red when honor can't cover it, e.g. honor 40 against cost 50.
		if ((float)CurrencyManager.Instance.Honor < (float)_cost)
		{
			m_costText.color = new Color(255f, 0f, 0f);
		}
		else
		{
			m_costText.color = new Color(0f, 0f, 0f);
		}
	}

	public void Update()
	{
		if (m_openAnim.enabled)
		{
			AnimatorStateInfo currentAnimatorStateInfo = m_openAnim.GetCurrentAnimatorStateInfo(0);
			// A normalizedTime above 1 means the state has played through once. Disabling the
			// animator makes this check fire only once.
			if (currentAnimatorStateInfo.normalizedTime > 1f)
			{
				m_openAnim.enabled = false;
				m_button.interactable = true;
				m_cardBoard.EnableButton(_state: true);
			}
		}
		if (!m_flipAnim.enabled)
		{
			return;
		}
		// When the flip animation ends, the effect object hides and the board's buttons come back.
		AnimatorStateInfo currentAnimatorStateInfo2 = m_flipAnim.GetCurrentAnimatorStateInfo(0);
		if (currentAnimatorStateInfo2.normalizedTime > 1f)
		{
			m_flipAnim.enabled = false;
			m_ef.SetActive(false);
			m_cardBoard.RefreshButton(_state: true);
			m_cardBoard.EnableButton(_state: true);
		}
	}

	public void FlipCard()
	{
		// Contents come from the board entry at the current flip index, so that index must be
		// within m_cardData.
		m_id = m_cardBoard.m_cardData[m_cardBoard.m_flipTimes].id;
		m_worth = m_cardBoard.m_cardData[m_cardBoard.m_flipTimes].worth;
		m_cost = m_cardBoard.m_cardData[m_cardBoard.m_flipTimes].cost;
		m_open = m_cardBoard.m_cardData[m_cardBoard.m_flipTimes].open;
		m_save = m_cardBoard.m_cardData[m_cardBoard.m_flipTimes].save;
		m_num = m_cardBoard.m_cardData[m_cardBoard.m_flipTimes].num;
		m_type = m_cardBoard.m_cardData[m_cardBoard.m_flipTimes].type;
		// Only entries whose open is 1 are revealed. For other entries the fields are copied and
		// nothing else changes.
		if (m_open != 1)
		{
			return;
		}
		// The index advances before RefreshAllCost, so costs are recomputed for the next flip.
		m_cardBoard.m_flipTimes++;
		m_cardBoard.RefreshAllCost();
		if (!m_cardBoard.m_allFlip)
		{
			// Costs are summed only for single flips, not in all-flip mode.
			m_cardBoard.m_flipCost += m_cost;
		}
		// A worth of 1, 2 or 3 picks the gold, silver or bronze background. Other values keep the
		// current sprite.
		switch (m_worth)
		{
		case 1:
			m_bgImage.sprite = IconManager.Instance.GetSpriteByImgName("CardUI/Card_Gold");
			break;
		case 2:
			m_bgImage.sprite = IconManager.Instance.GetSpriteByImgName("CardUI/Card_Silver");
			break;
		case 3:
			m_bgImage.sprite = IconManager.Instance.GetSpriteByImgName("CardUI/Card_Bronze");
			break;
		}
		m_itemImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_id);
		m_itemImage.SetNativeSize();
		m_infoText.text = items.Instance().getById(m_id.ToString(), "items_name") + "*" + m_num;
		m_saveText.text = $"保存类型：{m_save}";
		m_flipped = true;
		// Taps and board buttons stay off while the flip plays. Update turns them back on.
		m_button.interactable = false;
		m_highLight.SetActive(true);
		m_flipAnim.enabled = true;
		m_cardBoard.EnableButton(_state: false);
		m_cardBoard.RefreshCards();
		m_cardBoard.RefreshButton(_state: false);
		GameDefine.ObjectInfo _objectInfo = default(GameDefine.ObjectInfo);
		// With save 0 the reward goes through AddObjectManager. Otherwise, items of type 9 set the
		// new-fragment flag, stored via ObscuredPrefs, and add debris only when GetDebrisLocalize
		// is true. Items of any other type go to ItemManager.
		if (m_save == 0)
		{
			_objectInfo.objectId = m_id;
			_objectInfo.objectNum = m_num;
			_objectInfo.objectType = (GameDefine.EN_ObjectType)m_type;
			AddObjectManager.Instance.AddObjectByObjectInfo(_objectInfo, 63);
		}
		else
		{
			int intById = items.Instance().getIntById(m_id.ToString(), "items_type");
			if (intById == 9)
			{
				GlobalData.m_haveNewFrag = true;
				ObscuredPrefs.SetBool("have_new_frag", value: true);
				if (SaveManager.Instance.GetDebrisLocalize())
				{
					WeapoCompositionData.Instance.AddDebris(m_id, m_num, 76);
				}
			}
			else
			{
				ItemManager.instance.AddItem(m_id, m_num);
			}
		}
		DataReportManager.instance.CardBoard(m_cost, items.Instance().getById(m_id.ToString(), "items_name"), m_num);
	}

	public void UploadCardData()
	{
		uint url_id = 100042u;
		pvp.SettleFlopReq settleFlopReq = new pvp.SettleFlopReq();
		settleFlopReq.player = new pvp.UserInfo();
		settleFlopReq.player.uid = SaveManager.Instance.GetUID();
		settleFlopReq.battle_id = (int)BaseData.Instance.BattleID;
		pvp.Flop flop = new pvp.Flop();
		flop = m_cardBoard.m_cardData[m_cardBoard.m_flipTimes];
		// In all-flip mode the request is marked open_all.
		if (m_cardBoard.m_allFlip)
		{
			flop.open_all = 1;
		}
		settleFlopReq.flops.Add(flop);
		// The reply arrives in OnUploadCardData.
		HttpUtility.Instance.HttpRequest(HttpRequestPriority.Immediate, showConnectingPopup: false, cache: true, url_id, settleFlopReq, OnUploadCardData);
	}

	private void OnUploadCardData(uint _cmd, byte[] _content)
	{
		pvp.SettleFlopRes settleFlopRes = Network.PackCodec.Deserialize<pvp.SettleFlopRes>(_content);
		if (settleFlopRes != null && settleFlopRes.status == 0)
		{
			int num = 0;
			// The charge is cost_all in all-flip mode and cost otherwise. It is read at the flip
			// index that was sent, so m_flipTimes must not change while the request is in flight.
			num = ((!m_cardBoard.m_allFlip) ? m_cardBoard.m_cardData[m_cardBoard.m_flipTimes].cost : m_cardBoard.m_cardData[m_cardBoard.m_flipTimes].cost_all);
			if ((float)CurrencyManager.Instance.Honor < (float)num)
			{
				m_cardBoard.Reset();
				// The payment callback starts the pack search at the board's current pop index.
				NetUtil.Instance.UploadRMBPay(delegate
				{
					GetGoodNum(m_cardBoard.m_popList[m_cardBoard.m_popIndex]);
				}, DataReportManager.EN_ITEMSOURCE.ITEM_CARDBOARD);
			}
			else
			{
				CurrencyManager.Instance.AddHonor(-num, 63);
				// The reply's flops go to the board before the reveal.
				m_cardBoard.AddData(settleFlopRes.flops);
				if (m_cardBoard.m_allFlip)
				{
					m_cardBoard.JustFlip();
				}
				else
				{
					FlipCard();
				}
			}
		}
		else
		{
			// A reply that fails to deserialize is reported as status -2.
			PopUiManager.GetInstance().ShowNetError((settleFlopRes != null) ? settleFlopRes.status : (-2));
		}
	}

	private void GetGoodNum(BuyManager.EN_KindType _goodType)
	{
		// The pack type is stored on the board before querying how often that pack has been
		// bought.
		m_cardBoard.m_goodType = _goodType;
		uint url_id = 100026u;
		pvp.QueryPackgeBuyNumReq queryPackgeBuyNumReq = new pvp.QueryPackgeBuyNumReq();
		queryPackgeBuyNumReq.packge_id = (int)_goodType;
		HttpUtility.Instance.HttpRequest(HttpRequestPriority.Immediate, showConnectingPopup: false, cache: true, url_id, queryPackgeBuyNumReq, OnGetGoodNum);
	}

	private void OnGetGoodNum(uint cmd, byte[] content)
	{
		pvp.QueryPackgeBuyNumRes queryPackgeBuyNumRes = Network.PackCodec.Deserialize<pvp.QueryPackgeBuyNumRes>(content);
		if (queryPackgeBuyNumRes != null && queryPackgeBuyNumRes.status == 0)
		{
			// Only the first entry of the reply list is checked.
			BuyManager.KindsInfo kindsById = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)queryPackgeBuyNumRes.packge_info_list[0].packge_ID);
			// Below the limit, the count is stored and the pack is shown. With a limit of 3, 2
			// purchases shows it, while 3 moves on to the next entry.
			if ((long)queryPackgeBuyNumRes.packge_info_list[0].cur_buy_num < (int)kindsById.buyLimit)
			{
				m_cardBoard.m_curInfoBuyNum = queryPackgeBuyNumRes.packge_info_list[0].cur_buy_num;
				ShowPoint(m_cardBoard.m_popList[m_cardBoard.m_popIndex]);
				DataReportManager.instance.DataEyeForView(m_cardBoard.m_popList[m_cardBoard.m_popIndex], -1);
			}
			else
			{
				m_cardBoard.m_popIndex++;
				// Past the end of the list, the index is pinned to the last entry and the honor
				// gift popup is shown instead.
				if (m_cardBoard.m_popIndex >= m_cardBoard.m_popList.Count)
				{
					m_cardBoard.m_popIndex = m_cardBoard.m_popList.Count - 1;
					PopUiManager.GetInstance().ShowHonorGift(DataReportManager.EN_ITEMSOURCE.ITEM_CARDBOARD);
				}
				else
				{
					GetGoodNum(m_cardBoard.m_popList[m_cardBoard.m_popIndex]);
				}
			}
		}
		else
		{
			PopUiManager.GetInstance().ShowNetError((queryPackgeBuyNumRes != null) ? queryPackgeBuyNumRes.status : (-2));
		}
	}

	public GameObject ShowPoint(BuyManager.EN_KindType type, bool isPause = false)
	{
		GameObject gameObject = PresentModel.ShowAndCreate(type);
		// The game is paused only when asked and only when a popup was actually created.
		if (isPause && gameObject != null)
		{
			PauseGameManager.Instance().PauseGame();
		}
		return gameObject;
	}
}
