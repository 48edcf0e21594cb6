/*
 * Toggles a button's highlight child and recolors its label when a SHOW_BUTTON_HIGHLIGHT event
 * targets this transform, and listens only while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHighlight : MonoBehaviour
{
    private Text m_text;
    private GameObject m_highLight;
    private void Awake()
    {
        m_text = transform.Find("Text").GetComponent<Text>();
        m_highLight = transform.Find("HighLight").gameObject;
    }
    private void OnEnable()
    {
        vp_TargetEvent<bool>.Register(transform, EventName.SHOW_BUTTON_HIGHLIGHT, ShowHighlight);
    }
    private void OnDisable()
    {
        vp_TargetEvent<bool>.Unregister(transform, EventName.SHOW_BUTTON_HIGHLIGHT, ShowHighlight);
    }
    public void ShowHighlight(bool _show)
    {
        // True shows the highlight and switches the label to the highlighted color; false hides it
        // and restores the other color.
        if (_show)
        {
            m_highLight.SetActive(true);
            m_text.color = new Color32(224, 236, 250, 255);
        }
        else
        {
            m_highLight.SetActive(false);
            m_text.color = new Color32(123, 123, 234, 255);
        }
    }
}
