/*
 * Lets the player spin a UI drone model by dragging sideways, and hands out this object through
 * the GET_UI_DRONE return event for as long as it exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDroneController : MonoBehaviour
{
    private Vector2 m_lastpoint;
    private Vector3 m_rotation;
    private GameObject m_gameobject;
    // Use this for initialization
    void Awake()
    {
        m_rotation = Vector3.zero;
        m_gameobject = gameObject;
        vp_GlobalEventReturn<GameObject>.Register(EventName.GET_UI_DRONE, GetUIDrone);
    }

    void OnDestroy()
    {
        vp_GlobalEventReturn<GameObject>.Unregister(EventName.GET_UI_DRONE, GetUIDrone);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lastpoint = eventData.position;
    }

    /// <summary>
    /// Turns around the y axis by the horizontal pointer change since the last step: moving from x
    /// 300 to 280 turns 20 degrees, and dragging right turns the other way. Vertical movement is
    /// ignored.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        m_rotation.y = m_lastpoint.x - eventData.position.x;
        transform.Rotate(m_rotation);
        m_lastpoint.x = eventData.position.x;
    }

    private GameObject GetUIDrone()
    {
        return m_gameobject;
    }
}
