/*
 * Shows one notice entry in a list. Awake caches the child widgets by name. Refresh binds a UDAct
 * and shows one badge chosen by its mark, or the Past badge when the manager says the act cannot
 * open. Select and CancelSelect toggle the highlight, which the owning view drives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UINoticeItem : MonoBehaviour {

	/// <summary>
	/// Public so the owning view can read the bound act when it fills the detail pane.
	/// </summary>
	public UDAct m_data;
	private Transform m_trans;
	
	private Text m_nameText;
	private GameObject m_selectGo;
	private GameObject m_newGo;
	private GameObject m_hotGo;
	private GameObject m_limitGo;
	private GameObject m_returnGo;
	private GameObject m_pastGo;
	
	void Awake()
	{
		m_trans = transform;
		m_nameText = m_trans.Find("NameText").GetComponent<Text>();
		m_selectGo = m_trans.Find("Select").gameObject;
		m_newGo = m_trans.Find("New").gameObject;
		m_hotGo = m_trans.Find("Hot").gameObject;
		m_limitGo = m_trans.Find("Limit").gameObject;
		m_returnGo = m_trans.Find("Return").gameObject;
		m_pastGo = m_trans.Find("Past").gameObject;
		
		// Items start unhighlighted; the frame shows only after an explicit Select call.
		m_selectGo.SetActive(false);
	}
	
	
	public void Refresh(UDAct act)
	{
		//重置标签
		m_newGo.SetActive(false);
		m_hotGo.SetActive(false);
		m_limitGo.SetActive(false);
		m_returnGo.SetActive(false);
		m_pastGo.SetActive(false);

		m_data = act;
		m_nameText.text = act.m_name;
		if (UDActMgr.Instance.CanOpenAct(act))
		{
			// Each mark value lights one badge, e.g. mark 3 shows only Limit; any other mark
			// leaves all four hidden.
			m_newGo.SetActive(m_data.m_mark == 1);
			m_hotGo.SetActive(m_data.m_mark == 2);
			m_limitGo.SetActive(m_data.m_mark == 3);
			m_returnGo.SetActive(m_data.m_mark == 4);
		}
		else
		{
			// 过期处理
			m_pastGo.SetActive(true);
		}
	}
	
	public void Select()
	{
		m_selectGo.SetActive(true);
	}
	
	public void CancelSelect()
	{
		m_selectGo.SetActive(false);
	}


	
}
