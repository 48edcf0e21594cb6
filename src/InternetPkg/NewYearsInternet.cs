/*
 * Builds the New Year activity window: each time it is enabled, it asks PopGiftManager for the
 * server time. Only when that succeeds does it ask NewYearsMag for the activity data. A successful
 * load sets NewYearsMag.NetOk, shows the moon cake panel and runs NewYearsMag's mResetNewYearsUI
 * hook. A failed time request hides that panel and shows a network error popup, and the close
 * button destroys the whole window object.
 */
using UnityEngine;
using UnityEngine.UI;
using Network;
using pvp;
using BestHTTP;
using System.Security.Cryptography;

public class NewYearsInternet : MonoBehaviour {

    Transform _transform;

    Button m_closeButtonB;

    HTTPRequest request;

    GameObject m_autumumPanelI;

    GameObject m_moonCakePanelI;

    void Awake()
    {
        init();
        RegisterAllMessages();
    }

    void init()
    {
        _transform = this.transform;

        m_closeButtonB = _transform.Find("root/mask/CloseButton").GetComponent(typeof(Button)) as Button;
        m_autumumPanelI = _transform.Find("root/mask/AutumumPanel").gameObject;
        m_moonCakePanelI = _transform.Find("root/mask/MoonCakePanel").gameObject;
        // Stays hidden until the activity data has loaded successfully.
        m_moonCakePanelI.SetActive(false);
    }
    void RegisterAllMessages()
    {
        m_closeButtonB.onClick.AddListener(ResponseCloseButton);
    }

    void OnEnable()
    {
        // Runs on every enable, so reopening a disabled window fetches the time and activity data
        // again.
        getTime();
    }
    void getTime() {
        PopGiftManager.Internals.GetTime(OnGetTime);
    }

    void OnGetTime(PopGiftManager.ActiveNetStatus NetSatus) {
        if (NetSatus == PopGiftManager.ActiveNetStatus.Successful) {
            NewYearsMag.Internals.GetActAccumulative(OnGetActAccumulative);
        } else {
            m_moonCakePanelI.SetActive(false);
            // The action given to the popup calls CloseAttendance, which detaches the callback of
            // any held request and drops the reference.
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => {
                this.CloseAttendance();
            });
        }
    }

    public void CloseAttendance()
    {
        if (this.request != null)
        {
            this.request.Callback = null;
            this.request = null;
        }      
    }

    void OnGetActAccumulative(PopGiftManager.ActiveNetStatus NetStatus) {
        // Statuses other than Successful leave the panel as it already is.
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful) {
            NewYearsMag.NetOk = true;
            m_moonCakePanelI.SetActive(true);

            NewYearsMag.Internals.mResetNewYearsUI();
        }
    }

    void OnDestroy()
    {
        UnregisterAllMessages();
    }
    void UnregisterAllMessages()
    {
        m_closeButtonB.onClick.RemoveAllListeners();
    }
    void ResponseCloseButton()
    {
        Destroy(this.gameObject);
    }
}
