/*
 * Confirmation board for spending diamonds. The creator passes the prompt text, cost, an event
 * name and a report item to zAwake. Confirming deducts the cost, reports it and sends the global
 * event matching that name, then the board destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewYearsPDBoard : MonoBehaviour
{
	#region [系统变量]
	private Transform _transform;
	
	private Button m_comfrimB = null;
	private Button m_cancelB = null;
	
	private string m_buySuccess= string.Empty;
	private Text m_buySuccessText=null;
	
	private ObscuredInt mcostDiamond;
	private DataReportManager.EN_ITEMBUY  mDataReportITEM;
	private string mEventName;
	#endregion
	
	#region [API]

	/// <summary>
	/// There is no Awake, so the buttons are found only here. Call this once after creating the
	/// board, because a second call adds each listener again.
	/// </summary>
	public void zAwake(string _buytext,ObscuredInt _costDiamond,string _EventName,DataReportManager.EN_ITEMBUY _DataReportITEM)
	{
		m_buySuccess = _buytext;
		mcostDiamond = _costDiamond;
		mDataReportITEM = _DataReportITEM;
		mEventName = _EventName;
		
		init();
		RegisterAllMessages();
		executeInit();
		mReset();
	}
	

	

	#endregion
	
	#region [自定义方法]
	private void OnDisable()
	{
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		UnregisterAllMessages();
	}
	private void init()
	{
		_transform = transform;
		//获取组件
		m_buySuccessText = _transform.Find("curUi/panelBg/shopSuccess/buySuccessText").GetComponent(typeof(Text)) as Text;
		m_comfrimB = _transform.Find("curUi/panelBg/shopSuccess/Comfrim").GetComponent(typeof(Button)) as Button;
		m_cancelB = _transform.Find("curUi/panelBg/shopSuccess/Cancel").GetComponent(typeof(Button)) as Button;
		
	}
	private void RegisterAllMessages()
	{
		//注册事件
		m_comfrimB.onClick.AddListener(ResponseComfrim);
		m_cancelB.onClick.AddListener(ResponseCancel);
	}
	
	private void UnregisterAllMessages()
	{
		m_comfrimB.onClick.RemoveAllListeners();
		m_cancelB.onClick.RemoveAllListeners();
	}
	
	private void executeInit()
	{
	}
	//重置
	private void mReset()
	{
		m_buySuccessText.text = m_buySuccess;
		
	}
	
	//响应事件
	private void ResponseComfrim()
	{
		SaveManager.Instance.SaveDrawButtonDiamond();

         // For example, a cost of 50 is applied as DiamondsChange(-50) and reported as -50
         // together with the balance after the deduction.
         PlayerDataManager.GetInstance().DiamondsChange(-mcostDiamond);
		DataReportManager.instance.useDiamond(mDataReportITEM, -mcostDiamond, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
		
		// Only "redenvelopdiamond" and "newyears_diamonddraw" raise an event; any other name
		// spends the diamonds without one.
		switch (mEventName)
		{
			case "redenvelopdiamond":
				vp_GlobalEvent.Send(EventName.REDENVELOPDIAMOND);
				break;
			case "newyears_diamonddraw":
				vp_GlobalEvent.Send(EventName.NEWYEARSDIAMONDDRAW);
				break;
			default:
				break;
		}

       
		// Red envelope purchases also trigger REDREFRESHDIAMOND, in addition to any event sent
		// above.
		if (mDataReportITEM == DataReportManager.EN_ITEMBUY.ITEM_REDENVELOP)
		{
			vp_GlobalEvent.Send(EventName.REDREFRESHDIAMOND);
		}
	
    SaveManager.Instance.GetDrawButtonTotal();
    
		Destroy(gameObject);

	}
	
	private void ResponseCancel()
	{
		Destroy(gameObject);
	}
	#endregion
}
