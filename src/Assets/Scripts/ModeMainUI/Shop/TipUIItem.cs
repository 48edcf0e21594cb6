/*
 * Fills one tip row with a mode name and a button action, or shows the tag in place of the button
 * when no name is given.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipUIItem:MonoBehaviour
{
    Button m_btn;
    Text m_name;
    Text m_tag;
    void Awake()
    {
        m_btn= (Button)transform.Find("ButtonSell").GetComponent(typeof(Button));
        m_name = (Text)transform.Find("mode").GetComponent(typeof(Text));
        m_tag = (Text)transform.Find("tag").GetComponent(typeof(Text));
    }

    public bool SetUITip(string modename,UnityEngine.Events.UnityAction uac)
    {
        // A null or empty name hides the button and returns false, so the caller can tell that no
        // action was bound.
        if (string.IsNullOrEmpty(modename))
        {
            m_tag.gameObject.SetActive(true);
            m_btn.gameObject.SetActive(false);
            return false;
        }
        else
        {
            m_name.text = modename;
            // Older listeners are removed first, so each click runs only the latest action.
            m_btn.onClick.RemoveAllListeners();
            m_btn.onClick.AddListener(uac);
            m_tag.gameObject.SetActive(false);
            m_btn.gameObject.SetActive(true);
            return true;
        }


    }
}
