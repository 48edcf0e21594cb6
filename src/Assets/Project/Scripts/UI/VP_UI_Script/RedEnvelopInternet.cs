/*
 * Each time it is enabled, requests red-packet activity timing, passing the "root" child object
 * along.
 */
using UnityEngine;

public class RedEnvelopInternet : MonoBehaviour {

    private GameObject m_RootObj = null;

    void Awake () {
        m_RootObj = transform.Find ("root").gameObject;
    }
    void OnEnable()
    {
        PopUiInternetMag.Internals.getTime(PopGiftManager.ActiveType.EnmActiveTypeRedPacket,0,m_RootObj);
    }
}
