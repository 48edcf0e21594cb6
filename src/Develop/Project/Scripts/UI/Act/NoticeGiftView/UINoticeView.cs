/*
 * Shows the notice panel. On each enable it rebuilds one list item per notice, taking the act
 * manager's open list first and then its wait list, skipping entries already open. It then selects
 * the first item and fills the detail pane from it. Clicking an item moves the highlight and
 * refills the pane. m_curNotice holds the highlighted item across these calls and is unhighlighted
 * on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 类说明：公告UI
/// </summary>
public class UINoticeView : MonoBehaviour
{
	private List<UINoticeItem> m_noticeItems;
	private UINoticeItem m_curNotice;
	
	private Transform m_trans;
	

	
	private GameObject m_NoticePrefab;
	private Transform m_grid;
	private GameObject m_desGo;
	private Text m_tipsText;
	private Text m_titleText;
	private Text m_timeText;
	private Text m_describeText;
	private Text m_desNameText;
	private Button m_linkButton;
	
	void Awake()
	{
		m_trans = this.transform;

		m_grid = m_trans.Find ("ScrollRect/Grid");
		// The template item sits inside the grid and is cloned for each notice; clones are
		// activated in CreateNoticeItem, so the template's own state is untouched.
		m_NoticePrefab = m_trans.Find ("ScrollRect/Grid/NoticeItem").gameObject;
		
		m_tipsText = m_trans.Find("Des/TipsText").GetComponent<Text>();
		m_titleText = m_trans.Find("Des/TitleText").GetComponent<Text>();
		m_timeText = m_trans.Find("Des/TimeText").GetComponent<Text>();
		m_describeText = m_trans.Find("Des/ScrollRect/DescribeText").GetComponent<Text>();
		m_desNameText = m_trans.Find("DesNameText").GetComponent<Text>();
		m_desGo = m_trans.Find("Des").gameObject;
		m_linkButton = m_trans.Find("Des/LinkButton").GetComponent<Button>();
		m_noticeItems = new List<UINoticeItem>();
	}

	#region <- 刷新 ->
	void Refresh()
	{
		// With any items, the first one becomes current; with none, the detail pane is hidden.
		if (m_noticeItems.Count > 0)
		{
			m_curNotice = m_noticeItems[0];
			RefreshDes(m_curNotice);
			m_curNotice.Select();
			m_desGo.SetActive(true);
		}
		else if (m_curNotice == null && m_noticeItems.Count == 0)
		{
			m_curNotice = null;
			m_desGo.SetActive(false);
		}
	}
	/// <summary>
	/// 打开时 
	/// </summary>
	void OnEnable()
	{
		// DestroyImmediate removes old items at once rather than at the end of the frame, before
		// the new ones are created.
		while (m_noticeItems.Count > 0)
		{
			GameObject go = m_noticeItems[0].gameObject;
			m_noticeItems.RemoveAt(0);
			DestroyImmediate(go);
		}

		int length = UDActMgr.Instance.m_openNoticeList.Count;
		for(int i = 0; i < length; i++)
		{
			CreateNoticeItem(UDActMgr.Instance.m_openNoticeList[i]);
		}
		
		length = UDActMgr.Instance.m_waitNoticeList.Count;
		for(int i = 0; i < length; i++)
		{
			// A notice in both lists gets only one item, and the open notices come first in the
			// grid.
			if (!UDActMgr.Instance.m_openNoticeList.Contains(UDActMgr.Instance.m_waitNoticeList[i]))
			{
				CreateNoticeItem(UDActMgr.Instance.m_waitNoticeList[i]);
			}
		}
		
		Refresh();
	}
	void OnDisable()
	{
		if (m_curNotice != null)
		{
			m_curNotice.CancelSelect();
		}
	}
	#endregion

	#region <- 创建列表项 ->
	private void CreateNoticeItem(UDAct data)
	{
		GameObject go = Instantiate(m_NoticePrefab) as GameObject;
		go.transform.SetParent(m_grid);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.SetActive(true);
		UINoticeItem item = go.GetComponent<UINoticeItem>();
		item.Refresh(data);
		m_noticeItems.Add(item);
		// Every item shares this one listener, added at runtime.
		go.AddComponent<Button>().onClick.AddListener(OnClickGiftItem);
	}
	#endregion

	#region <- 按钮回调方法 ->
	private void OnClickGiftItem()
	{
		AudioMusicManager.PlayEffectByID ("UI_button");
		m_curNotice.CancelSelect();
		// The listener gets no argument, so the clicked item is read from the EventSystem's
		// selected object.
		m_curNotice = EventSystem.current.currentSelectedGameObject.GetComponent<UINoticeItem>();
		if (m_curNotice != null)
		{
			m_curNotice.Select();
		}
		
		RefreshDes(m_curNotice);
	}
	#endregion
	

	void RefreshDes(UINoticeItem item)
	{
		m_desNameText.text = item.m_data.m_name;
		// Begin and end strings are parsed with Convert.ToDateTime and shown in year-month-day
		// form, with the time of day dropped.
		m_timeText.text = string.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}",Convert.ToDateTime(item.m_data.m_beginTime),Convert.ToDateTime(item.m_data.m_endTime)); 
		m_tipsText.text = item.m_data.m_tips;
		m_titleText.text = item.m_data.m_title;
		m_describeText.text = item.m_data.m_description;
        // The same button is rebound on every refresh. Without clearing, one click would open
        // every link shown before.
        m_linkButton.onClick.RemoveAllListeners();
		// 跳转url
		if (item.m_data.m_pic.Equals("0"))
		{
			m_linkButton.gameObject.SetActive(false);
		}else
		{
			m_linkButton.gameObject.SetActive(true);
			m_linkButton.onClick.AddListener(()=>
			{
				Application.OpenURL(item.m_data.m_pic);
			});
		}
	}
}
