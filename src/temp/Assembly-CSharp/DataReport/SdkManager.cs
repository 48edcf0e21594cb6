/*
 * Lazily created singleton that forwards login, loading, exit, analytics and payment calls to the
 * Java object GlobalData.Instance.jaro, with feature flags read from row 0 of the ANDROID_CONFIG
 * CSV. Most wrappers call Java only on Android, and some also need a flag. Buy records the pay
 * time and resolves the price and position ID, then asks Java to pay or, off Android, calls
 * BuyCallBack with success directly. BuyCallBack reports and broadcasts the outcome; on success it
 * also stores the item and adds the price to the activity money total.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class SdkManager
{
	public enum EN_SdkType
	{
		e_free,
		e_jiDi,
		e_egame,
		e_unipay,				// unipay 移动的sdk
		e_sdkpay,    //sdk计费
		e_googlePlay
	}

	/// <summary>
	/// The integer from FunctionSwitch.SDK maps to the enum by declaration order, so 0 is e_free
	/// and 5 is e_googlePlay; reordering the members changes the meaning.
	/// </summary>
	public EN_SdkType m_type = (EN_SdkType)FunctionSwitch.SDK;
	/// <summary>
	/// Static, so the CSV is fetched once, before any instance initializer below reads it.
	/// </summary>
	private static CSVReader ANDROID_CONFIG = ConfigManager.GetCsvData("ANDROID_CONFIG");
	/// <summary>
	/// Each flag is true only when its row 0 value is above zero; 0 or a negative value reads as
	/// false.
	/// </summary>
	public bool isShowLogin = (ANDROID_CONFIG.getInt(0, "isShowLogin") > 0) ? true : false;// 是否显示登录框
	public bool isShow360 = (ANDROID_CONFIG.getInt(0, "isShow360") > 0) ? true : false;// 是否开启360SDK验证
	public bool isShowMore = (ANDROID_CONFIG.getInt(0, "isShowMore") > 0) ? true : false;// 是否显示更多游戏
	public bool isLoadLoading = (ANDROID_CONFIG.getInt(0, "isLoadLoading") > 0) ? true : false;// 是否调用sdk的Loading
	public bool isShowCheap = (ANDROID_CONFIG.getInt(0, "isShowCheap") > 0) ? true : false;// 游戏内如果有购买道具的地方，全部走sdk计费
	public string hidePoint = ANDROID_CONFIG.get(0, "HidePoint");
	public string showType = ANDROID_CONFIG.get(0, "ShowType");
	public bool isOpenNet = (ANDROID_CONFIG.getInt(0, "OpenNet") > 0) ? true : false;
	public bool isShowQQ = (ANDROID_CONFIG.getInt(0, "ShowQQ") > 0) ? true : false;

	public float m_goodPrice = 0;		// 当前消费的金额
	public bool m_isSelfSdk = false;	// 是否为自己计费
	public bool isJiDiFail = false;		// 是否是基地计费失败
	/// <summary>
	/// Static and set to false only in BuyCallBack, so the paying-user tag is added at most once
	/// per process.
	/// </summary>
	public static bool m_isFirstPay = true;

	private static SdkManager	m_Manager = null;
	public static SdkManager GetInstance()
	{
		if( null == m_Manager )
		{
			m_Manager = new SdkManager();
		}

		return m_Manager;
	}
	
	#region Jar包操作函数

	#region Java获取其他数据

	// 根据计费点请求计费
	public bool	openBilling( string id, string name, string decribe, string fee )
	{
		// Returns whatever bool the Java method returns; this call is made without a platform
		// check.
		bool result = GlobalData.Instance.jaro.Call<bool>("openBilling", id, name, decribe, fee);
		return result;
		
	}

	public void operatorSucceed( int feeValue )
	{
	}

	// 计费失败
	public void operatorFail()
	{
		
	}
	
	public void selfFail()
	{

	}

	#endregion
	#endregion



#region 通用方法

	#region 调用显示更多游戏接口
	/// <summary>
	/// 调用显示更多游戏接口
	/// </summary>
	public void MoreGame()
	{
		if( isShowMore ) 
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
                GlobalData.Instance.jaro.Call("moreGame");
			}
		}
	}
	#endregion

	#region 调用显示sdk登陆
	/// <summary>
	/// 调用显示sdk登陆
	/// </summary>
	public void sdkLogin()
	{
		if( isShow360 || isShowLogin ) {
			if (Application.platform == RuntimePlatform.Android) {
				GlobalData.Instance.jaro.Call("sdkLogin");
			}
		}
	}
	#endregion

	#region 游戏开始调用的sdk接口
	/// <summary>
	/// 调用唯一1次的sdk接口
	/// </summary>
	public void sdkLoading()
	{
        // GlobalData is initialised on every platform, before the flag and platform checks that
        // gate only the Java call.
        GlobalData.Instance.Init();
		if( isLoadLoading ) {
			if (Application.platform == RuntimePlatform.Android) {
                GlobalData.Instance.jaro.Call("sdkLoading");
			}
		}
	}

	public void sdkData()
	{
		if (Application.platform == RuntimePlatform.Android) {
            GlobalData.Instance.jaro.Call("sdkData");
        }
	}

    // 获取所有已计费成功的计费点
    public void InterfaceChecking()
    {
        string buyInformation = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            buyInformation = BuyManager.GetInstance().GetALLBoughtSdkPoints();
            // Unlike sdkData(), this passes the string of all bought points to the Java method of
            // the same name.
            GlobalData.Instance.jaro.Call("sdkData", buyInformation);
        }
    }
	
	#endregion

	#region 服务器加载关
	public void openGameLoading()
	{
		if (Application.platform == RuntimePlatform.Android) {
		}
	}
	
	public void closeGameLoading()
	{
		if (Application.platform == RuntimePlatform.Android) {
			GlobalData.Instance.jaro.Call("closeGameLoading");
		}
	}
	#endregion

	#region 调用咪咕数据分析
	public void MiGuStatistical(string eventId, Dictionary<string, string> dictionary)
	{
		if(eventId == null) return;

		// The debug echo needs a debug build or the Windows editor, and also IsTest equal to 1;
		// the Java call below is made without a platform check.
		if(Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor) {
			if(ZennebexDataAnalyse.IsTest == 1) {
				ZennebexDataAnalyse.ShowDebug(eventId, dictionary);
			}
		}
		AndroidJavaObject map = DCEvent.dicToMap(dictionary);
		GlobalData.Instance.jaro.Call("XLMiguData", eventId, map);
	}
    #endregion

    #region 调用Java方法
	public void CallSDKMethod(string methodname)
	{
		if (Application.platform == RuntimePlatform.Android)
			GlobalData.Instance.jaro.Call(methodname);
	}
	#endregion

    #region 调用SDK退出
    public void Exit()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            GlobalData.Instance.jaro.Call("dialog_Exit");
        }
    }
    #endregion

#endregion

#region 业务关

	#region 发起请求计费
	public void  Buy(string id, string posID = "0", int payType = 0)
	{
		SaveManager.Instance.SavePayTime();
		// 获取发起购买计费点
		BuyManager.EN_KindType kindId = BuyManager.GetInstance().GetKindIdByBuyId(id);
		BuyManager.KindsInfo kindsInfo = BuyManager.GetInstance().GetKindsById(kindId);
		m_goodPrice = kindsInfo.goodPrice;
		// Concatenation turns the price into text, so 6 becomes "6", for the reports and the
		// simulated callback.
		string goodPrice = string.Empty + kindsInfo.goodPrice;

		// Set on every Buy, so a later failed BuyCallBack takes the selfFail branch rather than
		// the operator one.
		m_isSelfSdk = true;
		// "0" means no position was given, so it is derived from the kind info; if that also
		// yields "0", debug builds log the unknown kind.
		if( posID == "0" )
		{
			posID = PresentModel.GetPosID(kindsInfo);
			
			if( posID == "0" && Debug.isDebugBuild )
			{
				TestInfoBoard.Log("-----没有衔接上位置------未知位置 计费点:" + kindId);
			}
		}

		if (Application.platform == RuntimePlatform.Android) 
		{
			GlobalData.Instance.jaro.Call("pay", id, posID, SdkDataManager.GetLevel(posID), payType);
		} 
		else
		{
			// Off Android the purchase is simulated as an immediate success with result "1" and
			// pay method "free".
			BuyCallBack(id, "1", goodPrice, "free", string.Empty);
		}
	}
	#endregion

	#region 计费回调函数
	public void	BuyCallBack( string id,string result, string goodPrice, string payMethod, string returnCode)
	{
		DataReportManager.instance.PaySdk(id, goodPrice, result, returnCode, payMethod);

        vp_GlobalEvent.Send(EventName.BUYSTATE);

        GlobalData.PayPlatform = payMethod;

        // Only the exact string "1" counts as success; any other result, including null, takes the
        // failure branch.
        if ("1".Equals(result))
        {
			if(m_isFirstPay)
			{
				DRAccount.addTag("付费用户", string.Empty);
				m_isFirstPay = false;
			}
			BuyManager.GetInstance().AddObject( id );
			// 发送已购买的消息
			vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.GetInstance().CurBuyKindType, EN_PAYSTATE.e_success);
			DataReportManager.instance.DataEyeForBuy(BuyManager.GetInstance().GetKindIdByBuyId(id), -1);

            // The price is parsed as a float and then truncated, so "6.5" adds 6; a non-numeric
            // string makes float.Parse throw.
            MoneyActivityChange.m_rmb += (int)float.Parse(goodPrice);
            vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);

            MoneyActivitySave.SaveActivityRmb();
		}
		else
		{
            vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Send(EventName.SDKPAYHANDLE, BuyManager.GetInstance().CurBuyKindType, EN_PAYSTATE.e_failed);

            // A self-billed purchase calls selfFail; otherwise operatorFail runs only when
            // isJiDiFail is set.
            if (m_isSelfSdk)
            {
                selfFail();
            }
            else
            {
                if (isJiDiFail)
                {
                    operatorFail();
                }
            }
		}
		
	}
    #endregion

#endregion
}
