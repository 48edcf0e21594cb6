/*
 * Records only the kind of the latest trigger or collision callback in m_ColliderType. Enter, stay
 * and exit overwrite one another, so the field holds the most recent event of either family. The
 * other collider and m_EventHandleObj are not used here.
 */
using UnityEngine;

public class ColliderEvent : MonoBehaviour
{
    public enum ColliderEventType
    {
        T_None,
        T_TrigEnter,
        T_TrigStay,
        T_TrigExit,
        T_CollEnter,
        T_CollStay,
        T_CollExit,
    }

    public ColliderEventType m_ColliderType;

    public GameObject m_EventHandleObj;

    void Awake()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
        m_ColliderType = ColliderEventType.T_TrigEnter;
    }

    public void OnTriggerExit(Collider other)
    {
        m_ColliderType = ColliderEventType.T_TrigExit;
    }

    public void OnTriggerStay(Collider other)
    {
        m_ColliderType = ColliderEventType.T_TrigStay;
    }

    public void OnCollisionEnter(Collision collisionInfo)
    {
        m_ColliderType = ColliderEventType.T_CollEnter;
    }

    public void OnCollisionExit(Collision collisionInfo)
    {
        m_ColliderType = ColliderEventType.T_CollExit;
    }

    public void OnCollisionStay(Collision collisionInfo)
    {
        m_ColliderType = ColliderEventType.T_CollStay;
    }
}
