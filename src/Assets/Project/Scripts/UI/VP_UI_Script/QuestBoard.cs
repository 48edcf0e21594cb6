/*
 * Shows a survey page in a UniWebView placed over a content background, and destroys the board
 * when OK is pressed. Awake adds the web view, starts the load and hooks its callbacks. The view
 * appears only after a successful load, and the insets callback centres it on contentbg.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 调查问卷
/// </summary>
public class QuestBoard : MonoBehaviour {
    private Button m_okButton;
    private UniWebView m_webView;
    private RectTransform m_contentbg;
    void Awake () {
        Transform _trans = transform;
        m_webView = _trans.gameObject.AddComponent<UniWebView> ();
        m_webView.url = "http://www.dwz.cn/3NF556";
        m_webView.Load ();
        m_webView.OnReceivedMessage += OnReceivedMessage;
        m_webView.OnLoadComplete += OnLoadComplete;
        m_webView.OnWebViewShouldClose += OnWebViewShouldClose;
        m_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;

        m_okButton = transform.Find ("CurUi/PanelBg/shopSuccess/shopSure").GetComponent<Button> ();
        m_contentbg = transform.Find ("CurUi/PanelBg/shopSuccess/contentbg") as RectTransform;
    }

    void OnReceivedMessage (UniWebView webView, UniWebViewMessage message) {

    }
    void OnLoadComplete (UniWebView webView, bool success, string errorMessage) {
        if (success) {
            webView.Show ();
        }
    }
    /// <summary>
    /// Only this board's own view may close; the reference is cleared first, and any other view is
    /// kept open.
    /// </summary>
    bool OnWebViewShouldClose (UniWebView webView) {
        if (webView == m_webView) {
            m_webView = null;
            return true;
        }
        return false;
    }
    UniWebViewEdgeInsets InsetsForScreenOreitation (UniWebView webView, UniWebViewOrientation orientation) {
        // The screen sizes use integer division. A 1920x1080 screen with an 800x600 content box
        // gives top and bottom 540-300=240, and left and right 960-400=560.
        float top = Screen.height / 2 - m_contentbg.rect.height / 2;
        float left = Screen.width / 2 - m_contentbg.rect.width / 2;
        float bottom = Screen.height / 2 - m_contentbg.rect.height / 2;
        float right = Screen.width / 2 - m_contentbg.rect.width / 2;
        return new UniWebViewEdgeInsets ( (int)top, (int)left, (int)bottom, (int)right);
    }
    void OnEnable () {
        m_okButton.onClick.AddListener (closeWin);

    }

    void OnDisable () {
        m_okButton.onClick.RemoveAllListeners ();
    }

    /// <summary>
    /// Destroying the board also destroys the UniWebView component that Awake added to the same
    /// object.
    /// </summary>
    void closeWin () {
        Destroy (gameObject);
    }
}
