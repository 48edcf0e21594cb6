/*
 * Item info popup: SetInfo fills the icon, description and name, and the close button hides it.
 * The close listener is added on each enable and removed on disable, so reshowing never stacks
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 道具使用说明
/// </summary>
public class ItemInfoTip : MonoBehaviour
{
    Image m_itempic;
    Text m_des;
    Text m_name;
    Button m_closebtn;

    void Awake()
    {
        m_closebtn = transform.Find("ItemInfo/closebtn").GetComponent(typeof(Button)) as Button;
        m_itempic = transform.Find("ItemInfo/Panel/ImageItemColorGet/ImageItemGet").GetComponent(typeof(Image)) as Image;
        m_des = transform.Find("ItemInfo/Panel/Panel/TextItemGetDescribe").GetComponent(typeof(Text)) as Text;
        m_name = transform.Find("ItemInfo/Panel/TextItemNameGet").GetComponent(typeof(Text)) as Text;
    }

    void OnEnable()
    {
        m_closebtn.onClick.AddListener(() => { gameObject.SetActive(false); });
    }

    void  OnDisable()
    {
        m_closebtn.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// pic:道具图标   description:道具说明
    /// </summary>
    public void SetInfo(Sprite pic, string description, string name)
    {
        // The fields are found in Awake, so this works only after the object has been active once.
        m_itempic.sprite = pic;
        m_des.text = description;
        m_name.text = name;
    }
}
