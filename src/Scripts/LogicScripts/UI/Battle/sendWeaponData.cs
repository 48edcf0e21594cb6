/*
 * Level-up button that keeps its optional effect object hidden on Start and on every enable; its
 * click handler does nothing.
 */
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WeponLevelUp : MonoBehaviour, IPointerClickHandler {

    protected AudioSource m_Audio;

    public GameObject m_effectWeaponLevelUp;
    // Use this for initialization
    void Start()
    {
        m_Audio = gameObject.transform.gameObject.GetComponent<AudioSource>();

        // The effect is optional, so the null check lets the button run without one assigned.
        if (m_effectWeaponLevelUp != null)
        {
            m_effectWeaponLevelUp.SetActive(false);
        }
    }
    void OnEnable()
    {
        if (m_effectWeaponLevelUp != null)
        {
            m_effectWeaponLevelUp.SetActive(false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
    }
}
