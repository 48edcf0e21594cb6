/*
 * Runs the inventory screen. A bar of five tab buttons chooses which of ItemManager's item
 * dictionaries is laid out as a grid of prefab cells, and a detail panel shows the current item's
 * name, description, count, sell price and icon. Global events open the get and sell sub-panels,
 * refresh the detail panel and rebuild the grid after a sale. Each rebuild destroys the cells,
 * creates new ones for the chosen dictionaries, makes the first item current, then pads the grid
 * with empty cells. The detail panel disables each action whose table value is negative.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using static NewYearsMag;

public class ItemUiControl : MonoBehaviour
{

    private GameObject m_itemGetUi;
    private GameObject m_itemSellUi;

    public GameObject m_itemPrefab;

    private Text m_txtItemName;
    private Text m_txtItemNum;
    private Text m_txtItemDes;
    private Text m_txtItemPrice;

    private Image m_imgItemQuality;
    private Image m_imgItem;

    private Image m_imgTypeSelected;

    private GameObject m_txt;

    private Text m_timedWpnTime;

    private Button m_btnBuy;
    private Button m_btnUse;
    private Button m_btnGet;
    private Button m_btnSell;

    /// <summary>
    /// Index of the selected tab, 0 to 4. Tab 0 shows every dictionary, tabs 1 to 3 show one each,
    /// and tab 4 shows only empty cells.
    /// </summary>
    private int m_curShowType;

    private Button[] m_objTypeBtn;

    private RectTransform m_panelItems;

    private RectTransform m_imgRec;
    private int m_quility;

    /// <summary>
    /// Icon size captured by the last uiInit call. UpdateUi restores it for every item except the
    /// collect item.
    /// </summary>
    private Vector3 m_sizeDelta;

    /// <summary>
    /// Every cell made by CreateOne, filled or empty, so destoryAll can remove them all.
    /// </summary>
    private List<GameObject> m_SingleItems = new List<GameObject>();

    /// <summary>
    /// Cells per grid row. The grid always has at least this many rows, so at least 6 × 6 = 36
    /// cells.
    /// </summary>
    private int m_numc = 6; 
    void Awake()
    {
        // These handlers are removed only in OnDestroy, so they keep firing while the screen is
        // disabled.
        vp_GlobalEvent.Register(EventName.ITEMSHOWGET, showGet);
        vp_GlobalEvent.Register(EventName.ITEMSHOWSELL, showSell);
        vp_GlobalEvent.Register(EventName.ITEMUPDATEUI, UpdateUi);
        vp_GlobalEvent.Register(EventName.ITEMSELLUPDATE,showByType);
        Transform trans = transform;

        m_itemGetUi = trans.Find("ItemGetUi").gameObject;
        m_itemGetUi.SetActive(false);

        m_itemSellUi = trans.Find("ItemSellUi").gameObject;
        m_itemSellUi.SetActive(false);

        m_btnBuy = trans.Find("Panel/Panel/ButtonItemBuy").GetComponent<Button>();
        m_btnUse = trans.Find("Panel/Panel/ButtonItemUse").GetComponent<Button>();
        m_btnSell = trans.Find("Panel/Panel/ButtonSellShow").GetComponent<Button>();
        m_btnGet = trans.Find("Panel/Panel/ButtonItemGet").GetComponent<Button>();

        m_txtItemName = trans.Find("Panel/Panel/PanelItemDes/TextItemName1").GetComponent<Text>();
        m_txtItemDes = trans.Find("Panel/Panel/PanelItemDes/TextItemDes1").GetComponent<Text>();
        m_txtItemPrice = trans.Find("Panel/Panel/PanelPrice/TextItemPrice1").GetComponent<Text>();
        m_txtItemNum = trans.Find("Panel/Panel/PanelItemDes/TextItemNum1").GetComponent<Text>();
        m_txt = trans.Find("Panel/Panel/PanelItemDes/Text").gameObject;

        m_timedWpnTime = trans.Find("Panel/Panel/PanelItemDes/TimedWpnTime").GetComponent<Text>();

        m_imgItem =
            trans.Find("Panel/Panel/PanelItemDes/ImageItemQuality1/ImageItem1").GetComponent<Image>();

        m_imgRec = m_imgItem.GetComponent<RectTransform>();
        // The icon starts fully transparent until an item is shown.
        m_imgItem.color = new Color(255, 255, 255, 0);

        m_imgItemQuality =
            trans.Find("Panel/Panel/PanelItemDes/ImageItemQuality1").GetComponent<Image>();
        m_imgTypeSelected = trans.Find("Panel/PanelItemBtm/itemTypeSelected").GetComponent<Image>();
            // Tab buttons are found as itemBtn1 to itemBtn5, and each one passes its zero-based
            // index to changeShowType.
            m_objTypeBtn = new Button[5];
        for(int i = 0;i<5;i++)
        {
            m_objTypeBtn[i] = trans.Find("Panel/PanelItemBtm/itemBtn" + (i+1)).gameObject.GetComponent<Button>();
        }

        m_objTypeBtn[0].onClick.AddListener(delegate
        {
            changeShowType(0);
        });

        m_objTypeBtn[1].onClick.AddListener(delegate
        {
            changeShowType(1);
        });

        m_objTypeBtn[2].onClick.AddListener(delegate
        {
            changeShowType(2);
        });

        m_objTypeBtn[3].onClick.AddListener(delegate
        {
            changeShowType(3);
        });

        m_objTypeBtn[4].onClick.AddListener(delegate
        {
            changeShowType(4);
        });

        m_panelItems = trans.Find("Panel/Panel/ScrollItems/PanelEmpty") as RectTransform;
        // Sizes the content panel to 550 by 100 × 6 = 600 and places it 600 units down.
        m_panelItems.sizeDelta = new Vector2(550,100*m_numc);
        m_panelItems.anchoredPosition = new Vector3(0, -100 * m_numc);


        uiInit();

    }

    /// <summary>
    /// Lays the five dictionaries out one after another. start is the running total of the earlier
    /// counts: for example, 4 tactic items and 3 weapons make the medals begin at 7.
    /// </summary>
    void showAllItem()
    {
        showItem(ItemManager.instance.m_dicTacticItems);
        int start = ItemManager.instance.m_dicTacticItems.Count ;
        showItem(ItemManager.instance.m_dicWeaponItems,start);
        start += ItemManager.instance.m_dicWeaponItems.Count;
        showItem(ItemManager.instance.m_dicWarMedal, start);
        start += ItemManager.instance.m_dicWarMedal.Count;
        showItem(ItemManager.instance.m_dicLeaseWeapon, start,true);
        start += ItemManager.instance.m_dicLeaseWeapon.Count;
        showItem(ItemManager.instance.m_dicOther, start,true);
    }

    /// <summary>
    /// Places a cell at x = 92 × (index_x mod 6) and y = −100 × index_y under the content panel.
    /// Because the parent is set with worldPositionStays false, these act as local coordinates:
    /// index_x 8 and index_y 1 give (184, −100).
    /// </summary>
    GameObject CreateOne(int index_x,int index_y)
    {
        GameObject item = Instantiate(m_itemPrefab, new Vector3(92 * (index_x % m_numc), -100 * index_y, 0), Quaternion.identity) as GameObject;
        item.transform.SetParent(m_panelItems.transform, false);
        m_SingleItems.Add(item);
        return item;
    }   

    /// <summary>
    /// Creates one cell per entry in key order, binds it to the item id, and stores the cell on the
    /// ItemMember so UpdateUi can reach it through m_curItem. The row comes from start_x divided by
    /// the row width.
    /// </summary>
    void showItem(SortedDictionary<int, ItemMember> mDic,int start_x = 0,bool isShowEmpty = false)
    {
        int index_x = start_x;
        int index_y = start_x/ m_numc;
        foreach (var node in mDic)
        {
           
            GameObject item = CreateOne(index_x, index_y);
         
            item.GetComponent<ItemSingleControl>().setItemId(node.Value.getId());

            node.Value.setControl(item);
        }
    }

    /// <summary>
    /// Pads the grid with unbound cells. Below 36 items it adds 36 − count; otherwise it adds
    /// enough to reach the end of row index_y. For example, 40 items gives index_y 6 and 6 × 7 − 40
    /// = 2 cells, and 42 items gives index_y 7 and 6 cells.
    /// </summary>
    void AddEmptyItems()
    {
        int count = getCount(m_curShowType);
        int index_x= count;
        int index_y =count/ m_numc;
        
        if (count < m_numc*m_numc)
        {
            for (int i = 0; i < m_numc * m_numc - count; i++)
            {
                CreateOne(index_x, index_y);
            }
        }
        else
        {
            for (int i = 0; i < m_numc * (index_y + 1) - count; i++)
            {
                CreateOne(index_x, index_y);
            }
        }
    }

    /// <summary>
    /// Destroys the cells linked from the tactic, weapon and medal dictionaries, clearing each
    /// member's control reference, then destroys every recorded cell.
    /// </summary>
    void destoryAll()
    {
        destoryItems(ItemManager.instance.m_dicTacticItems);
        destoryItems(ItemManager.instance.m_dicWeaponItems);
        destoryItems(ItemManager.instance.m_dicWarMedal);
        foreach(GameObject obj in m_SingleItems)
        {
            Destroy(obj);
        }
    }

    void destoryItems(SortedDictionary<int, ItemMember> mDic)
    {
        foreach (var node in mDic)
        {
            Destroy(node.Value.getConrtol());
            node.Value.setControl(null);

        }
    }

    /// <summary>
    /// Hooks the back event on this transform while visible, and rebuilds the grid on the all-items
    /// tab every time the screen opens.
    /// </summary>
    void OnEnable()
    {
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromItem);
        changeShowType(0);
    }

    public void showGet()
    {
        
        m_itemGetUi.SetActive(true);
        // The get panel receives the current item id as it stands when the event fires.
        m_itemGetUi.GetComponent<ItemGet>().setData(ItemManager.instance.getCurrentItemId());
    }

    void showSell()
    {

        m_itemSellUi.SetActive(true);
    }

    /// <summary>
    /// Moves the highlight to 4 units above the chosen tab button, then rebuilds the grid.
    /// </summary>
    public void changeShowType(int type)
    {
        m_curShowType = type;
        m_imgTypeSelected.transform.localPosition = m_objTypeBtn[type].transform.localPosition + new Vector3(0f, 4f, 0f);
        showByType();
    }

    void showByType()
    {
        destoryAll();
        SortedDictionary<int, ItemMember> dic = null;
        switch (m_curShowType)
        {
            case 0:
                showAllItem();
                dic = getItemType();
                break;
            case 1:
                showItem(ItemManager.instance.m_dicTacticItems,0,true);
                dic = ItemManager.instance.m_dicTacticItems;
                break;
            case 2:
                showItem(ItemManager.instance.m_dicWeaponItems, 0,true);
                dic = ItemManager.instance.m_dicWeaponItems;
                break;
            case 3:
                showItem(ItemManager.instance.m_dicWarMedal, 0, true);
                dic = ItemManager.instance.m_dicWarMedal;
                break;
        }

        // The first entry in key order becomes current, and an empty dictionary sets id 0, which
        // UpdateUi treats as no selection. On tab 0, getItemType returns null when all
        // dictionaries are empty, and the previous current id is kept.
        if(dic != null)
        { 
            foreach (var node in dic)
            {
                ItemManager.instance.setCurrentItemId(node.Value.getId());
                break;
            }
        
            if (dic.Count == 0)
            {
                ItemManager.instance.setCurrentItemId(0);
            }
        }
        AddEmptyItems();
    }

    public void buyGoto()
    {
        string itemId = ItemManager.instance.getCurrentItemId().ToString();

        // items_buy holds a shop row id, and a negative value means the item has no purchase
        // route.
        int shopID = items.Instance().getIntById(itemId, "items_buy");
        if (shopID < 0)
            return;
        itemGo(shopID);
    }

    public void useGoto()
    {
        string itemId = ItemManager.instance.getCurrentItemId().ToString();
        int page = items.Instance().getIntById(itemId, "items_use");

        if (page < 0)
            return;
        // items_use is split into tens and units. For example, 23 gives pageX 2 and pageY 3, and
        // pageX 2 opens weapon page 1. Values below 10 open nothing.
        int pageX = page / 10;
        int pageY = page % 10;
            if(pageX >= 1)
                MainFunc.gotoWeapon(pageX-1);

    }

    /// <summary>
    /// Reads the shop row's good type and goods id, casts them to their enums, and hands them to
    /// MainFunc.GotoShopGood.
    /// </summary>
    public void itemGo(int goId)
    {
        GameDefine.EN_GoodType type =
                    (GameDefine.EN_GoodType)shop.Instance().getIntById(goId.ToString(), "type");
        BuyManager.EN_KindType id = (BuyManager.EN_KindType)shop.Instance().getIntById(goId.ToString(), "goods_ID");
        MainFunc.GotoShopGood(type, id);
    }

    void OnDisable()
    {
        m_itemGetUi.SetActive(false);
        // The back handler is registered per enable and removed here, so it only acts while the
        // screen is shown.
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromItem);
    }

    /// <summary>
    /// Blank state for no selection: empty texts, a transparent icon, the default board sprite and
    /// all four buttons disabled. It also recaptures the icon size.
    /// </summary>
    void uiInit()
    {
        m_txtItemDes.text = string.Empty;
        m_txtItemName.text = string.Empty;
        m_txtItemNum.text = string.Empty;
        m_txtItemPrice.text = string.Empty;

        m_imgItem.color = new Color(255, 255, 255, 0);
        m_imgItemQuality.sprite = IconManager.Instance.GetSpriteByImgName("contianer_bag_normal");
        m_btnBuy.interactable=false;
        m_btnUse.interactable=false;
        m_btnSell.interactable=false;
        m_btnGet.interactable=false;

        m_sizeDelta = m_imgRec.sizeDelta;
    }
    /// <summary>
    /// Refreshes the detail panel from the current item id. It enables all four buttons, then turns
    /// off each one whose table value is negative.
    /// </summary>
    void UpdateUi()
    {
        if (ItemManager.instance.getCurrentItemId() <= 0)
        {
            uiInit();
            return;
        }

        m_btnBuy.interactable = true;
        m_btnUse.interactable = true;
        m_btnSell.interactable = true;
        m_btnGet.interactable = true;
        string itemId = ItemManager.instance.getCurrentItemId().ToString();
        m_quility = items.Instance().getIntById(itemId, "items_value");
        m_txtItemDes.text = items.Instance().getById(itemId, "items_describe");       
        m_txtItemName.text = items.Instance().getById(itemId, "items_name");
        m_txtItemName.color = GetColor(m_quility);
        m_txtItemNum.text = ItemManager.instance.getCurrentItemNum().ToString();
        m_txtItemNum.color = GetColor(m_quility);

        int sell = items.Instance().getIntById(itemId, "items_sell");
        // A negative items_sell marks an item that cannot be sold. The price text is left
        // unchanged and Sell is disabled.
        if (sell >= 0)
        {
            m_txtItemPrice.text = items.Instance().getById(itemId, "items_sell");
        }
        else
        {
            m_btnSell.interactable = false;
        }

        m_imgItem.sprite = IconManager.Instance.GetSpriteOfItemByItemId(ItemManager.instance.getCurrentItemId());
        // The collect item keeps its sprite's native size, and every other item gets the stored
        // size back.
        if (ItemManager.instance.getCurrentItemId() == Internals.m_CollectId)
        {
            m_imgItem.SetNativeSize();
        }
        else
        {
            m_imgRec.sizeDelta = m_sizeDelta;
        }

        m_imgItem.color = new Color(255, 255, 255, 255);
        m_imgItemQuality.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem, ItemManager.instance.getCurrentItemId());
        // Highlights the current item's cell, so m_curItem must already have a cell built by
        // showItem when this runs.
        ItemManager.instance.m_curItem.getConrtol().GetComponent<ItemSingleControl>().setSelected(true);

        int use = items.Instance().getIntById(itemId, "items_use");
        int buy = items.Instance().getIntById(itemId, "items_buy");
        if (use < 0)
        {
            m_btnUse.interactable = false;
        }
        if (buy < 0)
        {
            m_btnBuy.interactable = false;
        }
        int type = items.Instance().getIntById(itemId, "items_type"); ;
        m_txt.SetActive((type != GameDefine.EN_ItemsType.Enum_ItemsMoneyBox.GetHashCode()));
        m_txtItemNum.gameObject.SetActive(type != GameDefine.EN_ItemsType.Enum_ItemsMoneyBox.GetHashCode());
        // Money-box items hide the count and its label and show instead the expiry time from
        // TimedWpnMgr, formatted as year-month-day hour:minute. The item id must be a key in
        // TimedWpnDic.
        if(type == GameDefine.EN_ItemsType.Enum_ItemsMoneyBox.GetHashCode())
        {
            m_timedWpnTime.text = string.Format("有效期：{0}", TimedWpnMgr.TimedWpnDic[int.Parse(itemId)].m_expireTime.ToString("yyyy-MM-dd HH:mm"));
            m_timedWpnTime.gameObject.SetActive(true);
        }
        else
        {
            m_timedWpnTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Quality 1 gives Color.green, 2 gives Color.blue, and 3 gives a colour with red and blue set
    /// and green zero. Every other value, including -1, gets the same colour.
    /// </summary>
    public Color GetColor(int _qulity)
    {
        Color color;
        switch (_qulity)
        {
            case -1:
                color = new Color(255, 255, 255, 255);
                break;
            case 1:
                color = Color.green;
                break;
            case 2:
                color = Color.blue;
                break;
            case 3:
                color = new Color(255, 0, 255, 255);
                break;
            default:
                color = new Color(255, 255, 255, 255);
                break;

        }
        return color;
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.ITEMSHOWGET, showGet);
        vp_GlobalEvent.Unregister(EventName.ITEMSHOWSELL, showSell);
        vp_GlobalEvent.Unregister(EventName.ITEMUPDATEUI, UpdateUi);
        vp_GlobalEvent.Unregister(EventName.ITEMSELLUPDATE, showByType);
    }

    void backFromItem()
    {
        MainFunc.back();
    }

    /// <summary>
    /// Counts the items the tab shows: tab 0 sums all five dictionaries, tabs 1 to 3 count one
    /// each, and any other tab counts 0. AddEmptyItems pads the grid from this number.
    /// </summary>
    int getCount(int _curShowType)
    {
        int count =0;
        switch(_curShowType)
        {
            case 0:
               count=  ItemManager.instance.m_dicTacticItems.Count +
                   ItemManager.instance.m_dicWeaponItems.Count +
                   ItemManager.instance.m_dicWarMedal.Count + 
                   ItemManager.instance.m_dicLeaseWeapon.Count +
                   ItemManager.instance.m_dicOther.Count;
                break;
            case 1:
                count = ItemManager.instance.m_dicTacticItems.Count;
                break;
            case 2:
                count = ItemManager.instance.m_dicWeaponItems.Count;
                break;
            case 3:
                count = ItemManager.instance.m_dicWarMedal.Count;
                break;
        }

        return count;
    }

    /// <summary>
    /// Returns the first non-empty dictionary in tab order, used to pick the current item on tab 0,
    /// or null when all five are empty.
    /// </summary>
    SortedDictionary<int, ItemMember> getItemType()
    {
        SortedDictionary<int, ItemMember> dic = null;
        if (ItemManager.instance.m_dicTacticItems.Count > 0)
        {
            dic = ItemManager.instance.m_dicTacticItems;
        }
        else if (ItemManager.instance.m_dicWeaponItems.Count > 0)
        {
            dic = ItemManager.instance.m_dicWeaponItems;
        }
        else if (ItemManager.instance.m_dicWarMedal.Count > 0)
        {
            dic = ItemManager.instance.m_dicWarMedal;
        }
        else if (ItemManager.instance.m_dicLeaseWeapon.Count > 0)
        {
            dic = ItemManager.instance.m_dicLeaseWeapon;
        }
        else if (ItemManager.instance.m_dicOther.Count > 0)
        {
            dic = ItemManager.instance.m_dicOther;
        }

        return dic;
    }
}
