/*
 * Shows one reward tier of a cumulative top-up panel. mReset writes the threshold amount into the
 * explanation text and lays out one reward cell per ObjectInfo. It then shows the already-claimed
 * marker instead of the claim button when SaveManager records that amount as claimed. Setup
 * happens lazily inside mReset, so mReset must be called before the button works.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameDefine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class AccumulativePrizeItem : MonoBehaviour {

	Transform _transform;

	UnityEngine.UI.Button m_receiveB;
	UnityEngine.UI.Text m_explainT;
	GameObject m_objItme;
	GameObject m_grid;
	GameObject m_already;
	
	List<AccumulativeObjItme> m_objItemlist;

	List<ObjectInfo> m_InterimAward;
	ObscuredInt m_InterimMoney;
	/// <summary>
	/// _transform is null until init assigns it, so lookup and listener registration run only once,
	/// on the first mReset.
	/// </summary>
	void zAwake()
	{
		if(_transform != transform) 
		{
			init();
			RegisterAllMessages();
			executeInit();
		}
	}

	void OnEnable()
	{
		
	}

	void OnDisable()
	{

	}

	void OnDestroy()
	{
		UnregisterAllMessages ();
	}
	
	private void init()
	{
		_transform = transform;
		m_receiveB = _transform.Find ("Receive").GetComponent (typeof(UnityEngine.UI.Button)) as UnityEngine.UI.Button;
		m_explainT = _transform.Find ("Ebg/Explain").GetComponent (typeof(UnityEngine.UI.Text)) as UnityEngine.UI.Text;
		m_objItme = _transform.Find ("Grid/ObjItme").gameObject;
		m_grid = _transform.Find ("Grid").gameObject;
		m_already = _transform.Find ("Already").gameObject;
	}
	
	private void RegisterAllMessages()
	{
		m_receiveB.onClick.AddListener (ResponseReceive);
	}
	
	private void UnregisterAllMessages()
	{
		m_receiveB.onClick.RemoveAllListeners();

	}
	
	private void executeInit()
	{
		m_objItemlist=new List<AccumulativeObjItme> ();
	}

	public void mReset(List<ObjectInfo> list,ObscuredInt Money){
		zAwake ();
		m_InterimAward = list;
		m_InterimMoney =Money;
		m_explainT.text=string.Format("活动期间\n累计充值{0}元",Money);
		ResetPrize (list);
		ResetButton ();
	}

	void ResetPrize(List<ObjectInfo> list)
	{
		// Cells are pooled: only the shortfall is instantiated from the template, and surplus
		// cells are hidden rather than destroyed. For example, a 3-item list on a 5-cell pool
		// shows cells 0-2 and hides cells 3 and 4.
		int count = list.Count - m_objItemlist.Count;
		if (count > 0) {
			for(int i=0; i<count; i++)
			{
				GameObject obj=GameObject.Instantiate(m_objItme)as GameObject;
				obj.transform.SetParent(m_grid.transform);
				obj.SetActive(true);
				obj.transform.localPosition=Vector3.zero;
				obj.transform.localScale=Vector3.one;
				AccumulativeObjItme _item=obj.GetComponent(typeof(AccumulativeObjItme)) as AccumulativeObjItme;
				m_objItemlist.Add(_item);
			}
		}
		for(int i=0; i<m_objItemlist.Count; i++)
		{
			bool show = i < list.Count;
			m_objItemlist[i].gameObject.SetActive(show);
			if(show) m_objItemlist[i].mReset(list[i]);
		}
	}

	void ResetButton()
	{
		if (SaveManager.Instance.GetAccumulativePrize (m_InterimMoney)) {
			m_receiveB.gameObject.SetActive(false);
			m_already.SetActive(true);
		} else {
			m_receiveB.gameObject.SetActive(true);
			m_already.SetActive(false);
		}
	}

	void ResponseReceive()
	{
		// Claiming needs the activity's recorded top-up to reach this tier's amount and no saved
		// claim for that amount; if the tier is already claimed, the click does nothing.
		if ((float)AccumulativeMag.Internals.ActMoney >=m_InterimMoney) {
			if(!SaveManager.Instance.GetAccumulativePrize(m_InterimMoney)){
				DataReportManager.instance.Financial(DataReportManager.EN_FINANCIALTYPE.ACCUMULATIVE,m_InterimMoney,0);
				// The claim is saved before the reward popup and the button refresh, so
				// ResetButton sees it and switches to the claimed marker.
				SaveManager.Instance.SaveAccumulativePrize(m_InterimMoney);
				RewardManager.ShowTenReward( m_InterimAward,"恭喜你成功领取奖励!", 78, transform.parent.parent.parent);
				ResetButton();
			}
		}else{
			PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,"您未满足领取条件",false);
		}
	}
	
}
