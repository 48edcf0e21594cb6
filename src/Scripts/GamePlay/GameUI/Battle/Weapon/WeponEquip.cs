/*
 * Stores its AudioSource on Start; its click handler does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;



public  class WeponEquip : MonoBehaviour,IPointerClickHandler {
	protected AudioSource m_Audio;

	// Use this for initialization
	void Start () {
		m_Audio = transform.gameObject.GetComponent<AudioSource>();


	}

	public void OnPointerClick (PointerEventData eventData)
	{
	}
}
