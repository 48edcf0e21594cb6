/*
 * Shows a month-card reward panel with the first-purchase award's icon and name above a grid of
 * daily awards, both chosen by the detected channel. Awake finds the child widgets, hooks the
 * receive button and the global AWARD_SUCCESS event, and creates the lists. Each OnEnable reloads
 * the awards and refreshes the grid. Clicking receive passes the first award plus every daily
 * award to the reward popup and swaps in the already-received button; AWARD_SUCCESS then destroys
 * the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class CuccFirstAwardBoard : MonoBehaviour 
{
	private Transform _transform;//坐标

	private Button m_alearyBB;//已领取
	private Button m_receiveBB;//领取
	
	private Image m_fistawardI;//首次购买奖励图片
	private Text m_textT;//名称
	
	private GameObject m_gird;
	private GameObject m_everydayPrizeItem;
	
	private List<MonthCardMag.MonthCard> m_monthCardEveryDayAwardList;//每日奖励，从配表中获得
	private MonthCardMag.MonthCard m_monthCardFisrtStruct;//首次购买奖励，从配表中获得
	
	/// <summary>
	/// Pool of daily item views; it only grows, and views past the current award count keep their
	/// last data.
	/// </summary>
	private List<CuccEveryDayPrizeItem> m_EveryPrizeList;
	/// <summary>
	/// Rewards handed to the popup: mReset leaves only the first award here, and ResponseSureB
	/// appends the daily ones after it.
	/// </summary>
	private List<GameDefine.ObjectInfo> m_objectinfoList;
	
	private MonthCardMag.Channel m_currentChannel;
	
	void Awake()
	{
		init();//数据初始化
		RegisterAllMessages();//消息注册，方法绑定
		executeInit();//方法执行（自定义）
	}
	
	/// <summary>
	/// Unity runs Awake before the first OnEnable, so the lists and channel already exist when
	/// mReset reads them; each re-enable reloads the awards.
	/// </summary>
	void OnEnable() {
		mReset ();
	}
	
	
	void OnDisable() {
	}


	/// <summary>
	/// Unregistering keeps the global event from calling CloseWin on a destroyed panel.
	/// </summary>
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
		// The paths are fixed, so a renamed or moved child makes Find return null and GetComponent
		// throw.
		m_alearyBB = _transform.Find("curUi/panelBg/shopSuccess/AlearyB").GetComponent(typeof(Button)) as Button;
		m_receiveBB  = _transform.Find("curUi/panelBg/shopSuccess/ReceiveB").GetComponent(typeof(Button)) as Button;

		m_fistawardI  = _transform.Find("curUi/panelBg/shopSuccess/Fistaward").GetComponent(typeof(Image)) as Image;
		m_textT  = _transform.Find("curUi/panelBg/shopSuccess/Fistaward/Text").GetComponent(typeof(Text)) as Text;

		m_gird = _transform.Find("curUi/panelBg/shopSuccess/Gird").gameObject;
		m_everydayPrizeItem = _transform.Find("curUi/panelBg/shopSuccess/Gird/EverydayPrizeItem").gameObject;
	}
	
	/// <summary>
	/// 监听事件
	/// </summary>
	private void RegisterAllMessages()
	{
		m_receiveBB.onClick.AddListener(ResponseSureB);
		vp_GlobalEvent.Register(EventName.AWARD_SUCCESS, CloseWin);
	}
	
	/// <summary>
	/// 移除监听
	/// </summary>
	private void UnregisterAllMessages()
	{
		m_receiveBB.onClick.RemoveAllListeners();
		vp_GlobalEvent.Unregister(EventName.AWARD_SUCCESS, CloseWin);
	}
	
	/// <summary>
	/// 执行方法
	/// </summary>
	private void executeInit()
	{
		m_monthCardEveryDayAwardList = new List<MonthCardMag.MonthCard>();
		m_EveryPrizeList = new List<CuccEveryDayPrizeItem> ();
		m_objectinfoList = new List<GameDefine.ObjectInfo>();
		
		m_receiveBB.gameObject.SetActive(true);
		m_alearyBB.gameObject.SetActive(false);

		m_currentChannel = MonthCardMag.Internals.GetHaveChannel ();
	}

	
	/// <summary>
	/// 接口执行父类重置
	/// </summary>
	private void mReset()
	{
		// Only CTCC and CUCC are handled; for any other channel both award fields keep whatever
		// they held before.
		switch(m_currentChannel)
		{
		case MonthCardMag.Channel.CTCC:
			m_monthCardEveryDayAwardList = MonthCardMag.Internals.GeteverydayAward(MonthCardMag.EN_MonthCardType.EN_CTCC);
			m_monthCardFisrtStruct = MonthCardMag.Internals.GetFirstAward(BuyManager.EN_KindType.e_WelfareCtcc, MonthCardMag.EN_MonthCardType.EN_CTCC);
			break;
		case MonthCardMag.Channel.CUCC:
			m_monthCardEveryDayAwardList = MonthCardMag.Internals.GeteverydayAward(MonthCardMag.EN_MonthCardType.EN_CUCC);
			m_monthCardFisrtStruct = MonthCardMag.Internals.GetFirstAward(BuyManager.EN_KindType.e_VipCucc, MonthCardMag.EN_MonthCardType.EN_CUCC);
			break;
		}


		// Weapon and diamond icons are resized to the sprite's native size, while item icons keep
		// the Image's current size.
		if(m_monthCardFisrtStruct.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
		{
			m_fistawardI.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID(m_monthCardFisrtStruct.monthObjectInfo.objectId);
			m_fistawardI.SetNativeSize ();
		}
		else if(m_monthCardFisrtStruct.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectDiamond)
		{
			m_fistawardI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
			m_fistawardI.SetNativeSize ();
		}
		else
		{
			m_fistawardI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_monthCardFisrtStruct.monthObjectInfo.objectId);
		}
		
		// Clearing drops the daily awards a previous click appended, so a re-opened panel starts
		// again with the first award alone.
		m_objectinfoList.Clear();
		m_objectinfoList.Add(m_monthCardFisrtStruct.monthObjectInfo);
		m_textT.text = m_monthCardFisrtStruct.monthObjectName;
		
		mEveryDayAward();
	}
	
	/// <summary>
	/// 添加每日礼物
	/// </summary>
	private void mEveryDayAward()
	{
		// Only the shortfall is created: with 3 awards and 1 existing view, 2 are added; with
		// fewer awards than views nothing is created or removed.
		int _itemCount = m_monthCardEveryDayAwardList.Count - m_EveryPrizeList.Count;
		if(_itemCount>0)
		{for(int i = 0; i < _itemCount; i++)
			{
				// Each clone of the template child is parented to the grid and reset to zero
				// position and unit scale, then set up with zAwake.
				GameObject _go = Instantiate(m_everydayPrizeItem) as GameObject;
				_go.transform.SetParent(m_gird.transform);
				_go.SetActive(true);
				_go.transform.localPosition = Vector3.zero;
				_go.transform.localScale = Vector3.one;
				CuccEveryDayPrizeItem _item = _go.GetComponent(typeof(CuccEveryDayPrizeItem)) as CuccEveryDayPrizeItem;	
				_item.zAwake();
				m_EveryPrizeList.Add (_item);
			}
		}
		
		for (int i=0; i<m_monthCardEveryDayAwardList.Count; i++) 
		{
			m_EveryPrizeList[i].mReset(m_monthCardEveryDayAwardList[i]);
		}
	}
	
	/// <summary>
	/// 点击领取 按钮
	/// </summary>
	private void ResponseSureB()
	{
		for(int i=0;i<m_monthCardEveryDayAwardList.Count;i++)
		{
			m_objectinfoList.Add(m_monthCardEveryDayAwardList[i].monthObjectInfo);
		}
		RewardManager.ShowTenReward(m_objectinfoList,"恭喜你领取奖励!",82,transform.Find("curUi"));
		// Hiding the receive button stops a second click from appending the daily awards again
		// before mReset clears the list.
		m_receiveBB.gameObject.SetActive(false);
		m_alearyBB.gameObject.SetActive(true);
	}
	
	private void CloseWin()
	{
		Destroy (gameObject);
	}
}
