/*
 * Shows expired timed weapons one at a time from TimedWpnMgr.ExpiredWpnList, using the shared
 * ExpiredWpnPopIndex as a cursor. Each OnEnable takes the next entry, looks up its goods id and
 * icon, and displays the icon. Confirming starts an SDK purchase of that goods id. Closing reopens
 * the board while entries remain, and otherwise clears the list and resets the cursor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimedWpnExpireBoard : MonoBehaviour
{
    Button m_buyButton;
    Button m_closeButton;
    Image m_weaponImage;
    BuyManager.EN_KindType m_goodID;

    void Awake()
    {
        m_buyButton = transform.Find("PanelBg/WeaponTip/ComfirmButton").GetComponent<Button>();
        m_closeButton = transform.Find("PanelBg/WeaponTip/CloseButton").GetComponent<Button>();
        m_weaponImage = transform.Find("PanelBg/WeaponTip/WeaponImage").GetComponent<Image>();
        m_buyButton.onClick.AddListener(OnComfirm);
        m_closeButton.onClick.AddListener(CloseBoard);
    }

    void OnEnable()
    {
        // The post-increment moves the shared cursor as soon as a board is shown, so the check in
        // CloseBoard compares the number already shown against the list size.
        string itemID = TimedWpnMgr.ExpiredWpnList[TimedWpnMgr.ExpiredWpnPopIndex++].ToString();
        m_goodID = (BuyManager.EN_KindType)items.Instance().getIntById(itemID, "goods_id");
        // Takes the four characters after the first, so "912345" gives "1234". An ID shorter than
        // five characters throws.
        string tempWID = itemID.Substring(1, 4);
        string icon = wpnConfig.Instance().getById(tempWID, "wpn_config");
        m_weaponImage.sprite = IconManager.Instance.GetSpriteByImgName(icon);
        m_weaponImage.SetNativeSize();
    }

    void OnComfirm()
    {
        BuyManager.GetInstance().ShopBuy(m_goodID, SdkDataManager.pos_AfterUseBuy, EN_PAYMENT.SDK);
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
    }

    void CloseBoard()
    {
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
        //关闭当前弹窗后索引偏移已过期武器数值， 超过整个数值表示已弹窗完全部到期武器
        if (TimedWpnMgr.ExpiredWpnPopIndex < TimedWpnMgr.ExpiredWpnList.Count)
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_TimedWpnExpireBoard, true);
        else
        {
            TimedWpnMgr.ExpiredWpnList.Clear();
            TimedWpnMgr.ExpiredWpnPopIndex = 0;
        }
    }
}
