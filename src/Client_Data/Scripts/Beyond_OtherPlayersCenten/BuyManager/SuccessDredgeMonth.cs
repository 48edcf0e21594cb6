/*
 * Shows a success popup for a month-card purchase. It has a title, the first-purchase reward icon
 * and name, and a grid of daily reward items. Awake binds children by fixed paths and hooks the
 * Sure button. mReset fills the popup and grows a pool of EverydayPrizeItem clones to match the
 * daily list. Pressing Sure sends the award-success global event and then destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class SuccessDredgeMonth : MonoBehaviour 
{
	private Transform _transform;//坐标
	
	private Button m_sureB;//按钮
	private Image m_weaponImgI;//首次购买图片
	private Text m_buySuccessTextT;//描述
	private Text m_weaponImgTextT;//武器名称
	
	private GameObject m_Gird;//网格
	/// <summary>
	/// Template for daily items. It sits inside the grid itself and is cloned, never filled
	/// directly.
	/// </summary>
	private GameObject m_EDPrizeItem;//物品依次

	/// <summary>
	/// Pool of cloned daily items. It only grows across mReset calls.
	/// </summary>
	private List<EverydayPrizeItem> m_everyDayItemList;
	void Awake()
	{
		init();//数据初始化
		RegisterAllMessages();//消息注册，方法绑定
		executeInit();//方法执行（自定义）
	}
	
	void OnEnable() 
	{
	}
	
	
	void OnDisable() 
	{
	}
	
	
	void OnDestroy()
	{
		//移除所有事件
		
		UnregisterAllMessages();
	}
	
	/// <summary>
	/// 数据初始化
	/// </summary>
	private void init()
	{
		_transform = transform;
		m_sureB = _transform.Find("curUi/panelBg/shopSuccess/Sure").GetComponent(typeof(Button)) as Button;
		m_weaponImgI = _transform.Find("curUi/panelBg/shopSuccess/WeaponImg").GetComponent(typeof(Image)) as Image;
		m_buySuccessTextT = _transform.Find("curUi/panelBg/shopSuccess/buySuccessText").GetComponent(typeof(Text)) as Text;
		m_weaponImgTextT = _transform.Find("curUi/panelBg/shopSuccess/WeaponImgText").GetComponent(typeof(Text)) as Text;
		
		m_Gird = _transform.Find("curUi/panelBg/shopSuccess/Gird").gameObject;
		m_EDPrizeItem = _transform.Find("curUi/panelBg/shopSuccess/Gird/EverydayPrizeItem").gameObject;
	}
	
	/// <summary>
	/// 监听事件
	/// </summary>
	private void RegisterAllMessages()
	{
		m_sureB.onClick.AddListener(ResponseSure);
	}
	
	/// <summary>
	/// 移除监听
	/// </summary>
	private void UnregisterAllMessages()
	{
		m_sureB.onClick.RemoveAllListeners();
	}
	
	/// <summary>
	/// 执行方法
	/// </summary>
	private void executeInit()
	{
		// The list is created here, after the listener is bound; mReset depends on it existing.
		m_everyDayItemList = new List<EverydayPrizeItem> ();
	}
	
	
	/// <summary>
	/// 接口执行父类重置
	/// </summary>
	public void mReset(string _title, MonthCardMag.MonthCard m_monthCardFirststruct, List<MonthCardMag.MonthCard> m_monthCardEveryDayAwardList)
	{
		m_buySuccessTextT.text = _title;
		// Weapons use the weapon-id icon lookup. Diamond and gold use fixed sprites, and other
		// types use the item icon by objectId.
		if(m_monthCardFirststruct.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
		{
			m_weaponImgI.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID(m_monthCardFirststruct.monthObjectInfo.objectId);
		}
		else if(m_monthCardFirststruct.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectDiamond)
		{
			m_weaponImgI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
			m_weaponImgI.SetNativeSize ();
		}
		//大金币处理
		else if(m_monthCardFirststruct.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectGold)
		{
			m_weaponImgI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
			m_weaponImgI.SetNativeSize ();
		}
		else
		{
			m_weaponImgI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_monthCardFirststruct.monthObjectInfo.objectId);	
			m_weaponImgI.SetNativeSize ();
		}
		// Runs for every branch, so the weapon icon is also resized to its sprite.
		m_weaponImgI.SetNativeSize ();
		m_weaponImgTextT.text = m_monthCardFirststruct.monthObjectName;
		
		// Only the shortfall is cloned. For example, with 0 pooled and 2 awards, 2 are made; a
		// later call with 2 awards makes none. Pooled items beyond the award count are left as
		// they are.
		int _itemCount = m_monthCardEveryDayAwardList.Count - m_everyDayItemList.Count;
		if(_itemCount>0)
		{
			for(int i = 0; i < _itemCount; i++)
			{
				GameObject _go = Instantiate(m_EDPrizeItem) as GameObject;
				// SetParent keeps the world position by default, so local position and scale are
				// reset right after.
				_go.transform.SetParent(m_Gird.transform);
				_go.SetActive(true);
				_go.transform.localPosition = Vector3.zero;
				_go.transform.localScale = Vector3.one;
				EverydayPrizeItem _item = _go.GetComponent(typeof(EverydayPrizeItem)) as EverydayPrizeItem;	
				// EverydayPrizeItem has no Awake, so it must be bound here before mReset can set
				// its Image and Text.
				_item.zAwake();
				m_everyDayItemList.Add(_item);
			}
		}

		// Indexing is safe because the pool now holds at least as many items as the award list.
		for (int i=0 ;i<m_monthCardEveryDayAwardList.Count; i++) 
		{
			m_everyDayItemList[i].mReset(m_monthCardEveryDayAwardList[i]);
		}
	}
	
	/// <summary>
	/// 点击确定  按钮
	/// </summary>
	private void ResponseSure()
	{
		//需要特殊处理的逻辑
		vp_GlobalEvent.Send (EventName.AWARD_SUCCESS);
		
		// Destroy runs at the end of the frame, after the event above has already been sent.
		Destroy (this.gameObject);
	}
	
}
