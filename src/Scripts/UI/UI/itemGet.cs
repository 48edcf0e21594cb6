/*
 * Popup that shows one item's quality board, icon, name and held count, and lists where the item
 * can be obtained. setData stores the id and redraws the view. Each source level becomes an
 * instance of m_itemGetPrefab parented under the object named PanelItemGet. When the item lists no
 * sources, a descriptive text from items_get_word is shown instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemGet : MonoBehaviour {

    private Image m_imgQuality;   //物品品质
    private Image m_imgItem;      //物品图片
    private Text m_txtItemName;   //物品名字
    private Text m_txtItemNum;    //物品数量
    private Text m_txtItemGetDescribe;   //物品获取描述
    private int m_itemId;         //物品Id

    public GameObject m_itemGetPrefab; 

    void Awake()
    {
        m_imgQuality = transform.Find("Panel/ImageItemColorGet").GetComponent<Image>();
        m_imgItem = transform.Find("Panel/ImageItemColorGet/ImageItemGet").GetComponent<Image>();
        m_txtItemName = transform.Find("Panel/TextItemNameGet").GetComponent<Text>();
        m_txtItemNum = transform.Find("Panel/TextItemNumGet").GetComponent<Text>();
        m_txtItemGetDescribe = transform.Find("Panel/Panel/TextItemGetDescribe").GetComponent<Text>();
        m_txtItemGetDescribe.text = string.Empty;
        m_txtItemGetDescribe.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only under the root named NewEquipCanvas(Clone), makes the panel draw above its siblings by
    /// giving an override-sorting Canvas, sorting order 2, to this object or to its Panel child.
    /// </summary>
    void Start() {
        if (transform.root.name != "NewEquipCanvas(Clone)") {
            return;
        }
        Canvas comp = GetComponent<Canvas>();
        if (comp == null) {
            Transform child = transform.Find("Panel");
            if (child) {
                comp = child.gameObject.AddComponent<Canvas>();
            }
        }
        if (comp) {
            comp.overrideSorting = true;
            comp.sortingOrder = 2;
        }
    }

    void OnEnable()
    {
    }

    public void setData(int itemId)  
    {
        m_itemId = itemId;
        UpdateUi();
    }

    private void UpdateUi()
    {
        m_txtItemGetDescribe.gameObject.SetActive(false);
        m_txtItemGetDescribe.text = string.Empty;
        int itemId = m_itemId;
        m_imgQuality.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem, itemId);
        m_imgItem.sprite = IconManager.Instance.GetSpriteOfItemByItemId(itemId);
        m_txtItemNum.text = ItemManager.instance.getItemNumById(itemId).ToString();
        m_txtItemName.text = items.Instance().getById(itemId.ToString(), "items_name");

        // Looked up by name across the scene, so the object must be active and unique when this
        // runs.
        GameObject va = GameObject.Find("PanelItemGet");



        int[] getLevels = ItemManager.instance.getItemGetLevels(itemId);

        int num = 0;
        for (int i = 0; i < getLevels.Length; i++) {     
            
            // A value of -1 ends the list, and any entries after it are not shown.
            if (getLevels[i] == -1) {
                break;
            } 
           
            // Rows step down 70 units each, so the third row sits at y = -140.
            GameObject var = Instantiate(m_itemGetPrefab, new Vector3(0, -70 * num, 0), Quaternion.identity) as GameObject;
           var.GetComponent<ItemSingleGet>().setlevelId(getLevels[i]);
                var.transform.SetParent(va.transform, false);
                num++;
            }
            
            // With more than four rows the container grows to 580 wide and 70 per row tall, so six
            // rows give a height of 420.
            if(num > 4)
            {
            va.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(580, num * 70);
        }


        // A leading -1 means no source rows were created, so the fallback text is shown.
        if (getLevels[0] == - 1)
        {
            m_txtItemGetDescribe.gameObject.SetActive(true);
            m_txtItemGetDescribe.text = items.Instance().getById(itemId.ToString(),"items_get_word");
        }
    }
}
