/*
 * Lets you try out timed weapons on a three-slot panel. Slot i matches node Wpn{i+1} and index i
 * of TimedWpnMgr.TimedWpnList, and each slot can grant its item or expire it. After either action
 * that slot's ownership text and expire button are redrawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimedWpnTest : MonoBehaviour {

    private Button m_closeButton;
    private Text[] m_timeText = new Text[3];
    private Button[] m_buyButton = new Button[3];
    private Button[] m_expireButton = new Button[3];

    void Awake()
    {
        m_closeButton = transform.Find("PanelBg/CloseButton").GetComponent<Button>();
        // The loop runs 1 to 3 to match node names Wpn1 to Wpn3, and i - 1 stores each node in the
        // 0-based arrays.
        for (int i = 1; i <= 3; i++)
        {            
            m_timeText[i - 1] = transform.Find(string.Format("PanelBg/Wpn{0}/Time", i)).GetComponent<Text>();
            m_buyButton[i - 1] = transform.Find(string.Format("PanelBg/Wpn{0}/Get", i)).GetComponent<Button>();
            m_expireButton[i - 1] = transform.Find(string.Format("PanelBg/Wpn{0}/Expire", i)).GetComponent<Button>();
        }

        // Each lambda reads TimedWpnList when clicked, not during Awake, so the list must hold at
        // least three entries by then.
        m_buyButton[0].onClick.AddListener(() => { Buy(0, TimedWpnMgr.TimedWpnList[0]); });
        m_buyButton[1].onClick.AddListener(() => { Buy(1, TimedWpnMgr.TimedWpnList[1]); });
        m_buyButton[2].onClick.AddListener(() => { Buy(2, TimedWpnMgr.TimedWpnList[2]); });

        m_expireButton[0].onClick.AddListener(() => { Expire(0, TimedWpnMgr.TimedWpnList[0]); });
        m_expireButton[1].onClick.AddListener(() => { Expire(1, TimedWpnMgr.TimedWpnList[1]); });
        m_expireButton[2].onClick.AddListener(() => { Expire(2, TimedWpnMgr.TimedWpnList[2]); });

        // Destroys the parent object at once, which removes the whole panel along with this
        // component.
        m_closeButton.onClick.AddListener(() => { DestroyImmediate(transform.parent.gameObject); });
    }

    void OnDestroy()
    {
        m_closeButton.onClick.RemoveAllListeners();
    }

    void OnEnable()
    {
        RefreshData();
    }

    private void RefreshData()
    {
        // The loop follows the list count but indexes arrays of three slots, so the list must hold
        // no more than three IDs.
        for (int i = 0; i < TimedWpnMgr.TimedWpnList.Count; i++)
        {
            RefreshSingleData(i);
        }
    }

    private void RefreshSingleData(int _index)
    {
        bool own = TimedWpnMgr.TimedWpnDic[TimedWpnMgr.TimedWpnList[_index]].m_owned;
        // An owned slot shows its stored expiry through DateTime.ToString; any other slot shows
        // the not-owned label.
        m_timeText[_index].text = !own ? "未拥有" : string.Format("有效期：{0}", TimedWpnMgr.TimedWpnDic[TimedWpnMgr.TimedWpnList[_index]].m_expireTime.ToString());
        // Expiring is offered only for an owned weapon.
        m_expireButton[_index].interactable = own;
    }

    private void Buy(int _index,int _itemID)
    {
        GameDefine.ObjectInfo objInfo = new GameDefine.ObjectInfo();
        objInfo.objectType = GameDefine.EN_ObjectType.ObjectItem;
        objInfo.objectNum = 1;
        objInfo.objectId = _itemID;
        // Grants one item of this ID, tagged with the test item source, before the slot is redrawn
        // from the manager's dictionary.
        AddObjectManager.Instance.AddObjectByObjectInfo(objInfo, (int)DataReportManager.EN_ITEMSOURCE.ITEM_TEST);
        //初始化单个数据
        RefreshSingleData(_index);
    }

    private void Expire(int _index, int _itemID)
    {
        TimedWpnMgr.Instance.ExpireTimedWpn(_itemID);
        //初始化单个数据
        RefreshSingleData(_index);
    }

}
