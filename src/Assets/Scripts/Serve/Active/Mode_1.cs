/*
 * Builds the mode 1 activity panel. Awake finds the time label, the grid and a template chapter
 * item under the panel, then clones the template once for each pair of configured tasks. Refresh
 * then writes the activity's date range and gives each clone the activity plus its own index, so
 * it must run after Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class ActModeOne : UIActMode {

    Text m_timeText;
    Transform m_grid;
    UIChapterItem m_item;
    List<UIChapterItem> m_chapters;
    bool isAwake;

    /// <summary>
    /// The flag makes repeat calls return early, so the chapter clones are built only once.
    /// </summary>
    public override void Awake () {
        if (isAwake) {
            return;
        }
        isAwake = true;
		base.Awake();
        m_modeID = 1;
        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_grid = m_trans.Find("ScrollRect/Grid");
        m_item = m_trans.Find("ScrollRect/Grid/ChapterItem").GetComponent<UIChapterItem>();

        Create();
    }

    public void Create() {
        ST_ACTTASK[] config = UDActMgr.Instance.GetConfig(m_modeID);
        m_chapters = new List<UIChapterItem>();
        // Integer halving: 7 configured tasks give 3 chapters.
        for (int i = 0; i < config.Length / 2; i++) {
            CreateChapterItem();
        }
    }

    void CreateChapterItem() {
        GameObject chapter = GameObject.Instantiate(m_item.gameObject) as GameObject;
        chapter.transform.SetParent(m_grid);
        chapter.transform.localPosition = Vector3.zero;
        chapter.transform.localScale = Vector3.one;
        chapter.SetActive(true);
        UIChapterItem script = chapter.GetComponent<UIChapterItem>();
        m_chapters.Add(script);
    }

    public void Refresh(UDAct act ) {
        m_timeText.text = String.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}",
                                   Convert.ToDateTime(act.m_beginTime),
                                   Convert.ToDateTime(act.m_endTime));
        for (int i = 0; i < m_chapters.Count; i++) {
            m_chapters[i].Refresh(act, i);
        }
    }
}
