/*
 * Builds the mode-12 activity list. Awake clones a template task row once for each mode-12 task
 * config entry, and Refresh shows the activity's dates and gives each row the act together with
 * its index.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using static GameDefine;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class ActModeTwelve : UIActMode
{
    private Text m_timeText;
    private Transform m_grid;
    private UIOneTaskItem m_item;
    private List<UIOneTaskItem> m_taskList;


    public override void Awake()
    {
        base.Awake();
        // Set before Create runs, because Create looks up the task config by m_modeID.
        m_modeID = 12;

        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_grid = m_trans.Find("ScrollRect/Grid");
        m_item = m_trans.Find("ScrollRect/Grid/UIOneTaskItem").GetComponent<UIOneTaskItem>();

        Create();
    }

    public void Create()
    {
        ST_ACTTASK[] taskconfig = UDActMgr.Instance.GetConfig(m_modeID);
        m_taskList = new List<UIOneTaskItem>();
        for (int i = 0; i < taskconfig.Length; i++)
        {
            // Only the config's length is used here; each row learns which task it shows from the
            // index passed in Refresh.
            CreateTaskItem();
        }
    }

    private void CreateTaskItem()
    {
        GameObject item_go = Instantiate(m_item.gameObject) as GameObject;
        item_go.transform.SetParent(m_grid);
        // SetParent keeps the world position by default, so local position and scale are reset to
        // place the clone at the grid's origin at unit scale.
        item_go.transform.localPosition = Vector3.zero;
        item_go.transform.localScale = Vector3.one;
        item_go.SetActive(true);
        UIOneTaskItem item = item_go.GetComponent<UIOneTaskItem>();
        m_taskList.Add(item);
    }

    public void Refresh(UDAct act)
    {
        m_timeText.text = string.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}", Convert.ToDateTime(act.m_beginTime), Convert.ToDateTime(act.m_endTime));

        for (int i = 0; i < m_taskList.Count; i++)
        {
            m_taskList[i].Refresh(act, i);
        }
    }
}
