/*
 * Shows one item slot and lets the player pick it. Awake caches the selection marker and count
 * text, so setItemId must run after Awake; it caches the icon and frame images, reads the count
 * from ItemManager, and refreshes them through updateShow. A click makes this item current in
 * ItemManager and shows the marker.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using static NewYearsMag;

public class ItemSingleControl : MonoBehaviour,IPointerClickHandler
{

    private int m_itemId;

    private Image m_imageQuality;
    private Text m_txtItemNum;
    private Image m_imageItem;
    private Image m_imgSelected;
    private int m_itemNum = 1;

    void Awake()
    {
        m_imgSelected = transform.Find("ImageSelected").GetComponent<Image>();
        m_imgSelected.enabled = false;
        m_txtItemNum = transform.Find("Image/Text").GetComponent<Text>();
        m_txtItemNum.text = string.Empty;
    }

    public void setItemId(int id)
    {
        m_itemId = id;
        m_imageItem = transform.Find("ImageItem").GetComponent<Image>();

        m_imageItem.color = new Color(255, 255, 255, 255);
        m_imageQuality = transform.GetComponent<Image>();

        m_itemNum = ItemManager.instance.getItemNumById(m_itemId);
        updateShow();
    }

    public void setSelected(bool isSelected)
    {
        m_imgSelected.enabled = isSelected;
    }

    public void setItemNum(int num)
    {
        m_itemNum = num;
        m_txtItemNum.text = m_itemNum.ToString();
        // The count text is updated before the zero check, and Destroy only removes the object at
        // the end of the frame.
        if(num <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void updateShow()
    {
        m_imageItem.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_itemId);
        // Only the collect item is resized to its sprite; other icons keep the Image's layout
        // size.
        if (m_itemId == Internals.m_CollectId)
        {
            m_imageItem.SetNativeSize();
        }
        m_imageQuality.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem,m_itemId);

        m_txtItemNum.text = m_itemNum.ToString();
    }



    public void OnPointerClick(PointerEventData eventData)
    {
        // Ids of zero or below count as an empty slot, so the click does nothing.
        if (m_itemId <= 0)
            return;
        ItemManager.instance.setCurrentItemId(m_itemId);
        // This only turns the marker on; hiding it on other slots is left to setSelected.
        m_imgSelected.enabled = true;
    }
}
