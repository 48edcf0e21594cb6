/*
 * Starts the network fetch when the activity object is enabled. It first gets the server time,
 * then requests accumulative data from SeventheveningMag, and on success raises NetOk for
 * SeventheveningBoard.Update to pick up. A failed time request hides the scroll area and shows a
 * network error popup whose close runs CloseAttendance.
 */
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;


public class SeventheveningInternet : MonoBehaviour
{
	
	//  界面的UI元素定义区域，都必须加上 private 修饰 - BEG
	private GameObject m_scroll;
	//  界面的UI元素定义区域，都必须加上 private 修饰 - END
	
	#region MonoBehaviour methods
	
	private void Awake ()
	{
		// init ui object
		m_scroll = transform.Find ("root/scroll").gameObject;
	}
	
	
	private void OnEnable ()
	{
		getTime ();
	}

	#endregion // MonoBehaviour methods
	
	#region Events Response
	private void getTime ()
	{
		PopGiftManager.Internals.GetTime (OnGetTime);
	}
	private void OnGetTime (PopGiftManager.ActiveNetStatus NetStatus)
	{
		if (NetStatus == PopGiftManager.ActiveNetStatus.Successful) {
			SeventheveningMag.Internals.GetActAccumulative (OnGetActAccumulative);
			m_scroll.SetActive (true);
		} else {
			m_scroll.gameObject.SetActive (false);
			PopUiManager.GetInstance ().ShowPopUI (PopUiManager.EN_PopType.e_NetError, () => {
				CloseAttendance(); 
			});
		}
	}
	
	private HTTPRequest request;
	
	public void CloseAttendance ()
	{
		if (request != null) {
			request.Callback = null;
			request = null;
		}
	}
	
	//获取累计
	private void OnGetActAccumulative (PopGiftManager.ActiveNetStatus NetStatus)
	{
		if (NetStatus == PopGiftManager.ActiveNetStatus.Successful) {
			SeventheveningMag.Internals.NetOk = true;
		}
	}
	#endregion // Events Response
}
