using UnityEngine;
using UnityEngine.UI;

//十连奖励里的一格：图标和数量
public class TenAwardItem : MonoBehaviour
{
    private Image m_icon;
    private Text m_numText;

    private void Awake()
    {
        m_icon = transform.Find("Icon").GetComponent<Image>();
        m_numText = transform.Find("NumText").GetComponent<Text>();
    }

    public void Refresh(GameDefine.ObjectInfo info)
    {
        Refresh(info, null);
    }

    public void Refresh(GameDefine.ObjectInfo info, string picName)
    {
        gameObject.SetActive(true);
        m_icon.sprite = string.IsNullOrEmpty(picName)
            ? IconManager.Instance.GetSpriteOfBoardByTypeAndId(info.objectType, info.objectId)
            : IconManager.Instance.GetSpriteByImgName(picName);
        m_numText.text = "x" + info.objectNum;
    }
}
