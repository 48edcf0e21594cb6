/*
 * Builds the mode 9 activity panel of daily task rows. Awake caches the time label, the grid and a
 * template row, then Create clones one row per configured task and leaves the template itself out
 * of the list. Refresh writes the date range and passes the activity and each row's index, so 4
 * tasks give rows 0 to 3.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class ActModeNine : UIActMode {
    Text m_timeText;
    Transform m_grid;
    UIDayTaskItem m_item;
    List<UIDayTaskItem> m_taskList;

    /// <summary>
    /// Create reads m_modeID, so the ID is set before it runs.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        m_modeID = 9;
        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_grid = m_trans.Find("ScrollRect/Grid");
        m_item = m_trans.Find("ScrollRect/Grid/UIDayTaskItem").GetComponent<UIDayTaskItem>();
        Create();
    }

    public void Create() {
        ST_ACTTASK[] config = UDActMgr.Instance.GetConfig(m_modeID);
        m_taskList = new List<UIDayTaskItem>();
        for (int i = 0; i < config.Length; i++) {
            CreateTaskItem();
        }
    }

    void CreateTaskItem() {
        GameObject task = GameObject.Instantiate(m_item.gameObject) as GameObject;
        task.transform.SetParent(m_grid);
        task.transform.localPosition = Vector3.zero;
        task.transform.localScale = Vector3.one;
        task.SetActive(true);
        UIDayTaskItem script = task.GetComponent<UIDayTaskItem>();
        m_taskList.Add(script);
    }

    public void Refresh(UDAct act) {
        m_timeText.text = String.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}",
                                   Convert.ToDateTime(act.m_beginTime),
                                   Convert.ToDateTime(act.m_endTime));
        for (int i = 0; i < m_taskList.Count; i++) {
            m_taskList[i].Refresh(act, i);
        }
    }
}
