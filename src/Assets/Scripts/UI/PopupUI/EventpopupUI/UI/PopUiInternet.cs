/*
 * Drives an activity popup: getTime hides the root object and fetches the server time, then
 * requests the activity data through PopUiInternetDataMag and shows the root. When that data
 * arrives successfully, the reset action matching the activity type is invoked; a failed time
 * request keeps the root hidden and shows a network-error popup.
 */
using UnityEngine;
using System;
using pvp;
using Network;
using BestHTTP;

/// <summary>
/// 这个脚本是根据给予的参数对活动请求并执行相应操作的。
/// </summary>
public class PopUiInternetMag
{
	//HTTPRequest的实例
	private HTTPRequest request;
	static PopUiInternetMag internals;
	public Action m_SecondAnniversayReset;
    public Action m_RedEnvelopReset;
    PopGiftManager.ActiveType m_activeType;
    int m_type;
    GameObject m_rootObj;

    public static PopUiInternetMag Internals
	{
		get
		{
			if (internals == null)
			{
                internals = new PopUiInternetMag();
			}
			return internals;
		}
		set { internals = value; }
	}
    /// <summary>
    /// _type is passed on as the list type for GetActAccumulative, where 0 is collect, 1 new
    /// collect and 2 turntable.
    /// </summary>
    public void getTime(PopGiftManager.ActiveType _activeType,int _type,GameObject _rootObj)
    {
        m_type = _type;
        m_rootObj = _rootObj;
        m_rootObj.SetActive(false);
        m_activeType = _activeType;
        PopGiftManager.Internals.GetTime(OnGetTime);
    }
    void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            
            PopUiInternetDataMag.Internals.GetActAccumulative(OnGetActAccumulative, m_activeType, m_type);
            // The root is shown as soon as the request is sent, before the activity data returns.
            m_rootObj.SetActive(true);
        }
        else
        {
            m_rootObj.SetActive(false);
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, delegate() {
                CloseAttendance();
            });
        }
    }
    /// <summary>
    /// m_SecondAnniversayReset or m_RedEnvelopReset must be assigned before a Successful response
    /// for those types; other types and failed statuses trigger nothing here.
    /// </summary>
    void OnGetActAccumulative(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if(NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            m_rootObj.SetActive(true);
            switch(m_activeType)
            {
                case PopGiftManager.ActiveType.EnmActiveType2thAnniversary:
                    m_SecondAnniversayReset();
                    break;
                case PopGiftManager.ActiveType.EnmActiveTypeRedPacket:
                    m_RedEnvelopReset();
                    break;
            }
            
            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
                Debug.Log("Internet is Normal and Successful!");
        }
    }
    
    //关闭点击签到按钮后的窗口
    public void CloseAttendance()
    {
        // Detaches the callback of any held request and drops the request, so a late response goes
        // unhandled.
        if (request != null)
        {
            request.Callback = null;
            request = null;
        }
    }

}
