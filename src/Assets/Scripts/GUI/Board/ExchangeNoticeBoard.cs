/*
 * Notice popup whose close and confirm buttons do the same thing: destroy the parent object, so
 * the whole popup goes, not just this board.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExchangeNoticeBoard : MonoBehaviour
{
    private Button m_closeButton;
    private Button m_confirmButton;

    private void Awake()
    {
        m_closeButton   = transform.Find("PanelBg/PicPanel/Image/CloseButton").GetComponent<Button>();
        m_confirmButton = transform.Find("PanelBg/PicPanel/Image/ConfirmButton").GetComponent<Button>();
    }

    /// <summary>
    /// Close is added on enable and cleared on disable, so re-enabling the board does not stack a
    /// second handler on either button.
    /// </summary>
    private void OnEnable()
    {
        m_closeButton.onClick.AddListener(Close);
        m_confirmButton.onClick.AddListener(Close);
    }

    private void OnDisable()
    {
        m_closeButton.onClick.RemoveAllListeners();
        m_confirmButton.onClick.RemoveAllListeners();
    }

    private void Close() { Destroy(transform.parent.gameObject); }
}
