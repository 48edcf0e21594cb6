/*
 * Drop counter widget for one drop category. It listens for dropped items, adds those in its
 * category to the DropItemDataManger totals, and animates its icon and count. Awake caches
 * children and registers for DROPITEM, and Start shows the total already stored. Each matching
 * drop updates the stored total first, and the label is then redrawn from it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DropItemHandle : MonoBehaviour
{
    /// <summary>
    /// Category this widget counts; it is compared against the code GetT returns.
    /// </summary>
    public DropItemDataManger.EN_DropItemType type;

    private Transform DropDiamondIcon;
    private Text diamondText;
    private Transform m_item_icon;
    private Image m_IconImage; 
    private Vector3 m_BeginPos;
   
    void Awake()
    {
        DropDiamondIcon = transform.Find("dropDiamondIcon");
        diamondText = transform.Find("dropDiamondNum").gameObject.GetComponent<Text>();
        m_item_icon = transform.Find("item_icon");
        m_IconImage = m_item_icon.GetComponent<Image>();
        m_BeginPos = m_item_icon.localPosition;

        vp_GlobalEvent<DropItem>.Register(EventName.DROPITEM, RefreshItem);
    }

    void Start()
    {
        int diamond = (int)DropItemDataManger.Instance.GetDropItemNumByType(type);
        diamondText.text = diamond.ToString();
    }

   

    void RefreshItem(DropItem item)
    {
        int t = GetT(item);
        // Drops with zero or negative counts are ignored, as are drops in other categories.
        if ((int)item.itemCount > 0 && t == (int)type)
        {
            m_item_icon.gameObject.SetActive(true);
                                    
            DropItemDataManger.Instance.AddDropItemNumByType(type, (int)item.itemCount);
            RefreshDiamond();
            
            // Diamonds are tallied only by category; every other item id also gets a per-id tally.
            if (item.itemId != (int)DropItemDataManger.EN_DropItemType.e_diamond)
            {
                DropItemDataManger.Instance.AddDropRealItemNumByType(item.itemId, (int)item.itemCount);
            }
        } 
    }

    /// <summary>
    /// Maps an item to a category code. Diamond, kill and head ids map to themselves, weapons and
    /// armour in the items table map to e_equip (2), and anything else maps to 0. Example: id 5001
    /// gives 5001.
    /// </summary>
    private int GetT(DropItem item)
    {
        int t = 0;
        if (item.itemId == (int)DropItemDataManger.EN_DropItemType.e_diamond
            || item.itemId == (int)DropItemDataManger.EN_DropItemType.e_kill
            || item.itemId == (int)DropItemDataManger.EN_DropItemType.e_head)
        {
            t = item.itemId;
        }
        int itemType = items.Instance().getIntById(item.itemId.ToString(), "items_type");
        if (itemType == (int)guide.ItemsType.weapon || itemType == (int)guide.ItemsType.armor)
        {
            t = (int)DropItemDataManger.EN_DropItemType.e_equip;
        }
        return t;
    }

    private void RefreshDiamond()
    {
        int diamond = (int)DropItemDataManger.Instance.GetDropItemNumByType(type);
        diamondText.text = diamond.ToString();
        PlayDiamondAction();
    }

    private void PlayDiamondAction()
    {
        // The fade-in runs outside the sequence, alongside its first step. The sequence then
        // shrinks the icon, slides it to the anchor origin, fades it out and pulses the counter
        // icon, taking about 1.2 s in all.
        m_IconImage.DOFade(1, 0.05f);
        m_item_icon.localPosition = m_BeginPos;
        DOTween.Sequence()
            .Append(m_item_icon.DOScale(0.8f, 0.5f))
            .Append(((RectTransform)m_item_icon).DOAnchorPos(Vector2.zero,0.2f))
            .Append(m_IconImage.DOFade(0, 0.1f)) 
            .Append(DropDiamondIcon.DOScale(1.5f,0.2f))
            .Append(DropDiamondIcon.DOScale(1f, 0.2f));
    }

    void OnDestroy()
    {
        vp_GlobalEvent<DropItem>.Unregister(EventName.DROPITEM, RefreshItem);
    }
}
