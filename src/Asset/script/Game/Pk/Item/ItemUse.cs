/*
 * Sends each click on this object to ItemManager.instance.use().
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemUse : MonoBehaviour,IPointerClickHandler
{

	void Start () {
	
	}
	
	void Update () {
	
	}
    public void OnPointerClick(PointerEventData eventData)
    {
        ItemManager.instance.use();
    }
}
