/*
 * Shows one turntable prize. Awake caches the name text, the count text, the icon image and this
 * object's background image. UpdateItem then fills them from a JackpotGoodsInfo and resizes the
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnActItem : MonoBehaviour
{
    public pvp.JackpotGoodsInfo m_data = null;
    private Text m_nameText;
    private Text m_numText;
    private Image m_bgImage;
    private Image m_iconImage;

    void Awake()
    {
        m_nameText = transform.Find("NameText").GetComponent<Text>();
        m_numText = transform.Find("NumText").GetComponent<Text>();
        m_bgImage = GetComponent<Image>();
        m_iconImage = transform.Find("IconImage").GetComponent<Image>();
    }

    public void UpdateItem(pvp.JackpotGoodsInfo _data)
    {
        m_data = _data;
        m_nameText.text = _data.goods_name;
        m_numText.gameObject.SetActive(!_data.is_limited);
        m_numText.gameObject.SetActive(false);
        m_numText.text = "剩余数量：" + _data.surplus_goods_num;
        m_iconImage.sprite = IconManager.Instance.GetSpriteByImgName(_data.pic_id);
        m_bgImage.SetNativeSize();
        m_iconImage.SetNativeSize();

        // Icons whose native size is at least 222 wide or 147 tall are scaled down by 2.5 on both
        // axes, so 300x100 becomes 120x40. The test is an OR, so one large side is enough to
        // trigger it.
        if (m_iconImage.rectTransform.sizeDelta.x >= 222 || m_iconImage.rectTransform.sizeDelta.y >= 147)
        {
            m_iconImage.rectTransform.sizeDelta = new Vector2(m_iconImage.rectTransform.sizeDelta.x / 2.5f, m_iconImage.rectTransform.sizeDelta.y / 2.5f);
        }

    }
}
