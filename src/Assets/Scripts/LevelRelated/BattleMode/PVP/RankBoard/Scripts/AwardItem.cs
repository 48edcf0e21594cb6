/*
 * Fills one reward slot: a board sprite chosen by object type and id, an icon from either the
 * weapon or the item set, and a count shown as "*N".
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardItem : MonoBehaviour {

    private Image m_iconImage;
    private Image m_boardImage;
    private Text m_numtext;

    private Transform m_trans;

    private Text m_name;

    void Awake()
    {
        m_trans = transform;
        m_boardImage = m_trans.Find("board").GetComponent<Image>();
        m_iconImage = m_trans.Find("iconImage").GetComponent<Image>();
        m_numtext = m_trans.Find("numText").GetComponent<Text>();
    }

    public void UpdateUI(GameDefine.ObjectInfo info)
    {
        // Both are switched back on for every update, so a reused slot always shows its board and
        // count.
        m_boardImage.gameObject.SetActive(true);
        m_numtext.gameObject.SetActive(true);

        m_boardImage.sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId(info.objectType, info.objectId);

        // Weapons use the weapon icon lookup; every other type uses the item icon lookup with the
        // same id.
        if (info.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
        {
            m_iconImage.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponIDIco(info.objectId);
        }
        else
        {
            m_iconImage.sprite = IconManager.Instance.GetSpriteOfItemByItemId(info.objectId);
        }
		m_numtext.text = string.Format("*{0}" , info.objectNum);
    }
}
