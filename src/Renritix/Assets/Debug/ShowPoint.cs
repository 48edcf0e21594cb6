/*
 * On click, writes the screen position of touch 0 into this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShowPoint : MonoBehaviour ,IPointerClickHandler
{
	void Start () 
    {
	}
	
	void Update () 
    {
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.GetComponent<Text>().text = Input.GetTouch(0).position.ToString();
    }
}
