/*
 * Popup that sells the player's current special bullet clip for gold. Start finds its text and
 * image widgets by scene name and fills them from the weapon's BulletItem, taken from PlayerData.
 * It also restores the check toggle from IsPopBuyUI. A buy either sends BUYSPECIALBULLET and
 * deducts gold, or, when gold is short, opens the gold gift and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 子弹夹购买板
/// </summary>
public class BulletClipBuyBoard : MonoBehaviour
{
    private Text m_tBulletInfo;
    private Text m_tBulletNum;
    private Text m_tBulletPrice;
    private Image m_iCheckImage;
    private Image m_bulletImage;

    private bool m_IsCheckClick;

    /// <summary>
    /// Price cached as a float from the bullet item. It is cast to int when the gold is deducted.
    /// </summary>
    private float m_price;
    PlayerData m_PlayerData;

    private Color m_Show = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    private Color m_Hide = new Color(1.0f, 1.0f, 1.0f, 0.0f);

    void Awake()
    {

    }
    void OnDestroy()
    {

    }
    void Start()
    {
        // GameObject.Find searches the active scene by name. These widgets must exist and be
        // active when Start runs, or the .transform access fails.
        Transform checkImage = GameObject.Find("CheckImage").transform;
        m_iCheckImage = checkImage.GetComponent<Image>();

        Transform buySuccessText = GameObject.Find("buySuccessText").transform;
        m_tBulletInfo = buySuccessText.GetComponent<Text>();

        Transform bulletNumText = GameObject.Find("bulletNumText").transform;
        m_tBulletNum = bulletNumText.GetComponent<Text>();

        Transform priceText = GameObject.Find("priceText").transform;
        m_tBulletPrice = priceText.GetComponent<Text>();

        Transform bulletImage = GameObject.Find("bulletImage").transform;
        m_bulletImage = bulletImage.GetComponent<Image>();

        m_PlayerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

        // Uses PlayerData returned by the GETPLAYERDATA event query just above.
        BuySpecialBullet(m_PlayerData.WeaponData.BulletItem);

        // The toggle starts from the stored IsPopBuyUI value, so UpDateUI shows the saved state.
        m_IsCheckClick = PlayerDataManager.GetInstance().IsPopBuyUI;
        UpDateUI();
    }

    /// <summary>
    /// 购买特殊子弹
    /// </summary>
    /// <param name="_bulletItem"></param>
    void BuySpecialBullet(SpecialBulletItem _bulletItem)
    {
        m_tBulletInfo.text = _bulletItem.item_word.ToString();
        m_tBulletNum.text = _bulletItem.item_number.ToString();
        m_tBulletPrice.text = _bulletItem.item_price.ToString();
        m_bulletImage.sprite = IconManager.Instance.GetSpriteByImgName(_bulletItem.items_pic);
        m_price = _bulletItem.item_price;
    }

    /// <summary>
    /// Removes the parent object through PopUiManager, which takes the whole popup down with this
    /// board.
    /// </summary>
    public void RemoveSelf()//移除自己
    {
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void BuyBulletClipClick()
    {
        // Compares gold against the item's current price, not m_price. With 50 gold and a price of
        // 60, the gold gift opens and no clip is granted.
        if (PlayerDataManager.GetInstance().GoldMoney < m_PlayerData.WeaponData.BulletItem.item_price)
        {
            PresentModel.m_isDeficiency = true;
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT;
            PopUiManager.GetInstance().ShowGoldGift();
            RemoveSelf();
            return;
        }
        // The event is sent first, then the truncated price is subtracted: a price of 60 passes
        // -60 to MoneyChange.
        vp_GlobalEvent.Send(EventName.BUYSPECIALBULLET);
        PlayerDataManager.GetInstance().MoneyChange(-(int)m_price);
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void OnClick()
    {
        BuyBulletClipClick();
    }

    public void OnCheckClick()
    {
        // The flag is written to IsPopBuyUI before the null check, so the choice is kept even when
        // no image is wired.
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
        // Checked hides the check image with alpha 0, and unchecked shows it at full alpha. The
        // object itself stays active either way.
        if (m_IsCheckClick)
        {
            m_iCheckImage.color = m_Hide;
        }
        else
        {
            m_iCheckImage.color = m_Show;
        }
    }
}
