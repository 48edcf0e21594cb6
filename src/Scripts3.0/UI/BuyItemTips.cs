/*
 * Popup that sells one item for diamonds. A CreateBuyTips target event can deliver an ItemData.
 * Start's initData then sets the id to 901 and loads the image, description, count, name, price
 * and type from the items and item_use tables before filling the widgets. With enough diamonds, a
 * buy sends BUYITEMS, grants the item through AddObjectManager, deducts and reports the diamonds,
 * and closes. With too few, it opens the diamond gift with SuccessBuy as its callback and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 减速弹提示面板
/// </summary>
public class BuyItemTips : MonoBehaviour
{
    private Text m_tDescribe;
    private Text m_tNum;
    private Text m_tPrice;
    private Image m_iCheckImage;
    private Image m_iImage;

    private bool m_IsCheckClick;

    public delegate void Callback();
    private Callback m_CallBack;
    public delegate void ArgCallback(object args);
    private ArgCallback m_ArgCallBack;

    /// <summary>
    /// Item description carried by the CreateBuyTips event and refilled from the tables by
    /// initData.
    /// </summary>
    public struct ItemData
    {
        public int m_ID;
        public int m_Type;
        public int m_Qulity;
        public int m_Num;
        public string m_Name;
        public string m_Des;
        public int m_PriceType;
        public int m_Price;
        public string m_Image;
    }

    private ItemData m_item;

    void Awake()
    {
        // Registered with this gameObject as the target, so only senders that address this popup
        // reach CreateBuyTips. It is unregistered in OnDestroy.
        vp_TargetEvent<ItemData>.Register(gameObject, "CreateBuyTips", CreateBuyTips);        
    }
    void OnDestroy()
    {
        vp_TargetEvent<ItemData>.Unregister(gameObject, "CreateBuyTips", CreateBuyTips);   
    }

    void CreateBuyTips(ItemData _item)
    {
        m_item = _item;
    }

    void Start()
    {
        Transform buyDescribeText = GameObject.Find("buyDescribeText").transform;
        m_tDescribe = buyDescribeText.GetComponent<Text>();

        Transform numText = GameObject.Find("NumText").transform;
        m_tNum = numText.GetComponent<Text>();

        Transform priceText = GameObject.Find("priceText").transform;
        m_tPrice = priceText.GetComponent<Text>();

        Transform image = GameObject.Find("itemImage").transform;
        m_iImage = image.GetComponent<Image>();

        // The check state comes from the stored IsPopBuyUI value.
        m_IsCheckClick = PlayerDataManager.GetInstance().IsPopBuyUI;

        initData();
    }

    /// <summary>
    /// Runs from Start, after any CreateBuyTips delivered earlier, and replaces the id and all
    /// table-driven fields.
    /// </summary>
    void initData()
    {
        m_item.m_ID = 901;
        // Ids are passed to the tables as strings. The image comes from items, and every other
        // field comes from item_use.
        m_item.m_Image = items.Instance().getById(m_item.m_ID.ToString(), "items_pic");
        m_item.m_Des = item_use.Instance().getById(m_item.m_ID.ToString(), "item_describe");
        m_item.m_Num = item_use.Instance().getIntById(m_item.m_ID.ToString(), "item_nub");
        m_item.m_Name = item_use.Instance().getById(m_item.m_ID.ToString(), "item_name");
        m_item.m_Price = item_use.Instance().getIntById(m_item.m_ID.ToString(), "item_price");
        m_item.m_Type = item_use.Instance().getIntById(m_item.m_ID.ToString(), "item_type");
        UpDateUI();
    }


    public void OnClick()
    {
        BuyClick();
    }

    void BuyClick()
    {
        // Short of diamonds, for example with 20 diamonds against a price of 30. A one-entry
        // KindsInfo is built from this item's id, count and diamond price and handed to the
        // diamond gift.
        if (PlayerDataManager.GetInstance().Diamonds < m_item.m_Price)
        {
            List<GameDefine.ObjectInfo> goodsActItem = new List<GameDefine.ObjectInfo>();
            GameDefine.ObjectInfo actItem = new GameDefine.ObjectInfo();
            actItem.objectType = GameDefine.EN_ObjectType.ObjectItem;
            actItem.objectId = m_item.m_ID;
            actItem.objectNum = m_item.m_Num;
            goodsActItem.Add(actItem);

            BuyManager.KindsInfo shop_info = new BuyManager.KindsInfo()
            {
                goodUnit = GameDefine.EN_UnitType.UnitDiamond,
                goodPrice = m_item.m_Price,
                objList = goodsActItem,
                kindId = BuyManager.EN_KindType.e_AvarBomb
            };
            PresentModel.m_isDeficiency = true;
            // SuccessBuy goes to the gift popup as its callback, and this popup closes right
            // after.
            PopUiManager.GetInstance().ShowDiamondGift(ref shop_info, DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT, SuccessBuy);
            RemoveSelf();
            return;
        }
        // Enough diamonds: BUYITEMS is sent before the item is granted and the diamonds are
        // deducted.
        SuccessBuy();

        GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
        info.objectType = GameDefine.EN_ObjectType.ObjectItem;
        info.objectId = m_item.m_ID;
        info.objectNum = m_item.m_Num;
        // The grant is tagged with the in-fight item source, the same source passed to the gift
        // popup.
        AddObjectManager.Instance.AddObjectByObjectInfo(info, (int)DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT);

        PlayerDataManager.GetInstance().DiamondsChange(-m_item.m_Price);
        // The usage report reads Diamonds after DiamondsChange has run.
        DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_AvarBomb, m_item.m_Price, PlayerDataManager.GetInstance().Diamonds);//产出钻石消耗统计

        RemoveSelf();
    }

    void SuccessBuy()
    {
        vp_GlobalEvent.Send(EventName.BUYITEMS);
    }

    public void OnCheckClick()
    {
        // The flag is persisted to IsPopBuyUI before the null check.
        m_IsCheckClick = !m_IsCheckClick;
        PlayerDataManager.GetInstance().IsPopBuyUI = m_IsCheckClick;
        if (m_iCheckImage == null)
        {
            return;
        }
        UpDateUI();
    }

    void UpDateUI()
    {
        if (m_IsCheckClick)
        {
        }
        // The description, count, price and sprite are refreshed whatever the check state.
        m_tDescribe.text = m_item.m_Des.ToString();
        m_tNum.text = m_item.m_Num.ToString();
        m_tPrice.text = m_item.m_Price.ToString();
        m_iImage.sprite = IconManager.Instance.GetSpriteByImgName(m_item.m_Image);
    }

    public void RemoveSelf()//移除自己
    {
        // Removes the parent object, so the whole popup closes, and plays the button sound.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");

    }
}
