/*
 * Shows a popup for a plundered item. It looks up the item's name and icon in the debris table and
 * credits the debris to the weapon composition data. When closed, it runs an optional callback and
 * then destroys itself; PvpNetManager passes a callback that opens the card board.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlunderSuccessBoard : MonoBehaviour {

    private Image itemImage;

    private Button closeButton;

    private Text nameText;

    private Action call;

    void Awake()
    {
        itemImage = transform.Find("PlunderSuccess/ItemImage").GetComponent<Image>();

        closeButton = transform.Find("PlunderSuccess/CloseButton").GetComponent<Button>();
        nameText = transform.Find("PlunderSuccess/NameText").GetComponent<Text>();

        closeButton.onClick.AddListener(Close);
        
    }

    void Close()
    {
        if (call != null)
        {
            call();
        }
        // The callback runs first, so the next board opens before this one is removed.
        DestroyImmediate(this.gameObject);
    }

    public void SetUIData(pvp.RobInfo info,Action callBack = null)
    {
        call = callBack;
        nameText.text = GunDebris.Instance().getById(info.id.ToString(), "name")+"*"+info.num.ToString();
        itemImage.sprite = IconManager.Instance.GetSpriteByImgName(GunDebris.Instance().getById(info.id.ToString(), "pic"));
        itemImage.SetNativeSize();
        // Showing the board also grants the items, so each call adds info.num pieces of debris.
        WeapoCompositionData.Instance.AddDebris(info.id,info.num, (int)DataReportManager.EN_ITEMSOURCE.ITEM_PLUNDER);
    }
}
