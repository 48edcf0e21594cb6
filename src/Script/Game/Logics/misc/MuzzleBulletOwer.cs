/*
 * Answers the FIREOBJ global query with this object's transform. The handler is registered in
 * Awake but the transform is cached in Start, so a query made before Start returns null.
 */
using UnityEngine;

public class MuzzleBulletOwer : MonoBehaviour {
    Transform m_transform;

    void Awake()
    {
        vp_GlobalEventReturn<Transform>.Register(EventName.FIREOBJ, GetBulletOwer);
    }

	void Start () {
        m_transform = transform;
	}

    void OnDestroy()
    {
        vp_GlobalEventReturn<Transform>.Unregister(EventName.FIREOBJ, GetBulletOwer);
    }

    Transform GetBulletOwer()
    {
        return m_transform;
    }
}
