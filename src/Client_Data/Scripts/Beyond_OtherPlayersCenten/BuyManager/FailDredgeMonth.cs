/*
 * Shows a failure popup for a month-card purchase. Awake binds the Sure button, message Text and
 * title Text by fixed child paths and hooks the button. The caller then fills both texts through
 * mReset. Pressing Sure destroys the popup at once, which runs OnDestroy and clears the button
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;
public class FailDredgeMonth : MonoBehaviour 
{
	private Transform _transform;//坐标
	
	private Button m_sureB;//按钮
	private Text m_buySuccessTextT;//描述
	private Text m_titleText;
	
	void Awake()
	{
		init();//数据初始化
		RegisterAllMessages();//消息注册，方法绑定
		executeInit();//方法执行（自定义）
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
		// These paths must match the popup prefab; a missing child makes Awake throw before the
		// listener is added.
		m_sureB = _transform.Find("curUi/panelBg/shopSuccess/Sure").GetComponent(typeof(Button)) as Button;
		m_buySuccessTextT = _transform.Find("curUi/panelBg/shopSuccess/BuySuccessText").GetComponent(typeof(Text)) as Text;
		m_titleText = _transform.Find("curUi/panelBg/shopSuccess/contenttitle/Text").GetComponent(typeof(Text)) as Text;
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
	}
	

	/// <summary>
	/// 接口执行父类重置
	/// </summary>
	public void mReset(string _message, string _titleText="")
	{
		m_buySuccessTextT.text = _message;
		// The title defaults to an empty string, so calling with only a message blanks the title
		// rather than keeping the previous one.
		m_titleText.text = _titleText;
	}
	
	/// <summary>
	/// 点击确定  按钮
	/// </summary>
	private void ResponseSure()
	{
		// DestroyImmediate removes the whole popup in this same call instead of at the end of the
		// frame.
		DestroyImmediate(this.gameObject);
	}

}
