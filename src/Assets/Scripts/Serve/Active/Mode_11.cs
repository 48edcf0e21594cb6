/*
 * Builds the mode 11 activity panel with one task row per configured task. Awake finds the time
 * label, the grid and a template row, and Create clones the template for each config entry.
 * Refresh shows the activity's dates and refreshes every row with its index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class ActModeEleven : UIActMode {
    Text m_timeText;
    Transform m_grid;
    UIOneTaskItem m_item;
    List<UIOneTaskItem> m_taskList;

    public override void Awake()
    {
        base.Awake();
        m_modeID = 11;
        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_grid = m_trans.Find("ScrollRect/Grid");
        m_item = m_trans.Find("ScrollRect/Grid/UIOneTaskItem").GetComponent<UIOneTaskItem>();
        Create();
    }

    public void Create() {
        ST_ACTTASK[] config = UDActMgr.Instance.GetConfig(m_modeID);
        m_taskList = new List<UIOneTaskItem>();
        for (int i = 0; i < config.Length; i++) {
            CreateTaskItem();
        }
    }

    void CreateTaskItem() {
        GameObject task = GameObject.Instantiate(m_item.gameObject) as GameObject;
        // SetParent keeps the world transform by default, so local position and scale are reset to
        // put the clone at the grid's origin at unit scale.
        task.transform.SetParent(m_grid);
        task.transform.localPosition = Vector3.zero;
        task.transform.localScale = Vector3.one;
        task.SetActive(true);
        UIOneTaskItem script = task.GetComponent<UIOneTaskItem>();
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
