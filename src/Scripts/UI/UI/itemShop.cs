using UnityEngine;
using UnityEngine.EventSystems;

public class ItemBuy : MonoBehaviour, IPointerClickHandler {
    // Use this for initialization
    void Start() {


    }

    // Update is called once per frame
    void Update() {

    }

    public void OnPointerClick(PointerEventData eventData) {
        // Any click on this object starts a purchase; eventData is ignored.
        ItemManager.instance.buy();
    }
}
