/*
 * Fills one daily sign-in cell: a board sprite chosen by object type and ID, the item icon, the
 * count, and a VIP-double badge that is hidden when the VIP level is -1. The cell number comes
 * from the suffix of its name. Its finished overlay is hidden when that number is above the count
 * stored under "attendanceMonthDays", and finishStatus shows it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttendanceItem : MonoBehaviour
{
    int m_itemNo;

    public void CreateItemStatus(int itemID, int itemType, int itemCount,int isVipLevel)
    {
        GetComponent<Image>().sprite = IconManager.Instance.GetSpriteOfBoardByTypeAndId((GameDefine.EN_ObjectType)itemType, itemID);
        transform.Find("itemImage").GetComponent<Image>().sprite = IconManager.Instance.GetSpriteOfItemByItemId(itemID);

        string sBegin = transform.name.Substring(transform.name.LastIndexOf("_") + 1);
        // For "attItem_7" this gives 7; with a stored count of 5 the finish panel is hidden.
        m_itemNo = int.Parse(sBegin);
        transform.Find("underBoard/Text").GetComponent<Text>().text = itemCount.ToString();

        if (isVipLevel == -1)
        {
            transform.Find("vipDouble").gameObject.SetActive(false);
        }

        // PlayerPrefs.GetInt returns 0 when the key is absent, so every cell starts without the
        // finish panel.
        int finishDay = PlayerPrefs.GetInt("attendanceMonthDays");
        if (m_itemNo > finishDay)
        {
            transform.Find("finishPanel").gameObject.SetActive(false);
        }
    }

    public void finishStatus()
    {
        transform.Find("finishPanel").gameObject.SetActive(true);
    }
}
