/*
 * Shows one required material as a slot with its board and item sprites, its name, and a
 * held/needed count. The count turns red and the effect object shows when the player holds fewer
 * than needed. Clicking the slot sends the item id on the ITEMSOURCEOFGETOPEN global event. Awake
 * must run before either Init method, because both use the cached components.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipMaterItem : MonoBehaviour {
    private Button m_fromBtn;
    private Image m_bgImg;
    private Image m_iconImg;
    private Text m_countTxt;
    private Text m_nameTxt;
    private GameObject m_effectGo;

    /// <summary>
    /// Caches the Button on this object, the Image/Text components of the children named
    /// background, foreground, count and name, and the effect child; a missing child makes Find
    /// return null and the chained lookup throws.
    /// </summary>
    void Awake() {
        m_fromBtn = GetComponent<Button>();
        m_bgImg = transform.Find("background").gameObject.GetComponent<Image>();
        m_iconImg = transform.Find("foreground").gameObject.GetComponent<Image>();
        m_countTxt = transform.Find("count").gameObject.GetComponent<Text>();
        m_nameTxt = transform.Find("name").gameObject.GetComponent<Text>();
        m_effectGo = transform.Find("effect").gameObject;
    }

    void OnEnable() {
    }

    /// <summary>
    /// Clears click listeners because each Init call adds one, so a later binding does not also
    /// fire the earlier item's listener.
    /// </summary>
    void OnDisable() {
        m_fromBtn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Fills the slot from an equipment upgrade requirement: holding 3 of a needed 5 shows "3/5" in
    /// red with the effect on, while holding 5 or more shows green with the effect off.
    /// </summary>
    public void InitUIByEquipData(EquipUIData.ST_EQUIPREQUESTINFO data) {
        gameObject.SetActive(true);
        m_bgImg.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem, data.m_id);
        m_iconImg.sprite = IconManager.Instance.GetSpriteOfItemByItemId(data.m_id);
        m_iconImg.SetNativeSize();

        int nowCount = ItemManager.instance.getItemNumById(data.m_id);
        if (nowCount < data.m_count) {
            m_countTxt.color = new Color(255, 0, 0);
            m_effectGo.SetActive(true);
        }
        else {
            m_countTxt.color = new Color(30f / 255f, 1f, 0f);
            m_effectGo.SetActive(false);
        }
        m_countTxt.text = string.Format("{0}/{1}", nowCount, data.m_count);
        m_nameTxt.text = items.Instance().getById(data.m_id.ToString(), "items_name");

        // The lambda captures data, so a click sends the id bound by this call.
        m_fromBtn.onClick.AddListener(() => {
            vp_GlobalEvent<int>.Send(EventName.ITEMSOURCEOFGETOPEN, data.m_id);
        });
    }

    /// <summary>
    /// Same display and click binding as InitUIByEquipData, but fed by an ST_MATERS requirement,
    /// read through the same m_id and m_count fields.
    /// </summary>
    public void InitUIByPartDAta(ST_MATERS data) {
        gameObject.SetActive(true);
        m_bgImg.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(GameDefine.EN_ObjectType.ObjectItem, data.m_id);
        m_iconImg.sprite = IconManager.Instance.GetSpriteOfItemByItemId(data.m_id);
        m_iconImg.SetNativeSize();

        int nowCount = ItemManager.instance.getItemNumById(data.m_id);
        if (nowCount < data.m_count)
        {
            m_countTxt.color = new Color(255, 0, 0);
            m_effectGo.SetActive(true);
        }
        else
        {
            m_countTxt.color = new Color(30f / 255f, 1f, 0f);
            m_effectGo.SetActive(false);
        }
        m_countTxt.text = string.Format("{0}/{1}", nowCount, data.m_count);
        m_nameTxt.text = items.Instance().getById(data.m_id.ToString(), "items_name");

        m_fromBtn.onClick.AddListener(() => {
            vp_GlobalEvent<int>.Send(EventName.ITEMSOURCEOFGETOPEN, data.m_id);
        });
    }
}
