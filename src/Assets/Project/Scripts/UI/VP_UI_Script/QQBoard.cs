/*
 * Shows a board where the player submits a QQ number, once at least 24 hours have passed between a
 * saved time and the server's current time. OnEnable resets the board to a locked state, wires the
 * buttons and subscribes to REFRESH_QQ. RefreshData fills in the title and rule, keeps the
 * activity ID and unlocks the collect button when the time check passes. Collect opens the input
 * sub-panel, and commit sends the trimmed number with the activity ID and machine code. A status-0
 * reply records the exchange, tells the main menu to close and then calls Close. Editor and debug
 * builds show both times and a button that moves the simulated server time on by a day.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// qq信息绑定
/// </summary>
public class QQBoard : MonoBehaviour {
    /// <summary>
    /// Resolved by path in Awake, so these paths must match the prefab hierarchy; a failed Find
    /// leaves null and the GetComponent call on it throws.
    /// </summary>
    private Text m_ruleText;
    private Text m_titleText;
    private Text m_inputText;
    private Button m_collectButton;
    private Button m_commitButton;
    private Button m_closeButton;
    private GameObject m_qqPanel;
    private InputField inputField;
    /// <summary>
    /// Set only by SignQQ after the empty check, and read by CommitQQ when it builds the request.
    /// </summary>
    private string m_qqNum = string.Empty;
    private DateTime m_firstTime;//上次签到时间
    private DateTime m_nowTime;//服务器当前时间
    /// <summary>
    /// Taken from the latest REFRESH_QQ data and sent back unchanged in the upload request.
    /// </summary>
    private int m_activeID;
    //调试专用
    private Text m_firstTimeText;
    private Text m_nowTimeText;
    private Button m_addDayButton;

    void Awake() {
        m_ruleText = transform.Find("PanelBg/BG/scrollrect/Rule").GetComponent<Text>();
        m_titleText = transform.Find("PanelBg/BG/TitleImage/Title").GetComponent<Text>();
        m_inputText = transform.Find("PanelBg/BG/QQ/InputField/Text").GetComponent<Text>();
        m_collectButton = transform.Find("PanelBg/BG/collectButton").GetComponent<Button>();
        m_commitButton = transform.Find("PanelBg/BG/QQ/commitButton").GetComponent<Button>();
        m_closeButton = transform.Find("PanelBg/BG/closeButton").GetComponent<Button>();
        m_qqPanel = transform.Find("PanelBg/BG/QQ").gameObject;
        inputField = transform.Find("PanelBg/BG/QQ/InputField").GetComponent<InputField>();
        m_firstTimeText = transform.Find("PanelBg/BG/FirstTime").GetComponent<Text>();
        m_nowTimeText = transform.Find("PanelBg/BG/NowTime").GetComponent<Text>();
        m_addDayButton = transform.Find("PanelBg/BG/AddTimeButton").GetComponent<Button>();
    }
    /// <summary>
    /// Runs on every enable, so the collect button starts locked each time; only RefreshData or
    /// AddDay can unlock it. Each listener added here is removed in OnDisable, which stops handlers
    /// from stacking up when the board is re-enabled.
    /// </summary>
    private void OnEnable() {
        m_qqPanel.SetActive(false);
        m_collectButton.interactable = false;
        m_firstTimeText.gameObject.SetActive(false);
        m_nowTimeText.gameObject.SetActive(false);
        m_addDayButton.gameObject.SetActive(false);
        m_collectButton.onClick.AddListener(OpenQQPanel);
        m_commitButton.onClick.AddListener(Commit);
        m_closeButton.onClick.AddListener(Close);
        m_addDayButton.onClick.AddListener(AddDay);
        vp_GlobalEvent<pvp.QQActiveInfo>.Register(EventName.REFRESH_QQ, RefreshData);
    }
    private void OnDisable() {
        m_collectButton.onClick.RemoveAllListeners();
        m_commitButton.onClick.RemoveAllListeners();
        m_closeButton.onClick.RemoveAllListeners();
        m_addDayButton.onClick.RemoveAllListeners();
        vp_GlobalEvent<pvp.QQActiveInfo>.Unregister(EventName.REFRESH_QQ, RefreshData);
    }
    /// <summary>
    /// When the input sub-panel is open and no exchange is recorded, close only collapses back to
    /// the board; otherwise it destroys the parent object, taking the whole board with it.
    /// </summary>
    private void Close() {
        if (m_qqPanel.activeInHierarchy && !SaveManager.Instance.IsQQExchanged())
            m_qqPanel.SetActive(false);
        else
            DestroyImmediate(transform.parent.gameObject);
    }
    /// <summary>
    /// The time check only ever sets interactable to true, never false. For example, a saved time
    /// of 10:00 and a server time of 10:00 the next day gives 24.0 hours and unlocks the button,
    /// while 09:59 gives about 23.98 hours and leaves it locked.
    /// </summary>
    private void RefreshData(pvp.QQActiveInfo _data) {
        m_titleText.text = _data.title;
        m_ruleText.text = _data.rule;
        m_activeID = _data.activeID;
        m_firstTime = HttpUtility.StrToDateTime(SaveManager.Instance.GetQQtTime());
        // The server timestamp is turned into a string so it goes through the same StrToDateTime
        // parser as the saved time.
        m_nowTime = HttpUtility.StrToDateTime(_data.cur_timestamp.ToString());
        if ((m_nowTime.Subtract(m_firstTime).TotalHours >= 24.0) && !SaveManager.Instance.IsQQExchanged())
            m_collectButton.interactable = true;
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor
            || Debug.isDebugBuild) {
            m_addDayButton.gameObject.SetActive(true);
            m_firstTimeText.gameObject.SetActive(true);
            m_nowTimeText.gameObject.SetActive(true);
            m_firstTimeText.text = m_firstTime.ToString();
            m_nowTimeText.text = m_nowTime.ToString();
        }
    }
    private void OpenQQPanel() {
        m_qqPanel.SetActive(true);
    }
    /// <summary>
    /// The reply arrives later in OnCommitQQ, not here.
    /// </summary>
    private void CommitQQ() {
        uint cmd = 100064u;
        pvp.UpLoadQQReq req = new pvp.UpLoadQQReq();
        req.activeID = m_activeID;
        req.QQ = ulong.Parse(m_qqNum);
        req.machine_code = FunctionSwitch.UID;
        HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, OnCommitQQ);
    }
    /// <summary>
    /// A null reply, meaning deserialization failed, is shown as error -2; any other non-zero
    /// status is passed to the error popup unchanged.
    /// </summary>
    private void OnCommitQQ(uint cmd, byte[] content) {
        pvp.UpLoadQQRes res = Network.PackCodec.Deserialize<pvp.UpLoadQQRes>(content);
        if (null != res && res.status == 0) {
            // The exchange is saved first, then the success popup, then CLOSE_QQ goes to the main
            // menu without needing a receiver, and last this board closes.
            SaveManager.Instance.SaveQQ(1);
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "提交成功！");
            vp_TargetEvent.Send(MainFunc.m_mainMenu.transform, EventName.CLOSE_QQ, vp_TargetEventOptions.DontRequireReceiver);
            Close();
        } else {
            PopUiManager.GetInstance().ShowNetError(null == res ? -2 : res.status);
        }
    }
    /// <summary>
    /// Reads the InputField's display Text child instead of inputField.text. Trimming means input
    /// made only of spaces counts as empty.
    /// </summary>
    private void Commit() {
        string _num = m_inputText.text;
        SignQQ(_num.Trim());
    }
    private void SignQQ(string _num) {
        if (string.IsNullOrEmpty(_num)) {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "请输入QQ号！");
            return;
        }
        m_qqNum = _num;
        CommitQQ();
    }
    /// <summary>
    /// Moves only the in-memory server time forward and contacts no server, so presses add up: a
    /// 3-hour gap becomes 27 hours after one press and unlocks the button.
    /// </summary>
    private void AddDay() {
        //调用AddDay()方法在编辑器模式下模拟第二天的ui状态
        m_firstTime = HttpUtility.StrToDateTime(SaveManager.Instance.GetQQtTime());
        m_nowTime = m_nowTime.AddDays(1);
        if ((m_nowTime.Subtract(m_firstTime).TotalHours >= 24.0) && !SaveManager.Instance.IsQQExchanged())
            m_collectButton.interactable = true;
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor
            || Debug.isDebugBuild) {
            m_addDayButton.gameObject.SetActive(true);
            m_firstTimeText.gameObject.SetActive(true);
            m_nowTimeText.gameObject.SetActive(true);
            m_firstTimeText.text = m_firstTime.ToString();
            m_nowTimeText.text = m_nowTime.ToString();
        }
    }
}
