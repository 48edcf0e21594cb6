/*
 * One cell in the gun list. Refresh stores a GunData and shows its icon from wpn_config. The dress
 * button equips that gun through GunDataManager. Dressed and Unsnatch hide or show the button, so
 * the owning window can mark which cell is equipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGunItem : MonoBehaviour
{
    public GunData Data;
    private Image iconImage;
    private Button dressButton;

    void Awake()
    {
        iconImage = transform.Find("Icon").GetComponent<Image>();
        dressButton = transform.Find("Dress").GetComponent<Button>();
        dressButton.onClick.AddListener(EquipGun);
    }

    /// <summary>
    /// The button is hidden right away instead of waiting for the window's PLAYERDATACHANGE refresh
    /// to mark this item.
    /// </summary>
    private void EquipGun()
    {
        GunDataManager.Instance.UseGun(Data);
        Dressed();
    }

    /// <summary>
    /// Data is public because the window reads it back for its equipped check and its info panel.
    /// </summary>
    public void Refresh(GunData data)
    {
        Data = data;
        string icon = wpnConfig.Instance().getById(data.WeaponID.ToString(), "wpn_config");
        iconImage.sprite = IconManager.Instance.GetSpriteByImgName(icon);
        iconImage.SetNativeSize();
    }

    public void Dressed()
    {
        dressButton.gameObject.SetActive(false);
    }

    public void Unsnatch()
    {
        dressButton.gameObject.SetActive(true);
    }
}
