/*
 * Fills one row of a time-limited weapon list from a TimedWpnData: icon, name, level, combat power
 * and expiry. A toggle on the row stores or clears the player's chosen timed weapon, and buttons
 * buy the goods or open the lease shop. Child references are looked up lazily on the first
 * Refresh.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class TimedWpnItem : MonoBehaviour
{
    Image m_icon;
    Text m_name;
    Text m_level;
    Text m_power;
    Text m_time;
    Toggle m_toggle;
    Button m_buyButton;
    Button m_shopButton;

    int m_itemID;
    BuyManager.EN_KindType m_goodID;

    /// <summary>
    /// Caches the child components and wires the toggle and the two buttons; Refresh calls it once,
    /// when m_icon is still null.
    /// </summary>
    void zAwake()
    {
        m_icon = transform.Find("Icon").GetComponent<Image>();
        m_name = transform.Find("Name").GetComponent<Text>();
        m_level = transform.Find("Lv").GetComponent<Text>();
        m_power = transform.Find("Power").GetComponent<Text>();
        m_time = transform.Find("Time").GetComponent<Text>();
        m_toggle = transform.GetComponent<Toggle>();
        m_buyButton = transform.Find("BuyButton").GetComponent<Button>();
        m_shopButton = transform.Find("ShopButton").GetComponent<Button>();

        m_toggle.onValueChanged.AddListener(value => OnToggleClick(m_toggle, value));
        m_buyButton.onClick.AddListener(Buy);
        m_shopButton.onClick.AddListener(GotoShop);
    }

    public void Refresh(TimedWpnData _data)
    {
        if (m_icon == null)
        {
            zAwake();
        }
        m_itemID = _data.m_itemID;
        m_goodID = _data.m_goodsID;
        m_icon.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_itemID);
        m_name.text = items.Instance().getById(m_itemID.ToString(), "items_name");
        m_level.text = string.Format("Lv.{0}", items.Instance().getById(m_itemID.ToString(), "wpn_lv"));

        // Builds the weapon data key from characters 1 to 4 of the item id and the last character
        // of the weapon id. Example: item 123456 with weapon id ending in 3 gives "2345_3".
        string tKey = m_itemID.ToString().Substring(1, 4);
        string idStr = _data.m_wpnID.ToString();
        string jjStr = idStr.Substring(_data.m_wpnID.ToString().Length - 1, 1);
        m_power.text = string.Format("战斗力：{0}", WeaponDataManager.instance.GetWeaponData(string.Format("{0}_{1}", tKey, jjStr)).CE.ToString());
        // Owned rows show their expiry time; expired rows show a prompt to buy in the shop
        // instead.
        m_time.text = _data.m_owned ? string.Format("有效期：{0}", _data.m_expireTime.ToString("yyyy-MM-dd HH:mm")) : "已过期，请前往商城购买";
        // The toggle is on only for the item saved as the current timed weapon.
        m_toggle.isOn = m_itemID == SaveManager.Instance.CurTimedWpn();
        // Only owned rows can be selected.
        m_toggle.interactable = _data.m_owned;
        // The buy button hides once the goods are owned; the shop button shows only for rows that
        // are not owned.
        m_buyButton.gameObject.SetActive(!(BuyManager.GetInstance().IsHavedByKindId(_data.m_goodsID)));
        m_shopButton.gameObject.SetActive(!_data.m_owned);
    }

    void OnDestroy()
    {
        m_buyButton.onClick.RemoveAllListeners();
        m_shopButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Turning the toggle off clears the saved choice instead of keeping the previous item.
    /// </summary>
    public void OnToggleClick(Toggle toggle, bool value)
    {
        if (value)
        {
            SaveManager.Instance.SaveCurTimedWpn(m_itemID);
        }
        else
        {
            SaveManager.Instance.ClearCurTimedWpn();
        }
    }

    void Buy()
    {
        BuyManager.GetInstance().ShopBuy(m_goodID, SdkDataManager.pos_CombatReadiness, EN_PAYMENT.SDK);
    }

    void GotoShop()
    {
        // The shop is not opened during battle.
        if (!EnterChoose.m_isBattle)
            MainFunc.gotoShop(GameDefine.EN_GoodType.GoodLease);
    }
}

/// <summary>
/// Row data for TimedWpnItem; most values use the anti-cheat library's Obscured types so they are
/// held obscured in memory.
/// </summary>
public class TimedWpnData
{
    public ObscuredInt m_itemID = 0;
    public BuyManager.EN_KindType m_goodsID;
    public ObscuredString m_wpnID = string.Empty;
    public ObscuredInt m_wpnType = 0;
    public ObscuredBool m_owned = false;
    public DateTime m_expireTime = new DateTime();
}
