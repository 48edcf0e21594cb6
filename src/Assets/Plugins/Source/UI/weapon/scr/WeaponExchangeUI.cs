/*
 * Runs a two-panel exchange dialog. The first panel compares the owned gun with a replacement gun
 * chosen by weapon type. After payment, the second panel offers to equip the replacement or go
 * back. RefreshUI fills both sides and stores the star keys, level, cost and purchase kind in
 * fields. The Exchange button starts an SDK purchase of that kind. OnSdkCallBack is registered
 * only while the component is enabled; on a successful payment of the matching kind it switches
 * panels, unlocks the new gun and moves the level. Equip and Cancel return control to a
 * WeaponCanvasUI on the parent.
 */
using UnityEngine;

using UnityEngine.UI;

public class WeaponExchangeUI : MonoBehaviour
{
    Text m_ownedName;
    Text m_ownedPower;
    Text m_ownedLV;
    Text m_exchangeableName;
    Text m_exchangeablePower;
    Text m_exchangeableLV;
    Text m_exchangeCost;
    Text m_successName;

    Image m_ownedImage;
    Image m_exchangeableImage;
    Image m_successImage;

    Button m_exchangeBotton;
    Button m_equipBotton;
    Button m_cancelBotton;

    GameObject m_exchangePanel;
    GameObject m_successPanel;
    GameObject[] m_stars;

    AudioSource m_audio;

	private int m_cost;
	/// <summary>
	/// Level of the owned gun. It is also the level shown for the replacement and the level written
	/// to it on success.
	/// </summary>
	private int m_level;

	private int m_exchangeableID;

    private string m_ownedStarID,m_exchangeableStarID;

    /// <summary>
    /// Purchase kind of the pending exchange. The SDK callback is compared against it, so payments
    /// for other goods do not trigger the swap.
    /// </summary>
    private BuyManager.EN_KindType m_goodType;

    void Awake()
    {
        m_ownedName = transform.Find("ExchangePanel/OwnedWeapon/Name"           ).GetComponent<Text>();
        m_ownedPower = transform.Find("ExchangePanel/OwnedWeapon/FirePower"     ).GetComponent<Text>();
        m_ownedLV = transform.Find("ExchangePanel/OwnedWeapon/Level"            ).GetComponent<Text>();
        m_exchangeableName = transform.Find("ExchangePanel/ExchangeableWeapon/Name"  ).GetComponent<Text>();
        m_exchangeablePower = transform.Find("ExchangePanel/ExchangeableWeapon/FirePower" ).GetComponent<Text>();
        m_exchangeableLV = transform.Find("ExchangePanel/ExchangeableWeapon/Level" ).GetComponent<Text>();
        m_exchangeCost = transform.Find("ExchangePanel/ExchangeButton/ExchangeText" ).GetComponent<Text>();

        m_successName = transform.Find("SuccessPanel/Name").GetComponent<Text>();

        m_ownedImage = transform.Find("ExchangePanel/OwnedWeapon/WeaponImage").GetComponent<Image>();
        m_exchangeableImage = transform.Find("ExchangePanel/ExchangeableWeapon/WeaponImage" ).GetComponent<Image>();
        m_successImage = transform.Find("SuccessPanel/ExchangWeapon").GetComponent<Image>();

        m_exchangeBotton = transform.Find("ExchangePanel/ExchangeButton").GetComponent<Button>();
        m_equipBotton = transform.Find("SuccessPanel/EquipButton").GetComponent<Button>();
        m_cancelBotton = transform.Find("SuccessPanel/CancelButton").GetComponent<Button>();

        m_exchangePanel = transform.Find("ExchangePanel").gameObject;
        m_successPanel = transform.Find("SuccessPanel").gameObject;
        m_audio = GetComponent<AudioSource>();
        // The star icons are the children of the owned weapon's Stars node, kept in child order.
        int numStar = transform.Find("ExchangePanel/OwnedWeapon/Stars").childCount;
        m_stars = new GameObject[numStar];
        for (int i = 0; i < numStar; i++)
        {
            m_stars[i] = transform.Find("ExchangePanel/OwnedWeapon/Stars").GetChild(i).gameObject;
        }
    }

    /// <summary>
    /// Each time the dialog is shown, it returns to the exchange panel and subscribes. OnDisable
    /// removes everything added here, so repeated enables never stack duplicate listeners.
    /// </summary>
    void OnEnable()
    {
        m_exchangePanel.SetActive(true);
        m_successPanel.SetActive(false);
        m_exchangeBotton.onClick.AddListener(Exchange);
        m_equipBotton.onClick.AddListener(Equip);
        m_cancelBotton.onClick.AddListener(Cancel);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }

    void OnDisable()
    {
        // RemoveAllListeners clears only listeners added at runtime with AddListener;
        // Inspector-assigned listeners remain.
        m_exchangeBotton.onClick.RemoveAllListeners();
        m_equipBotton.onClick.RemoveAllListeners();
        m_cancelBotton.onClick.RemoveAllListeners();
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnSdkCallBack);
    }

    /// <summary>
    /// Must run before the Exchange button is used, because it sets m_goodType and both star keys
    /// that the payment callback and ChangeInterface depend on.
    /// </summary>
    public void RefreshUI(GunData _data)
    {
        // All stars are hidden first and then the first WeaponStar of them shown; a four-star gun
        // lights children 0 to 3.
        for (int i = 0; i < m_stars.Length; i++)
        {
            m_stars[i].SetActive(false);
        }

        m_level = (int)WeaponDataManager.instance.GetParts(_data.WeaponID).m_gunLevel;
        m_ownedStarID = _data.WeaponID + "_" + _data.WeaponStar;
        m_ownedName.text = wpnConfig.Instance().getById(_data.WeaponID.ToString(), "wpn_name");
        m_ownedLV.text = "Lv." + m_level;
        m_ownedPower.text = "火力：" + WeaponDataManager.instance.GetWeaponData(m_ownedStarID).CE.ToString();
        m_ownedImage.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(_data.WeaponID.ToString(), "wpn_config"));
        m_ownedImage.SetNativeSize();

        var starnum = _data.WeaponStar;

        for (int i = 0; i < starnum; i++)
        {
            m_stars[i].gameObject.SetActive(true);
        }

        // A weapon type other than 1 to 3 leaves m_exchangeableID at its previous value, or 0 on
        // first use.
        switch (_data.WeaponType)
        {
            case 1:
                m_exchangeableID = int.Parse("1106");
                break;
            case 2:
                m_exchangeableID = int.Parse("1208");
                break;
            case 3:
                m_exchangeableID = int.Parse("1307");
                break;
        }
        // The replacement is shown at its highest star, keyed as id plus "_" plus that star. Its
        // power is computed at the owned gun's level through GetAssignWeaponData.
        int exchangeableStarId = wpnConfig.Instance().getIntById(m_exchangeableID.ToString(), "highest_star");
        m_exchangeableStarID = m_exchangeableID + "_" + exchangeableStarId;
        m_exchangeableName.text = wpnConfig.Instance().getById(m_exchangeableID.ToString(), "wpn_name");
        m_exchangeableLV.text = "Lv." + m_level;
        m_exchangeablePower.text = "火力：" + WeaponDataManager.instance.GetAssignWeaponData(m_exchangeableStarID, m_level).CE.ToString();
        m_exchangeableImage.sprite = IconManager.Instance.GetSpriteByImgName (wpnConfig.Instance ().getById (m_exchangeableID.ToString (), "wpn_config"));
        m_exchangeableImage.SetNativeSize();

        // Only stars 3 to 6 set the purchase kind; other values keep the kind from an earlier
        // call.
        switch(_data.WeaponStar)
        {
            case 3:
                m_goodType = BuyManager.EN_KindType.e_ThreeStarExchange;
                break;
            case 4:
                m_goodType = BuyManager.EN_KindType.e_FourStarExchange;
                break;
            case 5:
                m_goodType = BuyManager.EN_KindType.e_FiveStarExchange;
                break;
            case 6:
                m_goodType = BuyManager.EN_KindType.e_SixStarExchange;
                break;
            default:
                break;
        }
        // The price comes from the wpn_exchange table, keyed by the owned gun's star count.
        m_cost = wpn_exchange.Instance ().getIntById(_data.WeaponStar.ToString(),"exchange_cost");
        m_exchangeCost.text =  m_cost + "元";
        // The success panel is filled now, so it can be shown as soon as payment succeeds.
        m_successName.text = m_exchangeableName.text;
        m_successImage.sprite = m_exchangeableImage.sprite;
    }

    /// <summary>
    /// The purchase result does not come back here; it arrives later through the SDKPAYHANDLE event
    /// handled by OnSdkCallBack.
    /// </summary>
    void Exchange()
    {
        BuyManager.GetInstance().ShopBuy(m_goodType, "11", EN_PAYMENT.SDK);
    }

    void Equip()
    {
        // Equips the replacement gun, then leaves the weapon screen through the parent canvas.
        GunData data = GunDataManager.Instance.GetGunDataByWeaponID(m_exchangeableID);
        transform.parent.GetComponent<WeaponCanvasUI>().DressWeapon(data);
        transform.parent.GetComponent<WeaponCanvasUI>().backFromWeapon();
    }

    void Cancel()
    {
        transform.parent.GetComponent<WeaponCanvasUI>().backFromWeapon();
    }

    /// <summary>
    /// The unlock runs before the level writes. The owned gun is reset to level 1 and the
    /// replacement gets m_level, the same transfer WeaponExchangeManager.Exchange performs.
    /// </summary>
    void ChangeInterface()
    {
        m_exchangePanel.SetActive(false);
        m_successPanel.SetActive(true);
        AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
        WeaponDataManager.instance.weaponUnLock(m_exchangeableID);
        GunLevelManager.Instance.SetGunLevel(m_ownedStarID, 1);
        GunLevelManager.Instance.SetGunLevel(m_exchangeableStarID, m_level);
    }

    void OnSdkCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        // Both checks must pass; failed payments and successful payments for other goods are
        // ignored.
        if (arg2 == EN_PAYSTATE.SUCCESS)
        {
            if (arg1 == m_goodType)
            {
                ChangeInterface();
            }
        }
    }
}
