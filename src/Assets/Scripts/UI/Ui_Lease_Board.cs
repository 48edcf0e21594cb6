/*
 * Shows a popup for the lease weapon data returned by WeaponDataManager.GetMaxCeWithLeaseWeapon.
 * Awake caches the child widgets and wires both buttons. Each OnEnable re-reads that data and
 * fills the icon and the remaining-count label. Confirm spends one lease item, sends a guide-award
 * event for that weapon and closes the popup. Cancel only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaseWeaponBoard : MonoBehaviour
{
    private Button comfirmButton;
    private Button cancelButton;
    private Image weaponImage;
    private Text numText;
    private LeaseWeaponData data;

    // Use this for initialization
    void Awake()
    {
        comfirmButton = transform.Find("PanelBg/UseLeaseWeaponTip/ComfirmButton").GetComponent<Button>();
        cancelButton = transform.Find("PanelBg/UseLeaseWeaponTip/CloseButton").GetComponent<Button>();
        weaponImage = transform.Find("PanelBg/UseLeaseWeaponTip/WeaponImage").GetComponent<Image>();
        numText = transform.Find("PanelBg/UseLeaseWeaponTip/numText").GetComponent<Text>();
        comfirmButton.onClick.AddListener(OnComfirm);
        cancelButton.onClick.AddListener(CloseBoard);

    }

    private void OnEnable()
    {
        // Fetched again on every enable, so the popup reflects current inventory. When it is null,
        // the image and text keep whatever the previous showing set.
        data = WeaponDataManager.instance.GetMaxCeWithLeaseWeapon();
        if (data != null)
        {
            int wpnid = WeaponStarManager.Instance.GetWeaponID(data.wpnStarID);
            string icon = wpnConfig.Instance().getById(wpnid.ToString(), "wpn_config");
            weaponImage.sprite = IconManager.Instance.GetSpriteByImgName(icon);
            weaponImage.SetNativeSize();
            // The count shown is the inventory count of the lease item itself, read from
            // ItemManager by data.ItemID.
            numText.text = "剩余租赁次数：" + ItemManager.instance.getItemNumById((int)data.ItemID);
        }
    }

    private void OnComfirm()
    {
        if (data != null)
        {
            // Event id is the weapon id times 1000 plus 40, so weapon id 12 gives 12040.
            int id = WeaponStarManager.Instance.GetWeaponID(data.wpnStarID) * 1000 + 40;
            int wpnID = WeaponStarManager.Instance.GetWeaponID(data.wpnStarID);
            int wpnStar = WeaponStarManager.Instance.GetWeaponStar(data.wpnStarID);

            // Adding -1 removes one of the lease item from inventory before the award event is
            // sent.
            ItemManager.instance.AddItem((int)data.ItemID, -1);
            vp_GlobalEvent<int, int, int>.Send(EventName.SENDGUIDEAWARD, 1, id, wpnStar);
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        // The parent object is what PopUiManager removes, so this board must sit directly under
        // the popup root.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
    }

    private void CloseBoard()
    {
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
    }
}
