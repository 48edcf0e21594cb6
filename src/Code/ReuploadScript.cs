/*
 * Runs a two-button prompt. Resubmit destroys the prompt's parent object and passes
 * PvpNetManager's stored PvpResult back to PvpAccount, while Cancel only destroys the parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ReuploadScript : MonoBehaviour
{
    private Button m_Resubmit;
    private Button m_Cancel;
	// Use this for initialization
	void Start ()
	{
	    // Both buttons must be direct children with these exact names.
	    m_Resubmit = transform.FindChild("Resubmit").GetComponent<Button>();
        m_Cancel = transform.FindChild("Cancel").GetComponent<Button>();

	    m_Resubmit.onClick.AddListener(EventResubmitHandle);
        m_Cancel.onClick.AddListener(EventCancelHandle);
	}

    private void EventResubmitHandle()
    {
        // Destroying the parent also removes this object; Unity defers destruction to the end of
        // the frame, so the PvpAccount call below still runs.
        Destroy(transform.parent.gameObject);
        PvpNetManager.Instance.PvpAccount(PvpNetManager.Instance.PvpResult);
    }

    private void EventCancelHandle()
    {
        Destroy(transform.parent.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	

	}
    void Destroy()
    {
        m_Resubmit.onClick.RemoveListener(EventResubmitHandle);
        m_Cancel.onClick.RemoveListener(EventCancelHandle);
    }
}
