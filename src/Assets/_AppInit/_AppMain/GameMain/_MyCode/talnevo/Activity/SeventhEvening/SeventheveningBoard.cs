/*
 * Drives the activity window that lists the gift packages. Awake hands mReset to SeventheveningMag
 * as m_winDowReset and publishes this window's root and StarAwardPg transform, so item rows and
 * award popups can refresh the window and parent into it. On each enable, and each time Update
 * sees the NetOk flag raised after the server fetch, the window rereads the package list from the
 * manager. It then pushes each entry into the row slot for its package type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SeventheveningBoard : MonoBehaviour
{
	
	//  界面的UI元素定义区域，都必须加上 private 修饰 - BEG
	private Transform _transform;
	private Button m_closeButtonB;
	private Text m_activeIntroduceT;
	private Text m_timeTextT;
	private GameObject m_prizeItem;
	private GameObject m_Grid;
	private GameObject m_StartAwardBoard;
	List<GameDefine.SeventheveningInfo > m_Seventheveninglist;
	List<SeventheveningItem > m_SeventheveningItemList;
	private SeventheveningMag seventhMag;
	//  界面的UI元素定义区域，都必须加上 private 修饰 - END
	#region MonoBehaviour methods
	
	private void Awake()
	{

		// Registered before init so item rows can call back into this window. Listener wiring and
		// executeInit follow init because both use the widgets init finds.
		SeventheveningMag.Internals.m_winDowReset = this.mReset;
			init();
			RegisterAllMessages();		
			executeInit();
	}

	private void OnEnable ()
	{
		mReset ();
	}
	
	private void OnDisable()
	{
	}
	
	private void OnDestroy()
	{
	}
	
	private void Disable()
	{
		UnregisterAllMessages();		
	}
	
	#endregion // MonoBehaviour methods
	
	//  内部方法部分，都必须加上 private 修饰 - BEG
	private void init()
	{
		_transform = transform;
		// init ui object
		m_closeButtonB = _transform.Find("CloseButton").GetComponent(typeof(Button)) as Button;
		m_activeIntroduceT = _transform.Find("activetitle/ActiveIntroduce").GetComponent(typeof(Text)) as Text;
		m_timeTextT = _transform.Find("TimeText").GetComponent(typeof(Text)) as Text;
		m_prizeItem = _transform.Find("scroll/Grid/PrizeItem").gameObject;
		m_Grid = _transform.Find ("scroll/Grid").gameObject;
		m_StartAwardBoard = _transform.Find ("StarAwardPg").gameObject;
	}
	
	private void RegisterAllMessages()
	{
		m_closeButtonB.onClick.AddListener(ResponseCloseButton);
	}
	
	private void UnregisterAllMessages()
	{
		m_closeButtonB.onClick.RemoveAllListeners();
	}
	
	private void executeInit()
	{
		m_Seventheveninglist  =new List<GameDefine.SeventheveningInfo> ();
		m_SeventheveningItemList = new List<SeventheveningItem> ();
		seventhMag = SeventheveningMag.Internals;
		SeventheveningMag.Internals.m_StartAwardBoard = m_StartAwardBoard.transform;
		SeventheveningMag.Internals.m_Root = this.gameObject;
	}
	
	#region Events Response

	private void Update()
	{
		// Polls the flag that SeventheveningInternet raises after a successful fetch; clearing it
		// makes the refresh run once per fetch.
		if (SeventheveningMag.Internals.NetOk == true) {
			ResetItem();
			SeventheveningMag.Internals.NetOk = false;
		}

	}

	public void mReset()
	{
		// Dates and rules come from the EnmActiveTypeChineseValentine entry. When it is not open
		// only the introduction text changes, and the time text keeps its previous value.
		PopGiftManager.ActiveControl.ActiveControlInfo acInfo = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypeChineseValentine);
		if (acInfo.IsInOpen()) {
			m_timeTextT.text = string.Format ("{0}{1}{2}", acInfo.m_reward_str_time.ToString ("MM月dd日"), "-", acInfo.m_reward_end_time.ToString ("MM月dd日"));
			m_activeIntroduceT.text = acInfo.m_rule;
		} else {
			m_activeIntroduceT.text = "活动已结束";
		}
		// The list must be fetched first because ResetItem sizes and fills the rows from it.
		OnSeventheveningAcive();
		ResetItem ();
	}
	
	
	private void ResponseCloseButton()
	{
		// Destroys the whole hierarchy root immediately, not just this board.
		GameObject.DestroyImmediate (transform.root.gameObject);
	}
	//获取七夕活动信息
	private void OnSeventheveningAcive()
	{
		m_Seventheveninglist = seventhMag.GetSeventheveningList();
	}
	
	private void ResetItem()
	{
		// The row count only grows; for example, 3 entries and no rows create rows with indexes 0,
		// 1 and 2. The index passed to zAwake is the loop counter, so it matches the row's list
		// position only when the row list started empty.
		int delta = m_Seventheveninglist.Count - m_SeventheveningItemList.Count;
		if(delta > 0) {
			for(int i = 0;i < delta;i++){
				GameObject	item = GameObject.Instantiate(m_prizeItem);
				item.transform.SetParent(m_Grid.transform);
				item.SetActive (true);
				item.transform.localPosition = Vector3.zero;
				item.transform.localScale = Vector3.one;
				SeventheveningItem eventheveningItemScript = item.GetComponent(typeof(SeventheveningItem)) as SeventheveningItem;
				eventheveningItemScript.zAwake(i);
				m_SeventheveningItemList.Add (eventheveningItemScript);
			}
		}
		
		for(int i = 0;i < m_Seventheveninglist.Count;i++)
		{
			GameDefine.SeventheveningInfo _seventheveninginfo = m_Seventheveninglist[i];
			// Rows are chosen by package type, not list position: SignleDog goes to row 0,
			// Seventheven to row 1 and allLife to row 2, so each type needs at least that many
			// rows. Entries of other types are skipped.
			if (_seventheveninginfo.packageType == SeventheveningMag.E_PackageType.EnmPackageSignleDog) {
				this.m_SeventheveningItemList [0].mReset (m_Seventheveninglist [i]);
			} else if (m_Seventheveninglist [i].packageType == SeventheveningMag.E_PackageType.EnmPackageSeventheven) {
				this.m_SeventheveningItemList [1].mReset (m_Seventheveninglist [i]);
			} else if (m_Seventheveninglist [i].packageType == SeventheveningMag.E_PackageType.EnmPackageallLife) {
				this.m_SeventheveningItemList [2].mReset (m_Seventheveninglist [i]);
			} 
		}
	}
	#endregion // Events Response
	
}
