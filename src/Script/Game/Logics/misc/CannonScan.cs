/*
 * Trigger helper for a cannon. Awake caches the Cannon component from the linked object, and Start
 * sets the target type to the layer opposite the cannon's own. When a collider leaves the trigger,
 * matching entries are removed from the cannon's shared target list. The enter and stay handlers
 * do nothing.
 */
using UnityEngine;

public class CannonScan : MonoBehaviour
{
    public GameObject m_CannonObj;

    private Cannon m_cannon;

    public int m_CannonTargetType;

    void Awake()
    {
        if (m_CannonObj)
        {
            m_cannon = m_CannonObj.GetComponent<Cannon>();
        }
    }

	void OnDestroy () {
	}

    
    void Start()
    {
        // If the cannon type is neither Enemy nor Police, m_CannonTargetType keeps its inspector
        // value.
        if (m_cannon.CannonType == Layers.Enemy)
        {
            m_CannonTargetType = Layers.Police;
        }
        else if (m_cannon.CannonType == Layers.Police)
        {
            m_CannonTargetType = Layers.Enemy;
        }
    }

    public void OnTriggerEnter(Collider other)
    {
    }

    public void OnTriggerExit(Collider other)
    {
        if (m_cannon.m_AllTargets.Count > 0)
        {
            for (int i = 0; i < m_cannon.m_AllTargets.Count; i++)
            {
                // Targets are matched by instance ID against the root object that ColliderCache
                // returns for the collider, so an exit by any child collider counts as that target
                // leaving.
                if (m_cannon.m_AllTargets[i] != null && ColliderCache.Instance.GetRoot(other.gameObject).GetInstanceID() == m_cannon.m_AllTargets[i].gameObject.GetInstanceID())
                {
                    m_cannon.m_AllTargets.RemoveAt(i);
                }
            }
        }
    }

    public void OnTriggerStay(Collider other)
    {
    }

}
