/*
 * Drives one reputation-shop tile. Refesh takes a HonorGoods record, resolves its BuyManager
 * purchase kind, and sets the icon, frame, price and name. ForSell then resets every widget to the
 * for-sale state, and Fresh applies the state for the goods type. Type 1 goods are weapons with
 * stars, a max-fire label and an owned check; type 2 goods hide the stars and the owned tag.
 * Buying pays with reputation through CreditGoodsMgr, grants the kind through BuyManager and
 * re-runs Fresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using DG.Tweening;
using ObscuredTypes = CodeStage.AntiCheat.ObscuredTypes;

public class UICreditGoods : MonoBehaviour {
    private Button m_goodBtn;
    private Image m_bgImage;
    private Text m_goodName;
    private Image m_goodIcon;
    private Image m_money;
    private Text m_moneyNum;
    private Button m_buy;
    private Image m_haveImg;
    private Text m_haveText;
    private GameObject m_starPanel;
    private GameObject m_maxFireGo;
    private Text m_maxFireText;
    private List<GameObject> objectList;
    private Text m_presentDesText;

    private void Awake()
    {
        m_goodBtn = transform.Find("goodIcon").GetComponent<Button>();
        m_bgImage = GetComponent<Image>();
        m_goodName = transform.Find("goodName").GetComponent<Text>();
        m_goodIcon = transform.Find("goodIcon").GetComponent<Image>();
        m_money = transform.Find("money").GetComponent<Image>();
        m_moneyNum = transform.Find("moneyNum").GetComponent<Text>();
        m_buy = transform.Find("buy").GetComponent<Button>();
        m_haveImg = transform.Find("Tag/haveImg").GetComponent<Image>();
        m_haveText = m_haveImg.transform.Find("haveText").GetComponent<Text>();
        m_starPanel = transform.Find("starPanel").gameObject;
        m_maxFireGo = transform.Find("maxFire").gameObject;
        m_maxFireText = transform.Find("maxFire/maxFireText").GetComponent<Text>();

        objectList = new List<GameObject>();
        // Collects the six star images z_star1 to z_star6 in order, so index i is star i+1 when
        // SetWeaponGoods shows the first starNum of them.
        for(int i = 1; i <= 6; i++)
        {
            GameObject obj = transform.Find("starPanel/z_star" + i.ToString()).gameObject;
            objectList.Add(obj);
        }
        m_buy.onClick.AddListener(BuyGoods);
        
    }

    private HonorGoods curData;
    BuyManager.KindsInfo curPayInfo;
    public void Refesh(HonorGoods goods)
    {
        curData = goods;
        // GoodsID is cast straight to a BuyManager kind, and its kindId is used later for the
        // owned check and for granting the purchase.
        curPayInfo = BuyManager.GetInstance().GetKindsByIdNoServer((BuyManager.EN_KindType)goods.GoodsID);
        switch (curData.GoodsType)
        {
            case 1:
                m_goodIcon.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(curData.DataID, "wpn_config"));
                break;
            case 2:
                m_goodIcon.sprite = IconManager.Instance.GetSpriteByImgName(items.Instance().getById(curData.DataID, "items_pic"));
                break;
            default:
                break;
        }
        m_goodIcon.SetNativeSize();
        m_bgImage.sprite = IconManager.Instance.GetSpriteByImgName(curData.FrameName);
        m_bgImage.SetNativeSize();
        m_money.sprite = IconManager.Instance.GetSpriteByImgName("shop_shengwang_coin");
        m_money.SetNativeSize();
        m_money.rectTransform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        m_goodName.text = curData.Name;
        m_moneyNum.text = curData.OriginalPrice.ToString();
        // ForSell must run before Fresh because tiles are reused for different goods. Without the
        // reset, an owned weapon's hidden buy button and price would carry over to the next goods.
        ForSell();
        Fresh();
    }

    private void Fresh()
    {
        if (curData == null)
            return;

        switch (curData.GoodsType)
        {
            case 1:
                SetWeaponGoods();
                break;
            case 2:
                SetItemGoods();
                break;
            default:
                break;
        }
    }

    private void SetWeaponGoods()
    {
        int starNum = WeaponDataManager.instance.getWeaponStarLevel(int.Parse(curData.DataID));
        
        for(int i = 0; i < objectList.Count; i++)
        {
            objectList[i].SetActive(true);
            // Shows the first starNum stars. With starNum 3, indices 0 to 2 stay on and 3 to 5 are
            // hidden; starNum 0 hides all, and any value above 6 shows all six.
            if (i >= starNum)
                objectList[i].SetActive(false);
        }

        m_maxFireGo.gameObject.SetActive(true);
        // A MaxFire of "-1" hides only the value text; the maxFire object itself stays visible.
        if(curData.MaxFire == "-1")
        {
            m_maxFireText.gameObject.SetActive(false);
        }
        else
        {
            m_maxFireText.gameObject.SetActive(true);
            m_maxFireText.text = curData.MaxFire;
        }
        
        // Owned weapons swap the buy button, coin and price for the owned tag labelled 已拥有
        // (owned).
        if (BuyManager.GetInstance().IsHavedByKindId(curPayInfo.kindId))
        {
            m_haveText.text = string.Format("{0}", "已拥有");
            m_buy.gameObject.SetActive(false);
            m_haveImg.gameObject.SetActive(true);
            m_money.gameObject.SetActive(false);
            m_moneyNum.gameObject.SetActive(false);
        }
        else
        {
            m_buy.interactable = true;
            m_haveImg.gameObject.SetActive(false);
        }
    }


    private void SetItemGoods()
    {
        m_haveImg.gameObject.SetActive(false);
        m_starPanel.SetActive(false);
    }

    public void ForSell()
    {
        m_money.gameObject.SetActive(true);
        m_moneyNum.gameObject.SetActive(true);
        m_buy.gameObject.SetActive(true);
        m_haveImg.gameObject.SetActive(true);
        m_starPanel.SetActive(true);

        m_maxFireText.gameObject.SetActive(false);
        m_maxFireGo.gameObject.SetActive(false);

        m_goodBtn.enabled = false;
    }

    public void BuyGoods()
    {
        // OriginalPrice is compared and deducted as an ObscuredInt; Refesh shows the same value as
        // the price label.
        ObscuredTypes.ObscuredInt cost = (ObscuredTypes.ObscuredInt)curData.OriginalPrice;
        if (CreditGoodsMgr.Instance.GetCreditNum() >= cost)
        {
            // Spends the price by adding its negative, then grants the kind with ITEM_CREDITGET as
            // the source.
            CreditGoodsMgr.Instance.AddCredit(-cost);
            BuyManager.GetInstance().AddObject(curPayInfo.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_CREDITGET);
        }
        else
        {
            // When reputation is short, a custom dialog says the purchase failed and nothing is
            // spent.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "声望不足，购买失败");
        }
        // Runs after both branches, so the tile reflects ownership right after a successful buy.
        Fresh();
    }
    
}
