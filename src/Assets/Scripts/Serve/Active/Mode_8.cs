/*
 * Shows a text-only activity panel for mode 8. Awake caches four labels under the panel, and
 * Refresh copies the activity's tips, title, description and begin and end dates into them.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ActModeEight : UIActMode {
    Text m_tipText;
    Text m_titleText;
    Text m_timeText;
    Text m_describeText;

    public override void Awake()
    {
        base.Awake();
        m_modeID = 8;
        m_tipText = m_trans.Find("TipsText").GetComponent<Text>();
        m_titleText = m_trans.Find("TitleText").GetComponent<Text>();
        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_describeText = m_trans.Find("DescribeText").GetComponent<Text>();
    }

    public void Refresh(UDAct act) {
        m_tipText.text = act.m_tips;
        m_titleText.text = act.m_title;
        // Only the date parts are shown, as year-month-day.
        m_timeText.text = String.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}",
                                   Convert.ToDateTime(act.m_beginTime),
                                   Convert.ToDateTime(act.m_endTime));
        m_describeText.text = act.m_description;
    }
}
