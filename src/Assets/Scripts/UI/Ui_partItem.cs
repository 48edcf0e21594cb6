/*
 * One weapon-part entry. Refresh stores the part's current and next data, its part index and the
 * star id for readers of the public fields. It then shows the current part's name and icon. The
 * red marker shows when WeaponPartManager reports the part can be upgraded. Select and Cancel
 * toggle the selection highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPartItem : MonoBehaviour
{
    /// <summary>
    /// NonSerialized keeps these runtime-only values out of the scene and prefab data and out of
    /// the inspector. Refresh sets all four.
    /// </summary>
    [System.NonSerialized]
    public string WpnStarID;
    [System.NonSerialized]
    public EN_WEAPONPART PartIndex;
    [System.NonSerialized]
    public ST_WEAPONPART CurData;
    [System.NonSerialized]
    public ST_WEAPONPART NextData;

    private Text nameText;
    private Image iconImage;
    private Image redImage;
    private Image selectImage;

    void Awake()
    {
        nameText = transform.Find("Text").GetComponent<Text>();
        iconImage = transform.Find("iconImage").GetComponent<Image>();
        redImage = transform.Find("UpIdentify").GetComponent<Image>();
        selectImage = transform.Find("selectImage").GetComponent<Image>();
    }

    public void Refresh(ST_WEAPONPART curData, ST_WEAPONPART nextData, EN_WEAPONPART index, string wpnStarID)
    {
        WpnStarID = wpnStarID;
        PartIndex = index;
        CurData = curData;
        NextData = nextData;

        // Only curData drives the display; nextData is just stored in NextData.
        nameText.text = curData.PartName;
        iconImage.sprite = IconManager.Instance.GetSpriteByImgName(CurData.IconName);
        iconImage.SetNativeSize();
        // The red marker follows CheckPartCanUpgrade on each Refresh, so it updates only when
        // Refresh is called again.
        redImage.gameObject.SetActive(WeaponPartManager.Instance.CheckPartCanUpgrade(CurData));
    }

    public void Select()
    {
        selectImage.gameObject.SetActive(true);
    }

    public void Cancel()
    {
        selectImage.gameObject.SetActive(false);
    }
}
