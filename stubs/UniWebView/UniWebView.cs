// Stand-in for UniWebView: plain replacement; there is no web view here, so a load reports failure on the next frame.
using UnityEngine;

public enum UniWebViewOrientation
{
    Portrait,
    LandScape
}

public struct UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}

public struct UniWebViewMessage
{
    public string rawMessage;
}

public class UniWebView : MonoBehaviour
{
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event ReceivedMessageDelegate OnReceivedMessage;
    public event LoadCompleteDelegate OnLoadComplete;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;

    public string url;
    public bool IsShowing { get; private set; }

    public void Load()
    {
        string failed = "no web view available for " + url;
        EngineLoop.Post(() =>
        {
            if (this != null)
            {
                OnLoadComplete?.Invoke(this, false, failed);
            }
        });
    }

    public void Show()
    {
        IsShowing = true;
    }
}
