/*
 * Forwards begin-drag and drag events from this UI object to a UIDroneController, which is looked
 * up through a global event each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrogDroneController : MonoBehaviour ,IBeginDragHandler, IDragHandler
{
    private UIDroneController m_UIDroneController;

    private void OnEnable()
    {
        GetController();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_UIDroneController.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_UIDroneController.OnDrag(eventData);
    }



    public void GetController()
    {
        // When the event returns null, the controller found earlier, if any, is kept.
        GameObject target = vp_GlobalEventReturn<GameObject>.Send(EventName.GET_UI_DRONE);
        if (target != null)
        {
            m_UIDroneController = target.GetComponent<UIDroneController>();
        }
    }
}
