using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour
{
    private Image m_iconImage;
    private Text m_numText;
    public GameDefine.ObjectInfo m_info;

    void Awake()
    {
        Transform icon = transform.Find("iconImage");
        Transform num = transform.Find("numText");
        m_iconImage = icon != null ? icon.GetComponent<Image>() : null;
        m_numText = num != null ? num.GetComponent<Text>() : null;
    }

    public void SetItem(int itemID)
    {
        SetRewardItem(GameDefine.ObjectInfo.ObjectInfos(GameDefine.EN_ObjectType.ObjectItem, itemID, 1));
    }

    public void SetRewardItem(GameDefine.ObjectInfo info)
    {
        m_info = info;
        if (m_iconImage != null)
        {
            m_iconImage.sprite = info.objectType == GameDefine.EN_ObjectType.ObjectWeapen
                ? IconManager.Instance.GetSpriteOfWeaponByWeaponIDIco(info.objectId)
                : IconManager.Instance.GetSpriteOfItemByItemId(info.objectId);
        }
        if (m_numText != null)
        {
            m_numText.text = string.Format("*{0}", info.objectNum);
        }
    }
}
