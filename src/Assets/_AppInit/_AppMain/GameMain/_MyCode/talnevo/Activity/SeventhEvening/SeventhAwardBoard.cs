/*
 * Shows the reward popup for one gift package and lets the player draw from it and then collect
 * the result. The caller creates the prefab and calls zAwake with the package info and type.
 * zAwake finds the child widgets, builds one DrawprizeItem row per reward entry and wires both
 * buttons. The draw button sends a request through SeventheveningMag; on success the drawn reward
 * replaces the list in the first row and the draw button gives way to the confirm button.
 * Confirming grants the drawn reward and destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SeventhAwardBoard : MonoBehaviour
{
	
	//  界面的UI元素定义区域，都必须加上 private 修饰 - BEG
	private Transform _transform;
	private Button m_SureBtn;
	private Button m_DrawBtn;
	private Image m_titlebgI;
	private Image m_gridI;
	private Image m_imageI;
	private Image m_DrawprizeItemImageI;
	private Image m_BeReceiveImageI;
	private Text m_titleinforT;
	private Text m_countT;
	private GameObject m_ef_manjie_jiangli2;
	private GameObject m_drawprizeItem;
	//  界面的UI元素定义区域，都必须加上 private 修饰 - END
	
	private SeventheveningMag.E_PackageType m_packageId;
	/// <summary>
	/// Rows cloned from the DrawprizeItem template; row i displays seventhinfoList[i] until a draw
	/// succeeds.
	/// </summary>
	List<DrawprizeItem> m_DrawprizeItemList;
	List<DrawprizeItem> m_SecondDrawprizeItemList;
	GameDefine.SeventheveningInfo m_Seventheveningstruct;
	List<GameDefine.SeventhInfo> m_seventhstructList;
	/// <summary>
	/// Reward returned by the last successful draw; it stays at its default value until
	/// OnSeventheveningDraw succeeds.
	/// </summary>
	GameDefine.SeventhInfo m_SeventhDrawstruct;


	#region MonoBehaviour methods
	
	/// <summary>
	/// Setup runs only on the first call, because init sets _transform to this transform and later
	/// calls fail the check. executeInit must follow init because it hides the effect object that
	/// init looks up. mReset needs the lists and the stored info and package type that are set just
	/// before it.
	/// </summary>
	public void zAwake (GameDefine.SeventheveningInfo _Seventheveningstruct ,SeventheveningMag.E_PackageType _packageID)
	{
		if (_transform != transform)
		{
			init();
			executeInit();
			m_Seventheveningstruct = _Seventheveningstruct;
			m_packageId= _packageID;
			mReset();
			RegisterAllMessages();
		}
	}
	
	private void OnDisable()
	{
	}
	
	private void OnDestroy()
	{
		UnregisterAllMessages();
	}
	
	#endregion // MonoBehaviour methods
	
	private void init()
	{
		_transform = transform;
		// init ui object
		m_SureBtn = _transform.Find("starAwardPg/btnStatus/NotAchieveBtn").GetComponent(typeof(Button)) as Button;
		m_DrawBtn = _transform.Find ("starAwardPg/btnStatus/BeReceive").GetComponent (typeof(Button))as Button;
		m_titlebgI = _transform.Find ("starAwardPg/Titlebg").GetComponent (typeof(Image))as Image;
		m_gridI = _transform.Find ("starAwardPg/Grid").GetComponent (typeof(Image))as Image;
		m_imageI = _transform.Find("starAwardPg/btnStatus/NotAchieveBtn/Image").GetComponent(typeof(Image)) as Image;
		m_DrawprizeItemImageI = _transform.Find("starAwardPg/Grid/DrawprizeItem/Image").GetComponent(typeof(Image)) as Image;
		m_BeReceiveImageI = _transform.Find("starAwardPg/btnStatus/BeReceive/Image").GetComponent(typeof(Image)) as Image;
		m_titleinforT = _transform.Find("starAwardPg/Titleinfor").GetComponent(typeof(Text)) as Text;
		m_countT = _transform.Find("starAwardPg/Grid/DrawprizeItem/Count").GetComponent(typeof(Text)) as Text;
		m_ef_manjie_jiangli2 = _transform.Find("starAwardPg/Ef_manjie_jiangli2").gameObject;
		m_drawprizeItem = _transform.Find("starAwardPg/Grid/DrawprizeItem").gameObject;
	}
	
	private void RegisterAllMessages()
	{
		m_SureBtn.onClick.AddListener(ResponseSureAchieveBtn);
		m_DrawBtn.onClick.AddListener(ResponseBeReceive);
	}
	
	private void UnregisterAllMessages()
	{
		m_SureBtn.onClick.RemoveAllListeners();
		m_DrawBtn.onClick.RemoveAllListeners();
	}
	
	private void executeInit()
	{
		m_DrawprizeItemList = new List<DrawprizeItem> ();
		m_SecondDrawprizeItemList = new List<DrawprizeItem> ();
	    m_seventhstructList = new List<GameDefine.SeventhInfo> ();
		m_ef_manjie_jiangli2.SetActive(false);
	}

	private void mReset()
	{
		// Picks the title art from the package type. A value that matches none of the three cases
		// leaves the title sprite as the prefab has it.
		switch((int)m_packageId)
		{
		case (int)SeventheveningMag.E_PackageType.EnmPackageSignleDog:
			m_packageId = SeventheveningMag.E_PackageType.EnmPackageSignleDog;
			m_titlebgI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/SeventhEvening/danshengou1");
			m_titlebgI.SetNativeSize();
			break;
		case (int)SeventheveningMag.E_PackageType.EnmPackageSeventheven:
			m_packageId = SeventheveningMag.E_PackageType.EnmPackageSeventheven;
			m_titlebgI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/SeventhEvening/qixiqingrenjie1");
			m_titlebgI.SetNativeSize();
			break;
		case (int)SeventheveningMag.E_PackageType.EnmPackageallLife:
			m_packageId = SeventheveningMag.E_PackageType.EnmPackageallLife;
			m_titlebgI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/SeventhEvening/yishengyishi1");
			m_titlebgI.SetNativeSize();
			break;
		}

		// Clones only the shortfall. For example, 4 entries and 1 existing row give delta 3. A
		// shorter list creates nothing and leaves the extra rows untouched.
		int delta = m_Seventheveningstruct.seventhinfoList.Count - m_DrawprizeItemList.Count;
		if(delta > 0) {
			for(int i = 0;i < delta;i++){
				GameObject	item = GameObject.Instantiate(m_drawprizeItem);
				// Each clone is parented under the grid and reset to zero position and unit scale,
				// so it lays out like the template.
				item.transform.SetParent(m_gridI.transform);
				item.SetActive (true);
				item.transform.localPosition = Vector3.zero;
				item.transform.localScale = Vector3.one;
				DrawprizeItem m_DrawprizeItemScript = item.GetComponent(typeof(DrawprizeItem)) as DrawprizeItem;
				m_DrawprizeItemScript.zAwake ();
				m_DrawprizeItemList.Add (m_DrawprizeItemScript);
			}
		}

		for(int i = 0;i < m_Seventheveningstruct.seventhinfoList.Count;i++)
		{
			m_DrawprizeItemList[i].mReset (m_Seventheveningstruct.seventhinfoList[i]);
		}
	}
	#region Events Response
	//得到已领取奖励
	private void ResponseSureAchieveBtn()
	{
		// The drawn reward is appended so that GiveAward, which reads only element 0, receives it;
		// 80 is passed on as the reason. The popup destroys itself right after granting.
		m_seventhstructList.Add (m_SeventhDrawstruct);
		GiveAward(m_seventhstructList,80);
		GameObject.Destroy (gameObject);
	}

	private void ResponseBeReceive()
	{
		// The result arrives later in OnSeventheveningDraw; nothing on screen changes until then.
		SeventheveningMag.Internals.SeventhDraw(OnSeventheveningDraw,m_packageId);
	}

	private void OnSeventheveningDraw(PopGiftManager.ActiveNetStatus Netstaus)
	{
		// Any status other than Successful is ignored, so the draw button stays available for
		// another try.
		if (Netstaus == PopGiftManager.ActiveNetStatus.Successful) {
			m_SeventhDrawstruct = SeventheveningMag.Internals.GetseventhDraw();
			// Assumes at least one row exists, which requires seventhinfoList to be non-empty. The
			// drawn reward reuses row 0 and rows 1 onward are hidden.
			m_DrawprizeItemList[0].mReset(m_SeventhDrawstruct);
			for (int i  = 1  ;i <  m_DrawprizeItemList.Count ;i  ++) {
				m_DrawprizeItemList[i].gameObject.SetActive(false);
			}
			m_titleinforT.text = "已领取礼盒奖励";
			m_DrawBtn.gameObject.SetActive(false);
			m_SureBtn.gameObject.SetActive (true);
			m_ef_manjie_jiangli2.SetActive(true);
		} 
	} 
	/// <summary>
	/// Grants only the first list entry. For an ObjectTrueThing object, GetAwardGridId is called
	/// before GetTruthReward and the result is shown in the phone UI. Any other type is added
	/// through AddObjectManager with the given reason.
	/// </summary>
	private void GiveAward(List<GameDefine.SeventhInfo> _seventhInfoList,int reason)
	{
		GameDefine.SeventhInfo seventhInfo = _seventhInfoList [0];
		if (seventhInfo.objetinfo.objectType == GameDefine.EN_ObjectType.ObjectTrueThing) 
		{
		  SeventheveningMag.Internals.GetAwardGridId();
		  GameDefine.GetTruthRewardInfo _GetTruthRewardInfo = SeventheveningMag.Internals.GetTruthReward();
		  PopUiManager.GetInstance().ShowPhoneUI(_GetTruthRewardInfo);
		}
		else
			 AddObjectManager.Instance.AddObjectByObjectInfo (_seventhInfoList [0].objetinfo, reason);
	}

	#endregion // Events Response
	
}
