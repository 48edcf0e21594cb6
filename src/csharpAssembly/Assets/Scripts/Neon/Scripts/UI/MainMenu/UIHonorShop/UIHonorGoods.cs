/*
 * Drives one card of the honor shop grid. Refesh takes a HonorGoods record, looks up its pay info
 * from BuyManager without the server and sets the currency icon; Refresh then resets the shared
 * widgets and lets the weapon or item branch decide what stays visible. Buying follows the
 * currency unit: honor purchases are settled on the client at once, while RMB purchases start an
 * SDK payment and finish only when the SDKPAYHANDLE event for this card's kind arrives, which
 * sends a server report whose reply updates the buy count and redraws the card. Refesh must run
 * before any button click or callback, because both read curData and curPayInfo.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Network;
using pvp;
using UnityEngine;
using UnityEngine.UI;

public class UIHonorGoods : MonoBehaviour
{
    private Button m_goodBtn;
    private Image m_bgImage;
    private Text m_goodName;
    private Image m_goodIcon;
    private Image m_money;
    private Text m_moneyNum;
    private Image m_xiexian;
    private Text m_vipMoneyNum;
    private Button m_buy;
    private Button m_buyText;
    private Image m_haveImg;
    private Text m_haveText;
    private Image m_discountImg;
    private Text m_discountText;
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
    /// Star icons z_star1 to z_star6 in order, so index i holds star i+1; filled in Awake and
    /// trimmed by SetWeaponGoods.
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

    /// <summary>
    /// Goods shown by this card, set by Refesh; its CurBuyNumber is also overwritten by the server
    /// reply in OnSMSPaySuccess.
    /// </summary>
    private HonorGoods curData;
    /// <summary>
    /// Pay info for curData.GoodsID, fetched in Refesh; BuyGoods, OnSdkCallBack and SMSPaySuccess
    /// all read its kind, unit, price and limit from here.
    /// </summary>
    private BuyManager.KindsInfo curPayInfo;

    /// <summary>
    /// Looks up every child widget by hierarchy path once; Find returns null for a missing path and
    /// the following call then throws, so renaming children in the prefab needs matching path
    /// changes here.
    /// </summary>
    void Awake()
    {
        m_goodBtn = transform.Find("goodIcon").GetComponent<Button>();
        m_bgImage = GetComponent<Image>();
        m_buyLimitGo = transform.Find("buyLimit").gameObject;
        m_sellOutGo = transform.Find("Tag/sellout").gameObject;
        m_buyLimitText = transform.Find("buyLimit/Text").GetComponent<Text>();
        m_goodName = transform.Find("goodName").GetComponent<Text>();
        m_goodIcon = transform.Find("goodIcon").GetComponent<Image>();
        m_money = transform.Find("money").GetComponent<Image>();
        m_moneyNum = transform.Find("moneyNum").GetComponent<Text>();
        m_xiexian = transform.Find("moneyNum/Image").GetComponent<Image>();
        m_vipMoneyNum = transform.Find("vipmoneyNum").GetComponent<Text>();
        m_buy = transform.Find("buy").GetComponent<Button>();
        // The label under the buy button is itself a Button, so both are wired to BuyGoods below
        // and both get their interactable flag set together.
        m_buyText = transform.Find("buy/text").GetComponent<Button>();
        m_haveImg = transform.Find("Tag/haveImg").GetComponent<Image>();
        m_haveText = m_haveImg.transform.Find("haveText").GetComponent<Text>();
        m_discountImg = transform.Find("Tag/discount").GetComponent<Image>();
        m_discountText = m_discountImg.transform.Find("discountText").GetComponent<Text>();
        m_songboard = transform.Find("Tag/songboard").gameObject;
        m_songNum = transform.Find("Tag/songboard/songnum").GetComponent<Text>();
        m_buyNum = transform.Find("Num/buyName").gameObject;
        m_nosell = transform.Find("Tag/nosell").gameObject;
        m_nosellGold = transform.Find("Tag/nosellGold").gameObject;
        m_nosellText = transform.Find("nosellText").GetComponent<Text>();
        m_presentDesText = transform.Find("DesText").GetComponent<Text>();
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
        objectList = new List<GameObject>();
        // Collects exactly six stars; SetWeaponGoods shows the first num of them.
        for (int i = 1; i <= 6; i++)
        {
            GameObject go = transform.Find("starPanel/z_star" + i).gameObject;
            objectList.Add(go);
        }

        m_buy.onClick.AddListener(BuyGoods);
        m_buyText.onClick.AddListener(BuyGoods);
    }
    void OnEnable()
    {
        // Subscribes only while enabled, so an SDK result that arrives while the card is hidden is
        // not handled by this card.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }
    void OnDisable()
    {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }
    /// <summary>
    /// Entry point the shop list calls for each card. Only the RMB and honor units set an icon; any
    /// other unit keeps the previous sprite, which matters because the shop reuses cards for
    /// different goods.
    /// </summary>
    public void Refesh(HonorGoods goods)
    {
        curData = goods;
        // GoodsID is cast straight to the kind enum, so shop ids and kind ids must share one
        // numbering.
        curPayInfo = BuyManager.GetInstance().GetKindsByIdNoServer((BuyManager.EN_KindType)goods.GoodsID);
        if (curPayInfo.goodUnit == GameDefine.EN_UnitType.UnitRMB)
        {
            m_money.sprite = IconManager.Instance.GetSpriteByImgName("z_rmb");
        }
        else if (curPayInfo.goodUnit == GameDefine.EN_UnitType.UnitHonor)
        {
            m_money.sprite = IconManager.Instance.GetSpriteByImgName("icon_honor");
        }
        m_money.SetNativeSize();
        Refresh();
    }
    /// <summary>
    /// Rebuilds the card from curData and curPayInfo; also called after each completed purchase so
    /// the owned state and daily count update in place.
    /// </summary>
    private void Refresh()
    {
		// A grow-up gift with a saved count above zero hides the whole card; the rest of the
		// method still runs on the hidden object.
		if(curPayInfo.kindId==BuyManager.EN_KindType.e_GrowUpGift)
		{
            SGood sg = SaveManager.Instance.LoadSGoodById((int)curPayInfo.kindId);
            if (sg.m_count > 0)
            {
                gameObject.SetActive(false);
            }
		}
        // ForSell turns the shared widgets on and the branch-specific ones off, so the lines below
        // and the type branch only change what differs; without it a reused card would keep
        // widgets from its previous goods.
        ForSell();
        m_bgImage.sprite = IconManager.Instance.GetSpriteByImgName(curData.FrameName);
        m_bgImage.SetNativeSize();
        m_goodIcon.sprite = IconManager.Instance.GetSpriteByImgName(curData.GoodsIcon);
        m_goodIcon.SetNativeSize();
        // A GoodsTypeDes of "-1" means no prefix; otherwise it is joined before the name with a
        // space, so prefix A and name B give "A B".
        if (curData.GoodsTypeDes.Equals("-1"))
        {
            m_goodName.text = curData.Name;
        }
        else
        {
            m_goodName.text = curData.GoodsTypeDes + " " + curData.Name;
        }

        // GoodsTag picks at most one of four badges: 1 limit, 2 hot, 3 return, 4 news; any other
        // value shows none.
        m_limitGo.SetActive((curData.GoodsTag == 1));
        m_hotGo.SetActive((curData.GoodsTag == 2));
        m_returnGo.SetActive((curData.GoodsTag == 3));
        m_newsGo.SetActive((curData.GoodsTag == 4));
        m_weixinGo.SetActive(false);
        m_gold770000.SetActive(false);
        m_diamond7700.SetActive(false);
        m_discountImg.gameObject.SetActive(false);
        m_songboard.SetActive(false);
        m_buyNum.gameObject.SetActive(false);
        m_xiexian.gameObject.SetActive(false);
        m_vipMoneyNum.gameObject.SetActive(false);
        m_presentDesText.gameObject.SetActive(false);
        m_moneyNum.text = curPayInfo.goodPrice.ToString();
        // Type 1 is a weapon card and type 2 an item card; any other type keeps the ForSell
        // defaults, including the star panel and the owned badge.
        switch (curData.GoodsType)
        {
            case 1:
                SetWeaponGoods();
                break;
            case 2:
                SetItemGoods();
                break;
        }
    }

    private void SetWeaponGoods()
    {
        // DataID is parsed as an int weapon id, so a non-numeric DataID throws FormatException
        // here.
        int num = WeaponDataManager.instance.getWeaponStarLevel(int .Parse(curData.DataID));
        // Shows stars 0 to num-1 and hides the rest: num 4 leaves z_star1 to z_star4 on and
        // z_star5, z_star6 off; num 0 hides all, and any num above 6 shows all six.
        for (int i = 0; i < objectList.Count; i++)
        {
            objectList[i].SetActive(true);
            if (i >= num)
            {
                objectList[i].SetActive(false);
            }
        }
        m_maxFireGo.gameObject.SetActive(true);
        m_maxFireText.gameObject.SetActive(true);
        m_maxFireText.text = curData.MaxFire;
        // An owned weapon hides the buy button, the price widgets and all badges and shows the
        // owned label instead.
        if (BuyManager.GetInstance().IsHavedByKindId(curPayInfo.kindId))
        {
            string ss;
            ss = string.Format("{0}", "已拥有");
            m_haveText.text = ss;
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

        }
        else
        {
            // Not owned: both buy controls are made clickable again and the price widgets stay as
            // ForSell left them.
            m_buy.interactable = true;
            m_buyText.interactable = true;
            m_haveImg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Item cards show no stars, badges or owned label; they show the description text and, unless
    /// rebuyable, a daily-limit line.
    /// </summary>
    private void SetItemGoods()
    {
        m_haveImg.gameObject.SetActive(false);
        m_starPanel.SetActive(false);
        m_limitGo.SetActive(false);
        m_hotGo.SetActive(false);
        m_returnGo.SetActive(false);
        m_newsGo.SetActive(false);
        m_buyLimitGo.SetActive(true);
        m_presentDesText.gameObject.SetActive(true);
        m_presentDesText.text = curData.GoodsDes;
        // Rebuyable items skip the daily limit, so the limit line is hidden again and the buy
        // button stays visible.
        if (curPayInfo.reBuy)
        {
            m_buyLimitGo.SetActive(false);
            return;
        }
        // Remaining purchases are buyLimit minus CurBuyNumber: limit 3 with 1 bought shows 2; with
        // 3 bought the buy button is hidden and the limit-reached text shown instead.
        if (curPayInfo.buyLimit <= curData.CurBuyNumber)
        {
            m_buy.gameObject.SetActive(false);
            m_buyLimitText.text = "今日购买已达上限";
        }
        else
        {
            m_buyLimitText.text = "今日可购次数:" + (curPayInfo.buyLimit - curData.CurBuyNumber);
        }
    }
    /// <summary>
    /// Resets the card to its base layout at the start of every Refresh. It also disables the
    /// icon's Button component, so tapping the icon does nothing.
    /// </summary>
    public void ForSell()
    {
        m_money.gameObject.SetActive(true);
        m_moneyNum.gameObject.SetActive(true);
        m_vipMoneyNum.gameObject.SetActive(true);
        m_buy.gameObject.SetActive(true);
        m_haveImg.gameObject.SetActive(true);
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
    /// Handler for both buy controls; the path depends on the currency unit, and any other unit
    /// does nothing.
    /// </summary>
    public void BuyGoods()
    {
        switch (curPayInfo.goodUnit)
        {
            case GameDefine.EN_UnitType.UnitRMB:
                // A buyLimit of -1 means unlimited; otherwise the current count must be below the
                // limit. This only starts the SDK payment, and the purchase completes in
                // OnSdkCallBack.
                if (curData.CurBuyNumber < curPayInfo.buyLimit || curPayInfo.buyLimit == -1)
                {
                    BuyManager.GetInstance().ShopBuy(curPayInfo.kindId, "0", EN_PAYMENT.SDK);
                }
                else
                {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "已经超出购买上限", false);
                }
                break;
            case GameDefine.EN_UnitType.UnitHonor:
                // Honor purchases settle at once: the price is deducted, the shop buy count is
                // raised and re-synced, weapons are reported, the goods are granted and the card
                // redraws. Too little honor opens the honor gift popup instead and changes nothing
                // else.
                if (CurrencyManager.Instance.Honor >= curPayInfo.goodPrice)
                {
                    CurrencyManager.Instance.AddHonor(-curPayInfo.goodPrice, 49);
                    HonorShopManager.Instance.AddHonorShopBuyNum((int)curPayInfo.kindId);
                    HonorShopManager.Instance.SetGoodsBuyNum();
                    if (curData.GoodsType == 1)
                    {
                       DataReportManager.instance.BuyGun(curData.Name, 49);
                    }
                    BuyManager.GetInstance().AddObject(curPayInfo.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_HONORSHOP);
                    Refresh();
                }
                else
                {
                    PopUiManager.GetInstance().ShowHonorGift(DataReportManager.EN_ITEMSOURCE.ITEM_HONORSHOP);
                }
                break;
        }
    }
    private void OnSdkCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        // Every enabled card receives every SDK result, so the kind check keeps the follow-up to
        // the card whose goods were paid for; any state other than success is ignored.
        if (arg2 == EN_PAYSTATE.PAYSTATE_SUCCESS && arg1 == curPayInfo.kindId)
        {
            SMSPaySuccess();
        }
    }
    /// <summary>
    /// Reports a successful SDK payment to the server. The order is saved locally as un-uploaded
    /// before the request, and OnSMSPaySuccess deletes it only after a status 0 reply, so a failed
    /// or lost request leaves the saved order in place.
    /// </summary>
    private void SMSPaySuccess()
    {
        uint cmd = 100012;
        RMBPaySuccessReq req = new RMBPaySuccessReq();
        req.packge_info = new PackgeInfo();
        // The kind enum is cast to int and then uint, so the package id is the kind's numeric
        // value.
        req.packge_info.packge_ID = (uint)(int)curPayInfo.kindId;
        req.packge_info.packge_num = 1;
        // Sends the count held before this purchase; the reply's cur_buy_num later replaces the
        // local value.
        req.packge_info.cur_buy_num = curData.CurBuyNumber;
        req.packge_info.money_type = (uint)curPayInfo.goodUnit;
        req.statistics_info = new RMBStatisticsInfo();
        req.statistics_info.etatistics_uid = FunctionSwitch.UID;
        req.statistics_info.pay_platform_type = GlobalData.PayPlatform;
        req.statistics_info.total_money = (uint)SaveManager.Instance.LoadCostMoney();
        req.statistics_info.cur_money = (uint)SaveManager.Instance.LoadHonorCostMoney();
        SaveManager.Instance.SaveUnUploadOrder(req.packge_info.packge_ID,

        req.packge_info.cur_buy_num);
        HttpUtility.Instance.HttpRequest(Http_Domain.User, false, true, cmd, req, OnSMSPaySuccess);

    }
    /// <summary>
    /// A null reply or a nonzero status changes nothing, so the card and the saved local order stay
    /// as they were.
    /// </summary>
    private void OnSMSPaySuccess(uint cmd, byte[] content)
    {
        RMBPaySuccessRes rep = PackCodec.Deserialize<RMBPaySuccessRes>(content);
        if (rep != null)
        {
            if (rep.status == 0)
            {
                curData.CurBuyNumber = rep.packge_info.cur_buy_num;
                // The goods are granted on the client only when the goods table's "net" field for
                // this kind is above zero.
                int id = goods.Instance().getIntById(((int)curPayInfo.kindId).ToString(), "net");
                if (id > 0)
                {
                    BuyManager.GetInstance().AddObject(curPayInfo.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_HONORSHOP);
                }
                SaveManager.Instance.DeleteLocalOrder();
                HonorShopManager.Instance.AddHonorShopBuyNum((int)curPayInfo.kindId);
                Refresh();
            }
        }
    }
}
