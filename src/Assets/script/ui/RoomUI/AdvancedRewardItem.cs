/*
 * Fills one reward entry with the item's icon, looked up by object ID, and its quantity written as
 * "x" followed by the number.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvancedRewardItem : MonoBehaviour {
    private Image m_Ico;
    private Text m_num;
    public void init(GameDefine.ObjectInfo giftsPackage)
    {
        m_Ico = transform.Find("Ico").GetComponent<Image>();
        m_num = transform.Find("num").GetComponent<Text>();
        m_Ico.sprite = IconManager.Instance.GetSpriteOfItemByItemId(giftsPackage.objectId);//根据ID取得图片
        m_num.text = "x" + giftsPackage.objectNum;

    }
}
