/*
 * Shows one entry of the entry pop-up notice queue as text, as a picture, or as both, then hands
 * control back to the queue manager when closed. Awake caches the panels, hides all three and
 * calls Refresh. Refresh reads the notice at EnterPopMgr.ShowIndex and advances that shared index,
 * so each board instance consumes exactly one entry. Closing destroys the board's parent object
 * and calls EnterPopMgr.Instance.PopCount.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using pvp;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 公告板面
/// </summary>
public class NoticeBoard : MonoBehaviour
{
    private GameObject m_WordPanel;
    private GameObject m_PicPanel;
    private GameObject m_WpPanel;
    private Button m_closeButton;
    private Text m_wordInfo;
    private Image m_picImage;
    private Text m_wpInfo;
    private Image m_wpImage;

    void Awake()
    {
        m_WordPanel = transform.Find("PanelBg/WordPanel").gameObject;
        m_PicPanel = transform.Find("PanelBg/PicPanel").gameObject;
        m_WpPanel = transform.Find("PanelBg/WpPanel").gameObject;
        m_closeButton = transform.Find("PanelBg/CloseButton").GetComponent<Button>();
        m_wordInfo = transform.Find("PanelBg/WordPanel/scrollrect/Info").GetComponent<Text>();
        m_picImage = transform.Find("PanelBg/PicPanel/Image").GetComponent<Image>();
        m_wpInfo = transform.Find("PanelBg/WpPanel/scrollrect/Info").GetComponent<Text>();
        m_wpImage = transform.Find("PanelBg/WpPanel/Image").GetComponent<Image>();

        // All panels start hidden, so only the one chosen by the notice's model becomes visible. A
        // model outside 1 to 3 leaves the board with no content panel.
        m_WordPanel.SetActive(false);
        m_PicPanel.SetActive(false);
        m_WpPanel.SetActive(false);

        m_closeButton.onClick.AddListener(Close);
        Refresh();
    }

    void OnDestroy()
    {
        m_closeButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void Refresh()
    {
        // Post-increment reads the current entry and then moves ShowIndex on. ShowIndex must be a
        // valid index into NoticeList when this runs.
        EnterPopMgr.NoticeData nd = EnterPopMgr.NoticeList[EnterPopMgr.ShowIndex++];
        switch (nd.model)
        {
            case 1:
                // Order matters: "&#10;" is replaced before the lone "&". Otherwise "a&#10;b"
                // would become "a", a newline, then "#10;b". Both forms end up as a line break,
                // and every "*" becomes a space.
                m_wordInfo.text = nd.content.Replace("&#10;", "\n").Replace("*", " ").Replace("&", "\n");
                m_WordPanel.SetActive(true);
                break;
            case 2:
                // When no sprite is found under nd.pic, the image keeps whatever sprite the prefab
                // already had.
                if(IconManager.Instance.GetSpriteByImgName(nd.pic) != null)
                {
                    m_picImage.sprite = IconManager.Instance.GetSpriteByImgName(nd.pic);
                }
                m_PicPanel.SetActive(true);
                break;
            case 3:
                m_wpInfo.text = nd.content.Replace("&#10;", "\n").Replace("*", " ").Replace("&", "\n");
                if (IconManager.Instance.GetSpriteByImgName(nd.pic) != null)
                {
                    m_wpImage.sprite = IconManager.Instance.GetSpriteByImgName(nd.pic);
                }
                m_WpPanel.SetActive(true);
                break;
            default:
                break;
        }        
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void Close()
    {
        Destroy(transform.parent.gameObject);
        EnterPopMgr.Instance.PopCount();
    }
}
