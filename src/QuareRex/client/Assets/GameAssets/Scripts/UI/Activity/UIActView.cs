/*
 * Builds a scrollable list of activity entries from the activity manager's open and waiting lists
 * each time the view is enabled, and shows a detail panel for the selected entry. Awake caches
 * child objects by path. OnEnable rebuilds the list through Refresh and subscribes to the
 * choose-item event, and OnDisable deselects the entry and unsubscribes. An entry becomes selected
 * in one of three ways: it is first after a rebuild, it is clicked, or the global event names it.
 * m_curAct holds that shared selection, and RefreshDes shows the one mode panel that matches the
 * selected entry's mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 礼包右侧活动界面
/// </summary>
public class UIActView : MonoBehaviour {

    /// <summary>
    /// Entries created by CreateActItem, in display order. Refresh empties and refills this list;
    /// the template object is never part of it.
    /// </summary>
    private List<UIActItem> m_actList;
    /// <summary>
    /// The currently highlighted entry; each selection path cancels its highlight before replacing
    /// it.
    /// </summary>
    private UIActItem m_curAct;

    private Transform m_trans;
    /// <summary>
    /// Template entry that sits inside the grid itself; it is cloned for each activity and never
    /// destroyed by Refresh.
    /// </summary>
    private GameObject m_actPrefab;
    private Transform m_grid;
	private Text m_desNameText;

    //活动模式脚本

    private ActModeOne m_actModeOne;
    private ActModeTwo m_actModeTwo;
    private ActModeThree m_actModeThree;
    private ActModeFour m_actModeFour;
    private ActModeFive m_actModeFive;
    private ActModeSix m_actModeSix;
    private ActModeSeven m_actModeSeven;
    private ActModeEight m_actModeEight;
    private ActModeNine m_actModeNine;
    private ActModeTen m_actModeTen;
    private ActModeEleven m_actModeEleven;
    private ActModeTwelve m_actModeTwelve;

    void Awake()
    {
        m_trans = transform;
        // The paths must match the prefab hierarchy, because Find returns null for a missing child
        // and the chained call would then throw during Awake.
        m_actPrefab = m_trans.Find("ScrollRect/Grid/ActItem").gameObject;
        m_grid = m_trans.Find("ScrollRect/Grid");

        m_desNameText = m_trans.Find("DesNameText").GetComponent<Text>();
        m_actModeTwo = m_trans.Find("Mode2").GetComponent<ActModeTwo>();
        m_actModeThree = m_trans.Find("Mode3").GetComponent<ActModeThree>();
        m_actModeFour = m_trans.Find("Mode4").GetComponent<ActModeFour>();
        m_actModeFive = m_trans.Find("Mode5").GetComponent<ActModeFive>();
        m_actModeSix = m_trans.Find("Mode6").GetComponent<ActModeSix>();
        m_actModeSeven = m_trans.Find("Mode7").GetComponent<ActModeSeven>();
        m_actModeEight = m_trans.Find("Mode8").GetComponent<ActModeEight>();
        m_actModeNine = m_trans.Find("Mode9").GetComponent<ActModeNine>();
        m_actModeTen = m_trans.Find("Mode10").GetComponent<ActModeTen>();
        m_actModeEleven = m_trans.Find("Mode11").GetComponent<ActModeEleven>();
        m_actModeTwelve = m_trans.Find("Mode12").GetComponent<ActModeTwelve>();

        m_actList = new List<UIActItem>();
    }

    private void Refresh()
    {
        //清理Item
        GameObject itemGo;
        // Removes the entry from the list at once, while Destroy only takes effect at the end of
        // the frame; the old objects stay visible until then.
        while (m_actList.Count > 0)
        {
            itemGo = m_actList[0].gameObject;
            Destroy(itemGo);
            m_actList.RemoveAt(0);
        }

        List<UDAct> temp = new List<UDAct>();
        for (int i = 0; i < UDActMgr.Instance.m_openActList.Count; i++)
        {
            temp.Add(UDActMgr.Instance.m_openActList[i]);
        }
        for (int i = 0; i < UDActMgr.Instance.m_openRebateList.Count; i++)
        {
            temp.Add(UDActMgr.Instance.m_openRebateList[i]);
        }

        // Open activities and rebates are ordered together by ascending m_priority. For example,
        // priorities 3, 1, 2 display as 1, 2, 3. List.Sort is not stable, so entries with equal
        // priority may come out in any order.
        temp.Sort((left, right) =>
        {
            return (left.m_priority.CompareTo(right.m_priority));
        });

        for (int i = 0; i < temp.Count; i++)
        {
            CreateActItem(temp[i]);
        }

        // Waiting activities and rebates are added after the sorted open ones, unsorted and in
        // list order. Any that also appear in the matching open list are skipped so they are not
        // shown twice.
        for (int i = 0; i < UDActMgr.Instance.m_waitActList.Count; i++)
        {
            if (!UDActMgr.Instance.m_openActList.Contains(UDActMgr.Instance.m_waitActList[i]))
            {
                CreateActItem(UDActMgr.Instance.m_waitActList[i]);
            }
        }
 
        for (int i = 0; i < UDActMgr.Instance.m_waitRebateList.Count; i++)
        {
            if (!UDActMgr.Instance.m_openRebateList.Contains(UDActMgr.Instance.m_waitRebateList[i]))
            {
                CreateActItem(UDActMgr.Instance.m_waitRebateList[i]);
            }
        }

        // After every rebuild the first entry, the lowest-priority open item if there is one, is
        // selected and its details are shown.
        if (m_actList.Count > 0)
        {
            m_curAct = m_actList[0];
            RefreshDes(m_curAct);
            m_curAct.Select();
        }
        else if(m_curAct == null&&m_actList.Count<0)
        {
            m_curAct = null;
        }
    }

    /// <summary>
    /// Scans the whole list, so when several entries share a mode the last one wins. Returns null
    /// when no entry has that mode.
    /// </summary>
    UIActItem GetItem(int mode)
    {
        UIActItem act=null;
        for (int i = 0; i < m_actList.Count; i++)
        {
            if (m_actList[i].m_data.m_mode == mode)
            {
                act = m_actList[i];
            }
        }
        return act;
    }

    private void OnEnable()
    {
        Refresh();

        // Registered here and removed in OnDisable so the handler is subscribed exactly once while
        // the view is active.
        vp_GlobalEvent<int>.Register(EventName.CHOOSEACTITEM, ChooseAct);
    }

    private void OnDisable()
    {
        if (m_curAct != null)
        {
            m_curAct.CancelSelect();
        }

        vp_GlobalEvent<int>.Unregister(EventName.CHOOSEACTITEM, ChooseAct);
    }

    private void ChooseAct(int type)
    {
        // Only modes 9 and 10 react to the event; other values leave the selection unchanged.
        switch (type)
        {
            case 9:
                m_curAct.CancelSelect();
                m_curAct = GetItem(type);
                RefreshDes(m_curAct);
                m_curAct.Select();
                break;
            case 10:
                m_curAct.CancelSelect();
                m_curAct = GetItem(type);
                RefreshDes(m_curAct);
                m_curAct.Select();
                break;
        }
    }

    /// <summary>
    /// 生成item
    /// </summary>
    /// <param name="data"></param>
    private void CreateActItem(UDAct data)
    {
        // Each clone is placed under the grid with its local position and scale reset, since
        // SetParent keeps world placement by default. It is then activated so it shows even if the
        // template is inactive.
        GameObject actGo = Instantiate(m_actPrefab) as GameObject;
        actGo.transform.SetParent(m_grid);
        actGo.transform.localPosition = Vector3.zero;
        actGo.transform.localScale = Vector3.one;
        actGo.SetActive(true);
        UIActItem act = actGo.GetComponent<UIActItem>();
        act.Refresh(data);
        m_actList.Add(act);
        // Every entry shares one click handler, which works out the clicked entry from the event
        // system.
        actGo.AddComponent<Button>().onClick.AddListener(OnClickActItem);
    }

    private void OnClickActItem()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        if (m_curAct != null)
            m_curAct.CancelSelect();
        // The clicked entry is read from EventSystem.current.currentSelectedGameObject, which
        // holds the clicked Button's object because a Button selects itself when clicked.
        m_curAct = EventSystem.current.currentSelectedGameObject.GetComponent<UIActItem>();
        if (m_curAct != null)
        {
            m_curAct.Select();
            RefreshDes(m_curAct);
        }
    }

    private void RefreshDes(UIActItem act)
    {
        if (act == null)
        {
            return;
        }
        m_desNameText.text = act.m_data.m_name;
        // Every mode panel is hidden first so at most one stays visible after the switch.
        m_actModeTwo.gameObject.SetActive(false);
        m_actModeThree.gameObject.SetActive(false);
        m_actModeFour.gameObject.SetActive(false);
        m_actModeFive.gameObject.SetActive(false);
        m_actModeSix.gameObject.SetActive(false);
        m_actModeSeven.gameObject.SetActive(false);
        m_actModeEight.gameObject.SetActive(false);
        m_actModeNine.gameObject.SetActive(false);
        m_actModeTen.gameObject.SetActive(false);
        m_actModeEleven.gameObject.SetActive(false);
        m_actModeTwelve.gameObject.SetActive(false);

        // Mode selects the panel; for example, mode 7 activates Mode7 and fills it with the
        // entry's data. Mode 1 and any unlisted value show only the name text.
        switch (act.m_data.m_mode)
        {
            case 1:
                break;
            case 2:
                m_actModeTwo.gameObject.SetActive(true);
                m_actModeTwo.Refresh(act.m_data);
                break;
            case 3:
                m_actModeThree.gameObject.SetActive(true);
                m_actModeThree.Refresh(act.m_data);
                break;
            case 4:
                m_actModeFour.gameObject.SetActive(true);
                m_actModeFour.Refresh(act.m_data);
                break;
            case 5:
                m_actModeFive.gameObject.SetActive(true);
                m_actModeFive.Refresh(act.m_data);
                break;
            case 6:
                m_actModeSix.gameObject.SetActive(true);
                m_actModeSix.Refresh(act.m_data);
                break;
            case 7:
                m_actModeSeven.gameObject.SetActive(true);
                m_actModeSeven.Refresh(act.m_data);
                break;
            case 8:
                m_actModeEight.gameObject.SetActive(true);
                m_actModeEight.Refresh(act.m_data);
                break;
            case 9:
                m_actModeNine.gameObject.SetActive(true);
                m_actModeNine.Refresh(act.m_data);
                break;
            case 10:
                m_actModeTen.gameObject.SetActive(true);
                m_actModeTen.Refresh(act.m_data);
                break;
            case 11:
                m_actModeEleven.gameObject.SetActive(true);
                m_actModeEleven.Refresh(act.m_data);
                break;
            case 12:
                m_actModeTwelve.gameObject.SetActive(true);
                m_actModeTwelve.Refresh(act.m_data);
                break;
        }
    }
}
