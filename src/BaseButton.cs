/*
 * Base for UI buttons that show their state through the Image color: enabled uses m_ColorEnable,
 * disabled a faint white, and invisible a fully transparent white. Click handling is left to
 * subclasses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BaseButton : MonoBehaviour, IPointerClickHandler {

    public Color m_ColorEnable = Color.white;
    public Color m_ColorVisiable = Color.white;

    public Color m_ColorDisable;
    public Color m_ColorDisVisiable;

	public void Awake () {
        // Awake replaces any inspector values for the two disabled colors with white at 30% and 0%
        // alpha.
        m_ColorDisable = new Color(1f, 1f, 1f, 0.3f);
        m_ColorDisVisiable = new Color(1f, 1f, 1f, 0f);
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {

    }

    public virtual void SetIsEnable(bool _isEnabled)
    {
        GetComponent<Button>().interactable = _isEnabled;
        if(_isEnabled)
        {
            GetComponent<Image>().color = m_ColorEnable;
        }
        else
        {
            GetComponent<Image>().color = m_ColorDisable;
        }
    }

    public virtual void SetIsVisiable(bool _IsVisiable)
    {
        if(_IsVisiable)
        {
            SetIsEnable(_IsVisiable);
        }
        else
        {
            // Hiding only changes the color; the Button's interactable flag keeps its previous
            // value.
            GetComponent<Image>().color = m_ColorDisVisiable;
        }
    }
}
