/*
 * Each time the object is enabled, it asks PopGiftManager for the server time. If that succeeds,
 * it requests the lucky-draw activity's accumulative data and shows the turntable. If it fails, it
 * hides the turntable and opens a network-error popup, whose callback runs CloseAttendance.
 */
using UnityEngine;
using static GameDefine;
using Network;
using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;

public class AutumnLuckDrawInternet : MonoBehaviour
{
    private GameObject m_TurnTable;
    private BestHTTP.HTTPRequest request;
    void Awake()
    {
        m_TurnTable = transform.Find("root/mask/TurnTable").gameObject;
    }
    void OnEnable()
    {
        getTime();
        
    }

    void getTime()
    {
        PopGiftManager.Internals.GetTime(OnGetTime);
    }

    void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
    {
        // Only the time lookup controls the turntable's visibility; the result of the accumulative
        // request does not hide or show it.
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            AutumnLuckDarwMag.Internals.GetActAccumulative(OnGetActAccumulative);
            m_TurnTable.SetActive(true);
        }else
        {
            m_TurnTable.gameObject.SetActive(false);
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, delegate
            {
                CloseAttendance();
            });
        }
    }

    public void CloseAttendance()
    {
        if (request != null)
        {
            request.Callback = null;
            request = null;
        }
    }

    void OnGetActAccumulative(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            // AutumnLuckDarwMag's NetOK is set only in debug builds or the Windows editor, even
            // when the request succeeds.
            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
            {
                AutumnLuckDarwMag.Internals.NetOK = true;
            }
        }
    }
}
