/*
 * Runs a sign-in window with three tabs (continuous sign-in, cumulative attendance, online
 * rewards), where each toggle shows its own panel and hides the other two. Awake caches the
 * toggles, panels, close button and notice dots by fixed child paths, so those paths must match
 * the prefab. OnEnable resets to the continuous tab, attaches listeners and subscribes
 * NoticeHandle to the ATTENDMONTHDAY global event. OnDisable undoes all of that, so each enable
 * starts without stacked handlers. NoticeHandle recomputes the three notice dots from save data
 * and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SignInCenter : MonoBehaviour
{
    Toggle ContinuousTgl;
    Toggle TotalTgl;
    Toggle OnlineTgl;


    GameObject ContinuousGo;
    SignInManager ContinuousScript;
    GameObject TotalGo;
    AttendanceMonth TotalScript;
    GameObject OnlineGo;

    Button CloseBtn;
    GameObject m_signInNotice;
    GameObject m_attendNotice;
    GameObject m_onlineNotice;

    void Awake()
    {
        ContinuousTgl = transform.Find("Canvas/Group/ContinuousToggle").GetComponent<Toggle>();
        TotalTgl = transform.Find("Canvas/Group/TotalToggle").GetComponent<Toggle>();
        OnlineTgl = transform.Find("Canvas/Group/OnlineToggle").GetComponent<Toggle>();

        ContinuousGo = transform.Find("Canvas/signInSystem").gameObject;
        TotalGo = transform.Find("Canvas/attendanceCanvas").gameObject;
        OnlineGo = transform.Find("Canvas/OnlineInfo").gameObject;

        CloseBtn = transform.Find("Canvas/CloseButton").GetComponent<Button>();
        m_signInNotice = transform.Find("Canvas/Group/ContinuousToggle/Notice").gameObject;
        m_attendNotice = transform.Find("Canvas/Group/TotalToggle/Notice").gameObject;
        m_onlineNotice = transform.Find("Canvas/Group/OnlineToggle/Notice").gameObject;
    }

    void OnEnable()
    {
        // The toggle is set before the listeners are attached, so OpenContinuous does not fire
        // here; the panels are switched by hand instead.
        ContinuousTgl.isOn = true;
        ContinuousGo.SetActive(true);
        TotalGo.SetActive(false);
        OnlineGo.SetActive(false);

        ContinuousTgl.onValueChanged.AddListener(OpenContinuous);
        TotalTgl.onValueChanged.AddListener(OpenTotal);
        OnlineTgl.onValueChanged.AddListener(OpenOnline);
        CloseBtn.onClick.AddListener(CloseWindow);
        NoticeHandle();

        vp_GlobalEvent.Register(EventName.ATTENDMONTHDAY, NoticeHandle);
    }
    void OnDisable()
    {
        // The listeners are still attached at this point, but every Open handler ignores false, so
        // turning the toggles off hides no panel.
        ContinuousTgl.isOn = false;
        TotalTgl.isOn = false;
        OnlineTgl.isOn = false;

        // Pairs with the AddListener calls in OnEnable so that re-enabling the window does not
        // register each handler twice.
        ContinuousTgl.onValueChanged.RemoveAllListeners();
        TotalTgl.onValueChanged.RemoveAllListeners();
        OnlineTgl.onValueChanged.RemoveAllListeners();
        CloseBtn.onClick.RemoveAllListeners();

        vp_GlobalEvent.Unregister(EventName.ATTENDMONTHDAY, NoticeHandle);
    }
    void NoticeHandle()
    {
        m_signInNotice.SetActive(!SaveManager.Instance.GetSignInToday());

        m_attendNotice.SetActive(false);
        // Reward ids run from 1 to num(). The dot turns on when a reward is unclaimed
        // (awardStatus_i is 0, which is also what PlayerPrefs returns for a missing key) and the
        // stored attendanceDays reaches that reward's "day" value. For example, with 7 days
        // attended, an unclaimed reward needing 5 days lights the dot.
        for (int i = 1; i <= sign_in_total.Instance().num(); ++i)
        {
            if (PlayerPrefs.GetInt("awardStatus_" + i) == 0 && PlayerPrefs.GetInt("attendanceDays") >= sign_in_total.Instance().getIntById(i + "", "day"))
            {
                m_attendNotice.SetActive(true);
            }
        }

        // Not having attended today also lights the attendance dot, whatever the loop found.
        if (!SaveManager.Instance.IsAttToday())
        {
            m_attendNotice.SetActive(true);
        }

        m_onlineNotice.SetActive(false);
        // Any online reward in state 2 lights the dot, and the loop stops at the first match.
        for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; ++i)
        {
            if (SaveManager.Instance.OnlineStates[i] == 2)
            {
                m_onlineNotice.SetActive(true);
                break;
            }
        }
    }

    void CloseWindow()
    {
        gameObject.SetActive(false);
        // EnterPopMgr is told through PopCount after the window hides itself.
        EnterPopMgr.Instance.PopCount();
    }

    void OpenContinuous(bool isOn)
    {
        if(isOn)
        {
            if (ContinuousScript == null)
            {
                ContinuousScript = ContinuousGo.GetComponent<SignInManager>();
            }
            ContinuousGo.SetActive(isOn);
            TotalGo.SetActive(false);
            OnlineGo.SetActive(false);
        }
    }
    void OpenTotal(bool isOn)
    {
        if (isOn)
        {
            ContinuousGo.SetActive(false);
            if (TotalScript == null)
            {
                // The AttendanceMonth component is looked up once by path under the attendance
                // panel. TryShow then runs on every selection of this tab, after the panel is
                // activated.
                TotalScript = TotalGo.transform.Find("attendanceBoard/Panel/leftBoard/attendanceItem").GetComponent<AttendanceMonth>();
            }
            TotalGo.SetActive(isOn);
            TotalScript.TryShow();
            OnlineGo.SetActive(false);
        }
    }

    void OpenOnline(bool isOn)
    {
        if (isOn)
        {
            ContinuousGo.SetActive(false);
            TotalGo.SetActive(false);
            OnlineGo.SetActive(isOn);
        }
    }
}
