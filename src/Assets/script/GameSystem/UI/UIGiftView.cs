/*
 * Shows gift packs from the gifts table in a scrolling list, with a detail panel and a buy button
 * for the selected pack. UIGiftView creates one UIGiftItem per table row in Awake. On every enable
 * and every player-data-change event it hides gifts the player already owns and keeps a valid
 * selection. UIGiftItem only holds its data and toggles its highlight, while the view tracks the
 * current item and passes its goods id to the purchase call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class UDGift
{
	public int m_id;
	public string m_name;

	public string m_pic;

	public string m_describe;

	public string m_anglePic;

	public int m_goodsID;
}

public class UIGiftItem : MonoBehaviour
{
	public UDGift m_data;

	private Transform m_trans;

	private Text m_nameText;
	private GameObject m_selectGo;

	private void Awake()
	{
		m_trans = transform;
		m_nameText = m_trans.Find("NameText").GetComponent<Text>();
		m_selectGo = m_trans.Find("Select").gameObject;
		m_selectGo.SetActive(false);
	}

	public void Refresh(UDGift gift)
	{
		m_data = gift;

		m_nameText.text = gift.m_name;
	}

	public void Select()
	{
		m_selectGo.SetActive(true);
	}

	public void CancelSelect()
	{
		m_selectGo.SetActive(false);
	}
}

public class UIGiftView : MonoBehaviour
{
	private List<UIGiftItem> m_giftItems;

	private UIGiftItem m_curGift;

	private Transform m_trans;
	private GameObject m_giftPrefab;
	private Transform m_grid;
	private Text m_desNameText;
	private Image m_desImage;
	private Button m_buyButton;

	private void Awake()
	{
		m_trans = transform;
		m_grid = m_trans.Find("ScrollRect/Grid");
		m_giftPrefab = m_trans.Find("ScrollRect/Grid/GiftItem").gameObject;
		m_desNameText = m_trans.Find("DesNameText").GetComponent<Text>();
		m_desImage = m_trans.Find("DesImage").GetComponent<Image>();
		m_buyButton = m_trans.Find("BuyButton").GetComponent<Button>();

		m_giftItems = new List<UIGiftItem>();
		for (int i = 0; i < gifts.Instance().num(); i++)
		{
			UDGift gift = new UDGift();
			gift.m_id = gifts.Instance().getInt(i, "ID");
			gift.m_name = gifts.Instance().get(i, "name");
			gift.m_pic = gifts.Instance().get(i, "pic_popo_up");
			gift.m_describe = gifts.Instance().get(i, "describe");
			gift.m_anglePic = gifts.Instance().get(i, "script");
			gift.m_goodsID = gifts.Instance().getInt(i, "goods_ID");

			CreateGiftItem(gift);
		}

		// Reads index 0, so the gifts table needs at least one row; the highlight itself is
		// applied later by Refresh in OnEnable.
		m_curGift = m_giftItems[0];

		RefreshDes(m_curGift);
	}

	private void Refresh()
	{
		int count = m_giftItems.Count;
		// Walks backwards so that RemoveAt does not shift an unvisited entry into the current
		// index. Owned gifts are deactivated rather than destroyed and leave the list for good.
		for (int i = count - 1; i >= 0; i--)
		{
			if (BuyManager.GetInstance().IsHavedByKindId((BuyManager.EN_KindType)m_giftItems[i].m_data.m_goodsID))
			{
				GameObject deleteGo = m_giftItems[i].gameObject;
				m_giftItems.RemoveAt(i);
				deleteGo.SetActive(false);
			}
		}

		// A hidden current gift is replaced by the first gift left, or by null when every gift is
		// owned, which BuyGift then ignores.
		if (m_curGift != null && !m_curGift.gameObject.activeSelf)
		{
			if (m_giftItems.Count > 0)
			{
				m_curGift = m_giftItems[0];
				RefreshDes(m_curGift);
				m_curGift.Select();
			}
			else
			{
				m_curGift = null;
			}
		}
		else if (m_curGift != null)
		{
			m_curGift.Select();
		}
	}

	private void OnEnable()
	{
		Refresh();

		vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, Refresh);

		// Paired with RemoveAllListeners in OnDisable, so each enable cycle leaves exactly one buy
		// listener.
		m_buyButton.onClick.AddListener(BuyGift);
	}

	private void OnDisable()
	{
		if (m_curGift != null)
		{
			m_curGift.CancelSelect();
		}

		vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, Refresh);

		m_buyButton.onClick.RemoveAllListeners();
	}

	private void CreateGiftItem(UDGift data)
	{
		GameObject go = Instantiate(m_giftPrefab) as GameObject;
		go.transform.SetParent(m_grid);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.SetActive(true);

		UIGiftItem giftItem = go.GetComponent<UIGiftItem>();
		giftItem.Refresh(data);
		m_giftItems.Add(giftItem);

		// Every item shares one handler, which finds the clicked item through the event system's
		// selected object.
		Button button = go.AddComponent<Button>();
		button.onClick.AddListener(OnClickGiftItem);
	}

	private void OnClickGiftItem()
	{
		AudioMusicManager.PlayEffectByID("UI_button");

		if (m_curGift != null)
		{
			m_curGift.CancelSelect();
		}

		// A clicked Button becomes the selected object, so this yields the clicked item; if that
		// object has no UIGiftItem, the selection is left empty.
		m_curGift = EventSystem.current.currentSelectedGameObject.GetComponent<UIGiftItem>();

		if (m_curGift != null)
		{
			m_curGift.Select();
			RefreshDes(m_curGift);
		}
	}

	private void RefreshDes(UIGiftItem item)
	{
		m_desNameText.text = item.m_data.m_name;
		// Picture names are relative to presentUI, so an m_pic of gift01 loads presentUI/gift01.
		m_desImage.sprite = IconManager.Instance.GetSpriteByImgName("presentUI/" + item.m_data.m_pic);
	}

	private void BuyGift()
	{
		AudioMusicManager.PlayEffectByID("UI_button");

		if (m_curGift == null)
		{
			return;
		}

		BuyManager.EN_KindType tmpKindType = (BuyManager.EN_KindType)m_curGift.m_data.m_goodsID;

		BuyManager.GetInstance().ShopBuy(tmpKindType, "9", EN_PAYMENT.SDK);
	}
}
