/*
 * Displays one daily month-card reward as an icon and a name. The owning board clones it, calls
 * zAwake once to find the child Image and Text, and calls mReset with a MonthCard entry each time
 * it refreshes. Diamond and gold rewards use fixed sprites resized to their native size. Any other
 * object type looks up the item sprite by objectId and keeps the Image's current size.
 */
using UnityEngine;
using UnityEngine.UI;

public class CuccEveryDayPrizeItem : MonoBehaviour {

	//==============================================
	// Parameters
	//==============================================
	private Transform    _transform;
	private Image        m_everyImageI;
	private Text         m_everyTextT;
	//-------------------------------------------
	private MonthCardMag.MonthCard         m_MonthCardEveryDayStruct;
	
	//==============================================
	// Procedure control
	//==============================================
	public void zAwake() {
		// Init
		if(this._transform!=this.transform){
			this.init();
			// Execute Init
			this.executeInit();
			// Register all message
			this.RegisterAllMessages();
		}
	}
	
	void OnDisable() {
		
	}
	
	void OnDestroy() {
		// Unregister all message
		this.UnregisterAllMessages();
	}
	
	//==============================================
	// Init functions
	//==============================================
	private void init() {
		// Transforms
		this._transform = this.transform;
		
		// Components
		this.m_everyImageI  = (Image)_transform.Find( "EveryImage" ).GetComponent( typeof( Image ) );
		this.m_everyTextT   = (Text)_transform.Find( "EveryText" ).GetComponent( typeof( Text ) );
	}
	
	//==============================================
	// Message functions
	//==============================================
	private void RegisterAllMessages() {}
	
	private void UnregisterAllMessages() {}
	
	//==============================================
	// Custom functions
	//==============================================
	private void executeInit() {
	}
	
	//reset
	public void mReset(MonthCardMag.MonthCard _monthCardEveryDay)
	{
		// The entry is kept in a field, and the label text is read back from it at the end.
		m_MonthCardEveryDayStruct = _monthCardEveryDay;
		if (_monthCardEveryDay.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectDiamond) 
		{
			m_everyImageI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
			m_everyImageI.SetNativeSize();
		}
		else if (_monthCardEveryDay.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectGold) 
		{
			m_everyImageI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
			m_everyImageI.SetNativeSize();
		}
		else 
		{
			// There is no SetNativeSize here, so item icons keep whatever size the Image already
			// has.
			m_everyImageI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(_monthCardEveryDay.monthObjectInfo.objectId);
		}
		m_everyTextT.text = (string)m_MonthCardEveryDayStruct.monthObjectName;
	}
}
