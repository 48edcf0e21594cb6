/*
 * Popup buttons: both destroy the parent object, and Commit first calls
 * MarchManager.Instance.ReHttpRequest.
 */
using UnityEngine;

public class CommitScore : MonoBehaviour {

    public void Close()
    {
        Destroy(transform.parent.gameObject);
    }

    public void Commit()
    {
        MarchManager.Instance.ReHttpRequest();
        Destroy(transform.parent.gameObject);
    }
}
