/*
 * Drives the summer event window. On Awake it finds its child widgets by path, wires the close
 * button and the two tabs, hands the canvas and rule text to the SummerhappyMag singleton and
 * hides both panels. Each time it is enabled it asks PopGiftManager for the time and then asks
 * SummerhappyMag to load check-in and turntable data. Only when both steps succeed does mReset
 * show the sign-in panel and refresh the notice badges. If the time request fails, a network error
 * popup appears instead. The two toggles switch between the sign-in and turntable panels.
 */
using UnityEngine;
using UnityEngine.UI;

using pvp;
using BestHTTP;
using System;

public class Summerhappy : MonoBehaviour
{
    private Transform _transform;

    private Button m_closeButtonB;
    private Toggle m_SigninToggle;
    private Toggle m_TotalToggle;

    /////////////////////////////////////
    private GameObject m_Cavs;
    private Text m_RuleText;
    private GameObject m_Notice;
    private GameObject m_TurnNotice;
    //////////////////////////////////////////

    private Transform m_signInSystem;
    private Transform m_LuckTurn;

    HTTPRequest request = null;
    void Awake()
    {
        init();

        RegisterAllMessages();
        // Must run after init, because it passes the found canvas and rule text to the manager;
        // both panels stay hidden until the data load started in OnEnable succeeds.
        executeInit();
    }
    void OnEnable()
    { 
        // Runs on every enable, so reopening the window reloads the time and the activity data.
        getTime();
    }
    void OnDestroy()
    {
        UnregisterAllMessages();
    }
    void init()
    {
        _transform = transform;

        m_closeButtonB = _transform.Find("Canvas/Root/CloseButton").GetComponent(typeof(Button)) as Button;
        m_SigninToggle = _transform.Find("Canvas/Root/Group/SigninToggle").GetComponent(typeof(Toggle)) as Toggle;
        m_TotalToggle = _transform.Find("Canvas/Root/Group/TotalToggle").GetComponent(typeof(Toggle)) as Toggle;
        m_signInSystem = _transform.Find("Canvas/Root/SignInSystem");
        m_LuckTurn = _transform.Find("Canvas/Root/LuckTurn");

        m_Notice = _transform.Find("Canvas/Root/Group/SigninToggle/Background/Checkmark/Notice").gameObject;
        m_TurnNotice = _transform.Find("Canvas/Root/Group/TotalToggle/Notice").gameObject;
        //////////////////////////////////////////////////////////////////////////////////////////////
        m_Cavs = _transform.Find("Canvas").gameObject;
        m_RuleText = _transform.Find("Canvas/RuleInfoPanel/ruleDesc/scrollrect/Text").GetComponent(typeof(Text)) as Text;
        /////////////////////////////////////////////////////////////////////////////////////////////
    }
    void RegisterAllMessages()
    {
        m_closeButtonB.onClick.AddListener(ResponseCloseButton);
        m_SigninToggle.onValueChanged.AddListener(ResponseSigninToggle);
        m_TotalToggle.onValueChanged.AddListener(ResponseTotalToggle);

        // Hint reruns whenever PLAYERDATACHANGE is raised, which keeps both badges current;
        // OnDestroy unregisters it so a destroyed window is not called.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, Hint);
        
    }
    void UnregisterAllMessages()
    {
        m_closeButtonB.onClick.RemoveAllListeners();
        m_SigninToggle.onValueChanged.RemoveAllListeners();
        m_TotalToggle.onValueChanged.RemoveAllListeners();

        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, Hint);
    }

    void executeInit()
    {
        SummerhappyMag.Internals.m_Cavs = m_Cavs;
        SummerhappyMag.Internals.m_RuleText = m_RuleText;
        m_signInSystem.gameObject.SetActive(false);
        m_LuckTurn.gameObject.SetActive(false);
    }
    void mReset()
    {
        m_signInSystem.gameObject.SetActive(true);
        m_LuckTurn.gameObject.SetActive(false);
        Hint();
    }
    public void Hint()
    {
        // The sign-in badge shows when at least a day has passed since the saved sign-in time and
        // fewer days are signed than there are rewards; the turntable badge shows while at least
        // one turn card is saved.
        m_Notice.SetActive(SummerhappyMag.Internals.IsSetlastSign(System.DateTime.Now));
        m_TurnNotice.SetActive(SummerhappyMag.Internals.IsLoadTurnChange());
    }
    public void ResponseCloseButton()
    {
        Destroy(this.gameObject);
    }
    ///////////////////////////////////////////////////////////////////////////////
    private void getTime()
    {
        PopGiftManager.Internals.GetTime(OnGetTime);
    }
    private void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            SummerhappyMag.Internals.GetActAccumulative(OnGetActAccumulative);         
        }
        else
        {
            // When the time request fails, the close action of the error popup runs
            // CloseAttendance.
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
        }
    }

    public void CloseAttendance()
    {
        if (request != null)
        {
            // Detaching the callback before dropping the request keeps a late response from
            // reaching this window.
            request.Callback = null;
            request = null;
        }
    }
    private void OnGetActAccumulative(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            // Only a Successful status resets the view; any other status leaves both panels
            // hidden.
            mReset();
        }
    }
    //////////////////////////////////////////////////////////////////////////////
    void ResponseSigninToggle(bool arg)
    {
        m_signInSystem.gameObject.SetActive(arg);
        // Turning the sign-in tab off shows the turntable and sets the other toggle on, which
        // fires ResponseTotalToggle(true) if that toggle was off; that chained call finds sign-in
        // already hidden and only keeps LuckTurn shown.
        if (!arg)
        {
            m_LuckTurn.gameObject.SetActive(!arg);
            m_TotalToggle.isOn = true;
        }
        else
        {
            // Turning sign-in on hides the turntable only if it is currently showing.
            if (m_LuckTurn.gameObject.activeInHierarchy)
            {
                m_LuckTurn.gameObject.SetActive(!arg);
            }
        }
    }
    void ResponseTotalToggle(bool arg)
    {
        m_LuckTurn.gameObject.SetActive(arg);
        // Mirrors ResponseSigninToggle: switching this tab off brings back the sign-in panel and
        // turns its toggle on.
        if (!arg)
        {
            m_signInSystem.gameObject.SetActive(!arg);
            m_SigninToggle.isOn = true;
        }
        else
        {
            if (m_signInSystem.gameObject.activeInHierarchy)
            {
                m_signInSystem.gameObject.SetActive(!arg);
            }
        }
    }
}
