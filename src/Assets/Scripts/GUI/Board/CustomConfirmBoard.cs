/*
 * Shows a yes/no prompt whose text and integer id come from GetData. Confirming broadcasts
 * CUSTOM_CONFIRM with that id, and cancelling only closes. Both buttons destroy the board's own
 * object immediately.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class CustomConfirmBoard : MonoBehaviour
{
    private Text m_text;
    private Button m_confirmButton;
    private Button m_cancelButton;
    private ObscuredInt m_id = 0;

    private void Awake()
    {
        m_text          = transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>();
        m_confirmButton = transform.Find("CurUi/PanelBg/shopSuccess/Comfrim").GetComponent<Button>();
        m_cancelButton  = transform.Find("CurUi/PanelBg/shopSuccess/Cancel").GetComponent<Button>();
    }

    /// <summary>
    /// Listeners are added on enable and removed on disable, so a board that is re-enabled holds
    /// one listener per button rather than piling them up.
    /// </summary>
    private void OnEnable()
    {
        m_confirmButton.onClick.AddListener(() =>
        {
            vp_GlobalEvent<ObscuredInt>.Send(EventName.CUSTOM_CONFIRM, m_id);
            DestroyImmediate(gameObject);
        });
        m_cancelButton.onClick.AddListener(() => { DestroyImmediate(gameObject); });
    }

    private void OnDisable()
    {
        m_confirmButton.onClick.RemoveAllListeners();
        m_cancelButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Call this before confirm is pressed; otherwise the event carries the default id 0.
    /// </summary>
    public void GetData(ObscuredString _des, ObscuredInt _id)
    {
        m_text.text = _des;
        m_id        = _id;
    }
}
