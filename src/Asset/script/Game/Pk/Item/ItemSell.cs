/*
 * Drives the sell dialog for the item currently selected in ItemManager. Each time it is enabled
 * it reads the current item id, resets the quantity to one, and fills in the name, owned count,
 * icons and total price from the items table. The quantity buttons call changeSellNum, which keeps
 * the count between one and the owned count and recomputes the price. sell hands the chosen count
 * to ItemManager.sell. Awake finds every widget by global GameObject name, so the first object in
 * the scene with each name is the one used.
 */
using UnityEngine;
using UnityEngine.UI;
using static NewYearsMag;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemSell : MonoBehaviour
{

    private Text m_txtItemName;
    private Text m_txtNum;
    private Image m_imgQuality;
    private Image m_imgItem;
    private Text m_txtPrice;

    private Text m_txtSellNum;

    private int m_itemId;
    /// <summary>
    /// Number of units to sell. It is held as an anti-cheat ObscuredInt and reset to 1 on every
    /// enable.
    /// </summary>
    private ObscuredInt m_sellNum;
    void Awake()
    {
        m_txtPrice = GameObject.Find("TextItemPrice").GetComponent<Text>();
        m_txtNum = GameObject.Find("TextItemNum").GetComponent<Text>();
        m_txtItemName = GameObject.Find("TextSellName").GetComponent<Text>();
        m_imgItem = GameObject.Find("ImageSellItem").GetComponent<Image>();
        m_imgQuality = GameObject.Find("ImageSellQuality").GetComponent<Image>();
        m_txtSellNum = GameObject.Find("TextSellNum").GetComponent<Text>();
        m_sellNum = 1;

    }

    void OnEnable()
    {
        m_itemId = ItemManager.instance.getCurrentItemId();
        m_sellNum = 1;
        UpdateUi();
    }

    void UpdateUi()
    {
        // Skips the refresh when no item is selected (id 0 or below) or when Awake has not found
        // the name widget.
        if(m_itemId <= 0 || m_txtItemName == null)
        {
            return;
        }
        // The total is the quantity times the per-unit items_sell price. For example, 3 units at
        // 40 gives 120.
        int priceTotal = m_sellNum*items.Instance().getIntById(m_itemId.ToString(), "items_sell");
        m_txtPrice.text = priceTotal.ToString();
        m_txtItemName.text = items.Instance().getById(m_itemId.ToString(), "items_name");
        m_txtNum.text = ItemManager.instance.getCurrentItemNum().ToString();
        m_txtSellNum.text = m_sellNum.ToString();
        m_imgItem.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_itemId);
        m_imgQuality.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem, m_itemId);
    }


    public void sell()
    {
        ItemManager.instance.sell(m_sellNum);
    }

    /// <summary>
    /// opType 0 sets the count to everything owned, 1 adds one up to the owned count, and 2 removes
    /// one down to 1. Any other value leaves the count as it is but still rewrites the count and
    /// price texts.
    /// </summary>
    public void changeSellNum(int opType)
    {
        switch(opType)
        {
            case 0:
                m_sellNum = ItemManager.instance.getCurrentItemNum();
                break;
            case 1:
                if(m_sellNum < ItemManager.instance.getCurrentItemNum())
                    m_sellNum+=1;
                break;
            case 2:
                if (m_sellNum > 1)
                    m_sellNum -= 1;
                break;
        }
        m_txtSellNum.text = m_sellNum.ToString();

        int priceTotal = m_sellNum * items.Instance().getIntById(m_itemId.ToString(), "items_sell");
        m_txtPrice.text = priceTotal.ToString();
    }
}
