/*
 * Drives one shop entry in the Unity UI. Awake caches child components by fixed transform paths,
 * CreateGood fills them from a ShopManager.GoodInfor plus the BuyManager kind record, and
 * BuyGood/ShopBuy route a purchase click. CreateGood must run before ShowGoodDescribe, BuyGood or
 * IsNeedSdk, since those read m_goodInfo and curKindInfo, which it sets. CreateGood first applies
 * ForSell's default layout and then shows, hides or overrides pieces per good type, so a later
 * step wins over an earlier one. A purchase goes to SDK payment when the price unit is RMB;
 * otherwise the in-game balance is checked, and the code either buys or opens an offer popup when
 * funds are short.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// Must sit on the entry's root object, whose Image is the background and whose children match the
/// paths used in Awake. Transform.Find returns null for a missing child, so the chained
/// GetComponent or gameObject call then throws.
/// </summary>
public class GoodModel : MonoBehaviour
{
    private Button m_goodBtn;
    private Image m_bgImage;
    private Text m_goodName;
    private Text m_typeName;
    private Image m_goodIcon;
    private Image m_money;
    private Text m_moneyNum;

    /// <summary>
    /// Child image of moneyNum; shown together with m_vipMoneyNum whenever a second price is
    /// displayed.
    /// </summary>
    private Image m_xiexian;
    private Text m_vipMoneyNum;

    private Button m_buy;
    private Button m_buyText;
    private Image m_haveImg;
    private Text m_haveText;

    private Image m_lvImg;
    private Text m_lvText;

    private Image m_discountImg;
    private Text m_discountText;
    /// <summary>
    /// Number of star objects Awake looks up (z_star1..z_star8) and every star loop walks; it must
    /// match the prefab.
    /// </summary>
    private int m_starmax = 8;

    private string[] m_jinsong = { "1888", "8888", "18888", "28888","8","60","375","1000" };

    private GameObject m_starPanel;

    private GameObject m_songboard;
    private Text m_songNum;

    private GameObject m_buyNum;
    private GameObject m_nosell;
    private GameObject m_nosellGold;
    private Text m_nosellText;

    private GameObject m_double;

    private GameObject m_maxFireGo;
    private Text m_maxFireText;

    /// <summary>
    /// Star objects in order: index i holds z_star(i+1), so showing the first n indexes shows n
    /// stars.
    /// </summary>
    private List<GameObject> objectList;
    private Text m_presentDesText;

    private GameObject m_newsGo;
    private GameObject m_hotGo;
    private GameObject m_returnGo;
    private GameObject m_limitGo;
    private GameObject m_weixinGo;

    private GameObject m_diamond7700;
    private GameObject m_gold770000;
    private GameObject m_buyLimitGo;
    private Text m_buyLimitText;
    private GameObject m_sellOutGo;

    private GameObject m_discount;
    private GameObject m_type1;
    private GameObject m_type2;

    public ShopManager.GoodInfor m_goodInfo;
    /// <summary>
    /// Set only in CreateGood. ShopBuy takes price and unit from it even though it replaces
    /// m_goodInfo, so both must describe the same kind.
    /// </summary>
    BuyManager.KindsInfo curKindInfo;

    public int m_sortId;
    /// <summary>
    /// Indexed by the integer value of EN_UnitType, so it needs an entry at every unit value a
    /// shown kind can have other than UnitNull.
    /// </summary>
    [SerializeField]
    private Sprite[] m_spriteUnit;

    //返利活动物品列表
    private List<int> m_actPayPoint;
    //返利列表
    private List<float> m_rebates;
    /// <summary>
    /// Loaded once in Awake; the "as GameObject" cast leaves it null if the asset is missing or is
    /// not a GameObject.
    /// </summary>
    private GameObject weaponBoardPrefab;
    void Awake()
    {
        // The goodIcon child supplies both this Button and the icon Image cached below.
        m_goodBtn = transform.Find("goodIcon").GetComponent<Button>();
        // Registered once. Clicks only arrive while m_goodBtn.enabled is true: ForSell disables
        // it, and CreateGood re-enables it only for weapon and GoodCheap goods.
        m_goodBtn.onClick.AddListener(ShowGoodDescribe);
        m_bgImage = GetComponent<Image>();
        m_buyLimitGo = transform.Find("buyLimit").gameObject;
        m_sellOutGo = transform.Find("Tag/sellout").gameObject;
        m_buyLimitText = transform.Find("buyLimit/Text").GetComponent<Text>();
        m_goodName = transform.Find("goodName").GetComponent<Text>();
        m_typeName = transform.Find("typeName").GetComponent<Text>();
        m_goodIcon = transform.Find("goodIcon").GetComponent<Image>();
        m_money = transform.Find("money").GetComponent<Image>();
        m_moneyNum = transform.Find("moneyNum").GetComponent<Text>();
        m_xiexian = transform.Find("moneyNum/Image").GetComponent<Image>();
        m_vipMoneyNum = transform.Find("vipmoneyNum").GetComponent<Text>();

        m_buy = transform.Find("buy").GetComponent<Button>();
        m_buyText = transform.Find("buy/text").GetComponent<Button>();
        m_haveImg = transform.Find("Tag/haveImg").GetComponent<Image>();
        m_haveText = m_haveImg.transform.Find("haveText").GetComponent<Text>();

        m_lvImg = transform.Find("lvImg").GetComponent<Image>();
        m_lvText = m_lvImg.transform.Find("lvText").GetComponent<Text>();

        m_discountImg = transform.Find("Tag/discount").GetComponent<Image>();
        m_discountText = m_discountImg.transform.Find("discountText").GetComponent<Text>();

        m_songboard = transform.Find("Tag/songboard").gameObject;
        m_songNum = transform.Find("Tag/songboard/songnum").GetComponent<Text>();

        m_buyNum = transform.Find("Num/buyName").gameObject;
        m_nosell = transform.Find("Tag/nosell").gameObject;
        m_nosellGold = transform.Find("Tag/nosellGold").gameObject;
        m_nosellText = transform.Find("Tag/nosellText").GetComponent<Text>();
        m_presentDesText = transform.Find("DesText").GetComponent<Text>();
        // Not-for-sell markers start hidden; only NotForSell and the weapon branch of CreateGood
        // show them.
        m_nosellGold.SetActive(false);
        m_nosell.SetActive(false);
        m_double = transform.Find("Tag/double").gameObject;
        m_starPanel = transform.Find("starPanel").gameObject;

        m_maxFireGo = transform.Find("maxFire").gameObject;
        m_maxFireText = transform.Find("maxFire/maxFireText").GetComponent<Text>();

        m_newsGo = transform.Find("Tag/news").gameObject;
        m_hotGo = transform.Find("Tag/hot").gameObject;
        m_limitGo = transform.Find("Tag/limit").gameObject;

        m_returnGo = transform.Find("Tag/return").gameObject;
        m_weixinGo = transform.Find("Tag/weixin").gameObject;

        m_diamond7700 = transform.Find("Num/diamond7700").gameObject;
        m_gold770000 = transform.Find("Num/gold770000").gameObject;

        m_type1 = transform.Find("Discount/group1").gameObject;
        m_type2 = transform.Find("Discount/group2").gameObject;
        m_discount = transform.Find("Discount").gameObject;

        objectList = new List<GameObject>();
        // Loop runs 1..m_starmax because the child names are one-based, so with 8 it finds z_star1
        // through z_star8.
        for (int i = 1; i <= m_starmax; i++)
        {
            GameObject obj = transform.Find("starPanel/z_star" + i.ToString()).gameObject;
            objectList.Add(obj);
        }
        weaponBoardPrefab = Resources.Load("common/WeaponDesBoard") as GameObject;
    }

    /// <summary>
    /// 详细描述按钮响应处理函数
    /// </summary>
    void ShowGoodDescribe()
    {
        // 武器 创建武器面板 刷新武器面板
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodWeapen)
        {
            // Each click instantiates a new board from the cached prefab and fills it from the
            // weapon's dataID.
            GameObject weaponDesBoard = Instantiate(weaponBoardPrefab) as GameObject;
            UIWeaponDesBoard weaponMsg = weaponDesBoard.GetComponentInChildren<UIWeaponDesBoard>();
            weaponMsg.Refresh(m_goodInfo.dataID);
        }
        else if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodCheap)
        {
            // For GoodCheap goods a Description of "-1" means there is nothing to show, so no
            // board is created.
            if (!m_goodInfo.Description.Equals("-1"))
            {
                GameObject weaponDesBoard = Instantiate(weaponBoardPrefab) as GameObject;
                UIWeaponDesBoard weaponMsg = weaponDesBoard.GetComponentInChildren<UIWeaponDesBoard>();
                weaponMsg.RefreshDes(m_goodInfo.Description);
            }
        }
    }

    /// <summary>
    /// Default layout: price, buy button, owned badge, level, songboard, pack label and stars
    /// visible; not-for-sell markers, max-fire, description, buy limit and sold-out hidden; icon
    /// button off. CreateGood calls it first so a reused entry starts from the same state.
    /// </summary>
    public void ForSell()
    {
        m_money.gameObject.SetActive(true);
        m_moneyNum.gameObject.SetActive(true);
        m_vipMoneyNum.gameObject.SetActive(true);
        m_buy.gameObject.SetActive(true);
        m_haveImg.gameObject.SetActive(true);
        m_lvImg.gameObject.SetActive(true);
        m_lvText.gameObject.SetActive(true);
        m_discountImg.gameObject.SetActive(true);
        m_songboard.SetActive(true);
        m_buyNum.gameObject.SetActive(true);
        m_starPanel.SetActive(true);
        m_nosell.SetActive(false);
        m_nosellGold.SetActive(false);
        m_nosellText.gameObject.SetActive(false);
        m_double.SetActive(false);
        m_maxFireText.gameObject.SetActive(false);
        m_maxFireGo.gameObject.SetActive(false);
        m_presentDesText.gameObject.SetActive(false);
        m_buyLimitGo.SetActive(false);
        m_sellOutGo.SetActive(false);
        m_goodBtn.enabled = false;
    }

    /// <summary>
    /// Hides the price and buy parts and shows the not-for-sell marker and text. It leaves tags,
    /// stars and max-fire alone, so the caller hides the tags itself.
    /// </summary>
    public void NotForSell()
    {
        m_money.gameObject.SetActive(false);
        m_moneyNum.gameObject.SetActive(false);
        m_vipMoneyNum.gameObject.SetActive(false);
        m_buy.gameObject.SetActive(false);
        m_haveImg.gameObject.SetActive(false);
        m_lvImg.gameObject.SetActive(false);
        m_lvText.gameObject.SetActive(false);
        m_discountImg.gameObject.SetActive(false);
        m_songboard.SetActive(false);
        m_buyNum.gameObject.SetActive(false);
        m_double.SetActive(false);
        m_nosell.SetActive(true);
        m_nosellText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only type 5 changes behaviour here (the special-label discount group); the default -1 and
    /// all other values hide that group.
    /// </summary>
    public void CreateGood(ShopManager.GoodInfor goodInfor, int type = -1)
    {
        m_goodInfo = goodInfor;
        // Later steps read goodUnit, goodPrice, buyLimit and objList[0] from this record.
        curKindInfo = BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId);
        // Used only in the lease branch, for the remaining purchase count.
        SGood sgoodData = SaveManager.Instance.LoadSGoodById((int)m_goodInfo.kindsId);
        HStoreData storeData = BuyManager.GetInstance().GetHStoreData(m_goodInfo.kindsId);
        // A store row, when present, overrides name and tag, so the tag checks below use the
        // store's value.
        if (storeData != null)
        {
            m_goodInfo.goodName = storeData.KindName;
            m_goodInfo.goodTag = storeData.GoodTag;
        }
        m_bgImage.sprite = IconManager.Instance.GetSpriteByImgName(m_goodInfo.goodBgName);
        ForSell();
        // Tag values 1..4 select limit, hot, return and news respectively; any other value shows
        // none of them.
        m_limitGo.SetActive(m_goodInfo.goodTag == 1 ? true : false);
        m_hotGo.SetActive(m_goodInfo.goodTag == 2 ? true : false);
        m_returnGo.SetActive(m_goodInfo.goodTag == 3 ? true : false);
        m_newsGo.SetActive(m_goodInfo.goodTag == 4 ? true : false);
        // Discount badge starts hidden and is shown only when the rebate loop below matches this
        // kind.
        m_discountImg.gameObject.SetActive(false);
        m_discountText.gameObject.SetActive(false);
        #region 打折
        // Only the first open rebate activity is consulted. m_actPayPoint and m_rebates are
        // parallel lists sharing an index.
        if (UDActMgr.Instance.m_openRebateList.Count > 0)
        {
            m_actPayPoint = UDActMgr.Instance.m_openRebateList[0].m_payPoints;
            m_rebates = UDActMgr.Instance.m_openRebateList[0].m_rebates;
            for (int i = 0; i < m_actPayPoint.Count; i++)
            {
                if ((int)m_goodInfo.kindsId == m_actPayPoint[i])
                {
                    m_discountImg.gameObject.SetActive(true);
                    m_discountText.gameObject.SetActive(true);
                    // Adding 0.5 then truncating rounds half up for positive values: objectNum
                    // 6000 with rebate 0.1 gives (int)600.5 = 600. If the kind appears twice, the
                    // last match sets the text.
                    m_discountText.text = (int)((int)curKindInfo.objList[0].objectNum * m_rebates[i] + 0.5f) + "钻";
                }
            }
        }
        #endregion

        // Renames the buy button to the same string BuyGood sends with the guide event for this
        // kind.
        if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_AWP)
        {
            m_buy.gameObject.name = "AWP_Buy_Icon";
        }
        m_goodName.text = m_goodInfo.goodName;
        // "-1" means no type name. Otherwise the type name is prefixed to the good name with a
        // space; m_typeName stays empty in both cases.
        if (m_goodInfo.typeName.Equals("-1"))
        {
            m_typeName.text = string.Empty;
        }
        else
        {
            m_typeName.text = string.Empty;
            m_goodName.text = m_goodInfo.typeName + " " + m_goodInfo.goodName;
        }
        m_goodIcon.sprite = IconManager.Instance.GetSpriteByImgName(m_goodInfo.goodIcon);
        m_goodIcon.SetNativeSize();
        // UnitNull keeps the prefab's currency sprite; any other unit picks m_spriteUnit by its
        // integer value.
        if (curKindInfo.goodUnit != GameDefine.EN_UnitType.UnitNull)
        {
            m_money.sprite = m_spriteUnit[(int)curKindInfo.goodUnit];
            m_money.SetNativeSize();
        }
        // Base price from the kind record; present/cheap goods, weapons with a store row, and
        // lease goods overwrite it below.
        m_moneyNum.text = curKindInfo.goodPrice.ToString();

        m_xiexian.gameObject.SetActive(false);
        m_vipMoneyNum.gameObject.SetActive(false);

        // The WeChat tag and both amount markers are shown for every GoodCheap good, then
        // narrowed: super diamond keeps only the diamond marker, super gold only the gold one, and
        // other cheap goods neither.
        m_weixinGo.SetActive(m_goodInfo.goodType == GameDefine.EN_GoodType.GoodCheap);
        m_gold770000.SetActive(m_goodInfo.goodType == GameDefine.EN_GoodType.GoodCheap);
        m_diamond7700.SetActive(m_goodInfo.goodType == GameDefine.EN_GoodType.GoodCheap);
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodCheap)
        {
            if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_SuperDiamond)
            {
                m_gold770000.SetActive(false);
            }
            else if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_SuperGold)
            {
                m_diamond7700.SetActive(false);
            }
            else
            {
                m_gold770000.SetActive(false);
                m_diamond7700.SetActive(false);
            }
        }

        // Two-price layout: moneyNum shows the info's price string and vipMoneyNum the kind's
        // price next to the m_xiexian image; these types also show their description text.
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodPresent || m_goodInfo.goodType == GameDefine.EN_GoodType.GoodCheap)
        {
            m_moneyNum.text = m_goodInfo.price;
            m_vipMoneyNum.text = curKindInfo.goodPrice.ToString();
            m_xiexian.gameObject.SetActive(true);
            m_vipMoneyNum.gameObject.SetActive(true);
            m_presentDesText.text = m_goodInfo.goodDescribe;
            m_presentDesText.gameObject.SetActive(true);
        }
        // For weapons with a store row, Price goes in moneyNum and SalePrice in vipMoneyNum.
        if (storeData != null && m_goodInfo.goodType == GameDefine.EN_GoodType.GoodWeapen)
        {
            m_moneyNum.text = storeData.Price.ToString();
            m_vipMoneyNum.text = storeData.SalePrice.ToString();
            m_xiexian.gameObject.SetActive(true);
            m_vipMoneyNum.gameObject.SetActive(true);
        }

        // The level image stays hidden on both paths; the text is filled only for weapons with a
        // positive level, e.g. level 3 gives "Lv3".
        if (m_goodInfo.goodLv <= 0 || m_goodInfo.goodType != GameDefine.EN_GoodType.GoodWeapen)
        {
            m_lvImg.gameObject.SetActive(false);
        }
        else
        {
            m_lvImg.gameObject.SetActive(false);
            m_lvText.text = string.Format("{0}{1}", "Lv", m_goodInfo.goodLv);
        }

        // The double badge depends on the first-diamond-purchase check; other types keep the
        // hidden state from ForSell.
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodDiamond)
        {
            if (SaveManager.Instance.CheckFirstBuyDiamond())
            {
                m_double.SetActive(true);
            }
            else
            {
                m_double.SetActive(false);
            }
        }

        // Gold and diamond packs hide the songboard and show a pack label sprite chosen by kind.
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodGold || m_goodInfo.goodType == GameDefine.EN_GoodType.GoodDiamond)
        {
            m_songboard.SetActive(false);
            string StrMark = string.Empty;
            switch (m_goodInfo.kindsId)
            {
                case BuyManager.EN_KindType.e_SmallGold:
                    StrMark = "z_jinbuy1";
                    break;
                case BuyManager.EN_KindType.e_BigGOld:
                    StrMark = "z_jinbuy2";
                    break;
                case BuyManager.EN_KindType.e_VeryBigGold:
                    StrMark = "z_jinbuy3";
                    break;
                case BuyManager.EN_KindType.e_SmallDiamond:
                    StrMark = "z_zuanbuy1";
                    break;
                case BuyManager.EN_KindType.e_BigDiamond:
                    StrMark = "z_zuanbuy2";
                    break;
                case BuyManager.EN_KindType.e_BigBigDiamond:
                    StrMark = "z_zuanbuy3";
                    break;
                case BuyManager.EN_KindType.e_VeryBigDiamond:
                    StrMark = "z_zuanbuy4";
                    break;
            }

            m_buyNum.GetComponent<Image>().sprite = IconManager.Instance.GetSpriteByImgName(StrMark);
        }
        else
        {
            m_songboard.SetActive(false);
            m_buyNum.SetActive(false);
        }
        
        // Lease goods: the star count is the last character of the first object's id_star field,
        // so it is a single digit, and a value ending in 5 leaves indexes 0..4 active. int.Parse
        // throws if that character is not a digit.
        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodLease)
        {
            m_starPanel.SetActive(true);
            string id_star = items.Instance().getById(curKindInfo.objList[0].objectId.ToString(), "id_star");
            int stars = int.Parse(id_star.Substring(id_star.Length - 1, 1));
            for (int i = 0; i < m_starmax; i++)
            {
                objectList[i].SetActive(true);
                if (i >= stars)
                {
                    objectList[i].SetActive(false);
                }
            }
            m_maxFireGo.gameObject.SetActive(true);
            m_maxFireText.gameObject.SetActive(true);
            // The trial-duration label is filled with the item's use_time field.
            m_maxFireText.text = string.Format("体验时间：{0}小时", items.Instance().getById(curKindInfo.objList[0].objectId.ToString(), "use_time"));

            m_buyLimitGo.SetActive(true);
            // Remaining purchases = buyLimit minus the saved count, e.g. a limit of 3 with 1
            // bought shows 2.
            m_buyLimitText.text = "剩余购买次数:" + ((int)curKindInfo.buyLimit - sgoodData.m_count);
            m_moneyNum.text = m_goodInfo.price;
            m_vipMoneyNum.text = curKindInfo.goodPrice.ToString();
            m_xiexian.gameObject.SetActive(true);
            m_vipMoneyNum.gameObject.SetActive(true);
        }

        // Ownership is re-queried on every CreateGood and stored back into the info, which
        // BuyGood's later type-5 check and layout rely on.
        m_goodInfo.goodHaveNum = BuyManager.GetInstance().IsHavedByKindId(m_goodInfo.kindsId);
        // Owned goods hide the buy button, all tags, prices and the WeChat tag, and show the owned
        // badge. Lease goods show sold-out instead and drop the buy-limit line.
        if (m_goodInfo.goodHaveNum)
        {
            m_haveText.text = string.Format("{0}", "已拥有");
            m_buy.gameObject.SetActive(false);
            m_newsGo.SetActive(false);
            m_limitGo.SetActive(false);
            m_hotGo.SetActive(false);
            m_returnGo.SetActive(false);
            m_haveImg.gameObject.SetActive(true);
            m_money.gameObject.SetActive(false);
            m_xiexian.gameObject.SetActive(false);
            m_moneyNum.gameObject.SetActive(false);
            m_vipMoneyNum.gameObject.SetActive(false);
            m_weixinGo.SetActive(false);
            if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodLease)
            {
                m_sellOutGo.SetActive(true);
                m_haveImg.gameObject.SetActive(false);
                m_buyLimitGo.SetActive(false);
            }
        }
        else
        {
            // Not owned: the buy button and its text button are made interactable again, since
            // this entry may have been filled earlier.
            m_buy.interactable = true;
            m_buyText.interactable = true;
            m_haveImg.gameObject.SetActive(false);
        }
        // Only weapons keep the star panel and get the icon button for the description board.
        if (m_goodInfo.goodType != GameDefine.EN_GoodType.GoodWeapen)
        {
            m_starPanel.SetActive(false);
        }
        else
        {
            m_goodBtn.enabled = true;
            // dataID must parse as an int, otherwise int.Parse throws FormatException; the star
            // level sets how many stars stay active.
            int startLevel = WeaponDataManager.instance.getWeaponStarLevel(int.Parse(m_goodInfo.dataID));
            for (int i = 0; i < m_starmax; i++)
            {
                objectList[i].SetActive(true);
                if (i >= startLevel)
                {
                    objectList[i].SetActive(false);
                }
            }
            m_maxFireGo.gameObject.SetActive(true);
            m_maxFireText.gameObject.SetActive(true);
            m_maxFireText.text = m_goodInfo.maxFire;
            // Not owned. If the shop table's sell_icon for this good is 1, the weapon is shown as
            // not for sale. A star level of 6 or more swaps the plain marker for the gold one, and
            // the text comes from sell_describe.
            if (WeaponDataManager.instance.IsNoHaveGunById(int.Parse(m_goodInfo.dataID)))
            {
                if (shop.Instance().getIntById(m_goodInfo.goodId.ToString(), "sell_icon") == 1)
                {
                    NotForSell();
                    if (startLevel >= 6)
                    {
                        m_nosell.SetActive(false);
                        m_nosellGold.SetActive(true);
                    }
                    m_newsGo.SetActive(false);
                    m_limitGo.SetActive(false);
                    m_hotGo.SetActive(false);
                    m_returnGo.SetActive(false);
                    m_nosellText.text = shop.Instance().getById(m_goodInfo.goodId.ToString(), "sell_describe");
                }


            }
            else
            {
                // Owned weapon: same owned layout as above, applied here as well.
                m_haveText.text = string.Format("{0}", "已拥有");
                m_buy.gameObject.SetActive(false);
                m_haveImg.gameObject.SetActive(true);
                m_money.gameObject.SetActive(false);
                m_moneyNum.gameObject.SetActive(false);
                m_buy.gameObject.SetActive(false);
                m_newsGo.SetActive(false);
                m_limitGo.SetActive(false);
                m_hotGo.SetActive(false);
                m_returnGo.SetActive(false);
            }
        }

        if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodCheap)
        {
            m_goodBtn.enabled = true;
        }

        // The shop table is read at row goodId - 1. Label 1 shows group2 and label 2 shows group1;
        // any other value hides the whole Discount object.
        if (type == 5 && !m_goodInfo.goodHaveNum)
        {

            int spLabel = shop.Instance().getInt(m_goodInfo.goodId - 1, "special_label");
            m_discount.gameObject.SetActive(true);

            switch (spLabel)
            {
                case 1:
                    m_type2.gameObject.SetActive(true);
                    m_type1.gameObject.SetActive(false);
                    break;
                case 2 :
                    m_type2.gameObject.SetActive(false);
                    m_type1.gameObject.SetActive(true);
                    break;
                default:
                    m_discount.gameObject.SetActive(false);
                    break;
            }

        }
        else 
        {
            m_discount.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the click sound, sets the report source and records a view for this kind. For AWP it
    /// also sends the guide click event, whose name matches the button renamed in CreateGood. It
    /// then buys the current good.
    /// </summary>
    public void BuyGood()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_SHOP;
        DataReportManager.instance.DataEyeForView(m_goodInfo.kindsId, 1);
        if (m_goodInfo.kindsId == BuyManager.EN_KindType.e_AWP)
        {
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "AWP_Buy_Icon");
        }
        
        ShopBuy(m_goodInfo);
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// True only when the kind's price unit is RMB; ShopBuy then sends the purchase to SDK payment.
    /// </summary>
    public bool IsNeedSdk()
    {
        return (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit == GameDefine.EN_UnitType.UnitRMB);
    }

    /// <summary>
    /// Compares the balance, truncated to int, with the price as a float, so 120 diamonds against a
    /// price of 120 passes. A unit not handled by the switch leaves canBuy false.
    /// </summary>
    private bool IsCanBuy()
    {
        bool canBuy = false;
        BuyManager.KindsInfo kindsInfo = BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId);
        switch (kindsInfo.goodUnit)
        {
            case GameDefine.EN_UnitType.UnitRMB:
                canBuy = (int)PlayerDataManager.GetInstance().GoldMoney >= (float)BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice;
                break;

            case GameDefine.EN_UnitType.UnitDiamond:
                BuyManager.KindsInfo temp = BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId);
                float oo = (float)temp.goodPrice;
                canBuy = (int)PlayerDataManager.GetInstance().Diamonds >= oo;
                break;

            case GameDefine.EN_UnitType.UnitGold:
                canBuy = (int)PlayerDataManager.GetInstance().GoldMoney >= (float)BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodPrice;
                break;
        }
        return canBuy;
    }

    public void ShopBuy(ShopManager.GoodInfor goodInfo)
    {
        // Replaces the stored info, while curKindInfo keeps whatever CreateGood last loaded; price
        // and unit below come from it.
        m_goodInfo = goodInfo;

        if (!IsNeedSdk())
        {
            if (IsCanBuy())
            {
                // 武器商品记录购买次数
                if (m_goodInfo.goodType == GameDefine.EN_GoodType.GoodWeapen)
                {
                    DataReportManager.instance.BuyGun(m_goodInfo.goodName, 1);
                }
                // Enough balance: weapons are first recorded as a gun purchase, then BuyManager
                // performs the buy with the kind's unit and price.
                BuyManager.GetInstance().ShopBuy(m_goodInfo.kindsId, curKindInfo.goodUnit, (float)curKindInfo.goodPrice, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
            }
                
            else
            {
                // Short of funds: a deficiency flag is set and the source reported, then
                // diamond-priced goods get a kind-specific offer and all others the gold gift.
                PresentModel.m_isDeficiency = true;
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_SHOP;
                if (BuyManager.GetInstance().GetKindsById(m_goodInfo.kindsId).goodUnit == GameDefine.EN_UnitType.UnitDiamond)
                {
                    SpecialProccess();
                }
                else
                {
                    PopUiManager.GetInstance().ShowGoldGift();
                }

            }

            // Returning here keeps the in-game currency path from also reaching the SDK call
            // below.
            return;
        }

        BuyManager.GetInstance().ShopBuy(goodInfo.kindsId, "11", EN_PAYMENT.SDK);
    }
    /// <summary>
    /// Chooses which offer to open when diamonds are short. For the four paired gun kinds it shows
    /// a gift popup only if neither of the two listed gun ids is held (count of 0 or less);
    /// otherwise, and for unlisted kinds, it shows the diamond gift sized to curKindInfo.goodPrice.
    /// </summary>
    private void SpecialProccess()
    {
        switch (m_goodInfo.kindsId)
        {
            case BuyManager.EN_KindType.e_YellowAK47:
            case BuyManager.EN_KindType.e_YellowM82A1:
                if (GunDataManager.Instance.GetSameGun(1104) <= 0
                    && GunDataManager.Instance.GetSameGun(1204) <= 0)
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BestGod, true);
                }
                else
                {
                    PopUiManager.GetInstance().ShowDiamondGift(curKindInfo.goodPrice);
                }
                break;
            case BuyManager.EN_KindType.e_FRF2:
            case BuyManager.EN_KindType.e_FAL:
                if (GunDataManager.Instance.GetSameGun(1103) <= 0
                   && GunDataManager.Instance.GetSameGun(1202) <= 0)
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_EliteGift, true);
                }
                else
                {
                    PopUiManager.GetInstance().ShowDiamondGift(curKindInfo.goodPrice);
                }
                break;
            case BuyManager.EN_KindType.e_DRAGON:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_LQGift, true);
                break;
            case BuyManager.EN_KindType.e_Phoenix:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FQGift, true);
                break;
            case BuyManager.EN_KindType.e_AzureDragonGift:
                PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_AzureDragonGift, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP, false);
                break;
            case BuyManager.EN_KindType.e_RosefinchGift:
                PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_RosefinchGift, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP, false);
                break;
            case BuyManager.EN_KindType.e_Terminator:
                // e_Terminator opens the e_TenStarGift point, not a point for its own kind.
                PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_TenStarGift, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP, false);
                break;
            default:
                PopUiManager.GetInstance().ShowDiamondGift(curKindInfo.goodPrice);
                break;
        }
    }
}
