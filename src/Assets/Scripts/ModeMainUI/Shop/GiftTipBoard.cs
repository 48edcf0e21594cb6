/*
 * Shows one gift pack offer and buys it either by SDK payment or with diamonds. SetKindInfo must
 * be called before either button is used, because Buy and CloseWindow read kindInfo. A BUYSTATE
 * event only marks the board for removal, and the removal itself happens in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftTipBoard : MonoBehaviour
{
    /// <summary>
    /// Purchase position passed to ShopBuy. It stays "00" unless SetKindInfo supplies another
    /// value, and SetKindInfo's own default is "0".
    /// </summary>
    private string posID = "00";
    Text DesText;
    Image giftIconImage;
    Button buyButton;
    Button closeButton;
    //当前商品id
    BuyManager.KindsInfo kindInfo;
    private bool m_isRemove;

    void Awake()
    {
        giftIconImage = transform.Find("CurUi/GiftBoard/GiftIcon").GetComponent<Image>();
        buyButton = transform.Find("CurUi/GiftBoard/BuyButton").GetComponent<Button>();
        closeButton = transform.Find("CurUi/GiftBoard/CloseButton").GetComponent<Button>();
        vp_GlobalEvent.Register(EventName.BUYSTATE, OnCloseWindow);
        buyButton.onClick.AddListener(Buy);
        closeButton.onClick.AddListener(CloseWindow);
    }

    void OnDestroy()
    {
        buyButton.onClick.RemoveAllListeners();
        closeButton.onClick.RemoveAllListeners();
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, OnCloseWindow);
    }

    void Update()
    {
        // m_isRemove is never cleared, so RemovePopUI is requested on every frame until this
        // object is gone.
        if (m_isRemove)
        {
            PopUiManager.GetInstance().RemovePopUI(gameObject);
        }
    }

    private void OnCloseWindow()
    {
        m_isRemove = true;
    }

    /// <summary>
    /// 刷新专属大礼包
    /// </summary>
    public void SetKindInfo(BuyManager.KindsInfo data,string pos = "0")
    {
        posID = pos;
        kindInfo = data;
        //刷新界面背景和支付类型
        giftIconImage.sprite = IconManager.Instance.GetSpriteByImgName(kindInfo.preName);
    }

    void Buy()
    {
        if (kindInfo.goodUnit == GameDefine.EN_UnitType.UnitRMB)
        {
            BuyManager.GetInstance().ShopBuy(kindInfo.kindId, posID, EN_PAYMENT.SDK);
        }
        else if (kindInfo.goodUnit == GameDefine.EN_UnitType.UnitDiamond)
        {
            // Casts to float and then to int, which truncates toward zero: a price of 30.7 becomes
            // 30 diamonds.
            int m_price = (int)(float)kindInfo.goodPrice;
            // DiamondsChange receives the negative price, and its result picks the branch. On
            // success the spend is reported, listeners learn that player data changed, the board
            // closes and the goods are added.
            if (PlayerDataManager.GetInstance().DiamondsChange(-m_price))
            {
                DataReportManager.instance.useDiamond(kindInfo.kindId, m_price, (int)PlayerDataManager.GetInstance().Diamonds);
                vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                PopUiManager.GetInstance().RemovePopUI(gameObject);
                BuyManager.GetInstance().AddObject(kindInfo.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
            }
            else
            {
                // Not enough diamonds: the deficiency flag and popup source are set before the
                // diamond gift popup opens with this price.
                PresentModel.m_isDeficiency = true;
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_DIALOGOPEN;
                PopUiManager.GetInstance().ShowDiamondGift(m_price);
                PopUiManager.GetInstance().RemovePopUI(gameObject);
            }
        }
        // Runs for every unit type; a unit neither branch handles only plays the sound.
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    void CloseWindow()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Reports the close for this kind with -1 as the second argument.
        DataReportManager.instance.DataEyeForClose(kindInfo.kindId, -1);
        PopUiManager.GetInstance().RemovePopUI(gameObject);
    }
}
