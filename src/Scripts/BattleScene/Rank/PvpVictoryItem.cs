/*
 * Fills one reward row with an item's icon, display name and amount, looking up the name in the
 * items table by id.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class PvpVictoryItem : MonoBehaviour
{
    private Image m_Ico;
    private Text m_num;
    private Text m_name;

    public PvpVictoryItem()
    { }

    public void init(ObscuredInt _id, ObscuredInt _num)
    {
        // The child lookups run on each call, so init works without any prior Awake.
        m_Ico = transform.Find("Icon").GetComponent<Image>();
        m_num = transform.Find("Num").GetComponent<Text>();
        m_name = transform.Find("Name").GetComponent<Text>();
        m_Ico.sprite = IconManager.Instance.GetSpriteOfItemByItemId(_id);
        string _name = items.Instance().getById(_id.ToString(), "items_name");
        // Three ids get a fixed name that replaces whatever the items table returned for them.
        if (_id == 8888)
        {
            _name = "钻石";
        }
        else if (_id == 9999)
        {
            _name = "金币";
        }
        else if(_id == 5555)
        {
            _name = "荣誉币";
        }
        m_name.text = _name;
        m_num.text = _num.ToString();
    }
}
