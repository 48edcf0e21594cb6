/*
 * Shows one daily month-card reward as an icon plus a name. The success popup clones this item,
 * calls zAwake once to bind the child Image and Text, and then calls mReset with one MonthCard
 * entry. Nothing is bound before zAwake runs, so mReset must come after it.
 */
using UnityEngine;
using UnityEngine.UI;
public class EverydayPrizeItem : MonoBehaviour 
{
	private Transform _transform;//坐标
	
	private Image m_everyImageI;//每日购买图片
	private Text m_everyTextT;//每日购买描述
	
	private MonthCardMag.MonthCard m_MonthCardEveryDayStruct;
	
	public void zAwake()
	{
		// init stores transform into _transform, so only the first call passes this check; later
		// calls do nothing and do not bind a second listener set.
		if(_transform != transform)
		{
			init();//数据初始化
			executeInit();//方法执行（自定义）
			RegisterAllMessages();//消息注册，方法绑定
		}
	}
	void OnDisable() 
	{
	}
	
	
	void OnDestroy()
	{
		UnregisterAllMessages();
	}
	
	/// <summary>
	/// 数据初始化
	/// </summary>
	private void init()
	{
		_transform = transform;
		
		// The prefab must have children named EveryImage and EveryText; if either is missing, Find
		// returns null and this line throws.
		m_everyImageI = _transform.Find("EveryImage").GetComponent(typeof(Image)) as Image;
		m_everyTextT = _transform.Find("EveryText").GetComponent(typeof(Text)) as Text;
	}
	
	/// <summary>
	/// 监听事件
	/// </summary>
	private void RegisterAllMessages()
	{
	}
	
	/// <summary>
	/// 移除监听
	/// </summary>
	private void UnregisterAllMessages()
	{
	}
	
	/// <summary>
	/// 执行方法
	/// </summary>
	private void executeInit()
	{
	}

	
	public void mReset(MonthCardMag.MonthCard _MonthCardEveryDayStruct)
	{
		m_MonthCardEveryDayStruct = _MonthCardEveryDayStruct;
		// Diamond and gold rewards use fixed sprite names. Any other type is looked up by objectId
		// as an item icon. SetNativeSize then resizes the Image to the chosen sprite.
		if(m_MonthCardEveryDayStruct.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectDiamond)
		{
			m_everyImageI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
			m_everyImageI.SetNativeSize ();
		}
		//大金币处理
		else if(m_MonthCardEveryDayStruct.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectGold)
		{
			m_everyImageI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
			m_everyImageI.SetNativeSize ();
		}
		else
		{
			m_everyImageI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_MonthCardEveryDayStruct.monthObjectInfo.objectId);
			m_everyImageI.SetNativeSize ();
		}
		
		// Formatting with "{0}" turns the ObscuredString name into a plain string for the Text.
		m_everyTextT.text = string.Format("{0}",m_MonthCardEveryDayStruct.monthObjectName);
	}
	
	
}
