/*
 * Shows the ReCurUi panel only after two requests succeed in turn: first the server time, then
 * CatDagMag's activity data. A time failure hides the panel and opens a network-error popup, whose
 * callback runs CloseAttendance.
 */
using UnityEngine;
using static GameDefine;
using Network;
using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;

public class CatDogInternet : MonoBehaviour
{
    private GameObject m_pannel;
    private BestHTTP.HTTPRequest request;
    void Awake()
    {
        m_pannel = transform.Find("ReCurUi").gameObject;
        // The panel starts hidden so it cannot appear before any data arrives.
        m_pannel.SetActive(false);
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
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            CatDagMag.Internals.GetActAccumulative(OnGetActAccumulative);
        }else
        {
            m_pannel.SetActive(false);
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
            // On ActiveNotOpen or NetLinkFailure nothing changes here, so the panel keeps its
            // current visibility.
            m_pannel.SetActive(true);
        }

    }
}
