/*
 * On each enable, requests the second-anniversary activity time from PopUiInternetMag, passing the
 * ReCurUi child found once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecondAnniversaryInternet : MonoBehaviour {
    private GameObject m_RootObj;

    void Awake() {
        m_RootObj = transform.Find("ReCurUi").gameObject;
    }

    void OnEnable() {
        PopUiInternetMag.Internals.getTime(PopGiftManager.ActiveType.EnmActiveType2thAnniversary,0, m_RootObj);
    }

}
