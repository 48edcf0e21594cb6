/*
 * Keeps at most one instance of a chosen prefab parented under this object, rebuilding it only
 * when a different prefab is passed.
 */
using UnityEngine;

public class CustomPoint : MonoBehaviour {
	private GameObject m_Prefab;
	private GameObject m_Child;
	
	public GameObject Attach(GameObject prefab)
	{
		// Passing the same prefab again returns the existing child unchanged; passing null removes
		// the current child.
		if (m_Prefab != prefab)
		{
			m_Prefab = prefab;
			if (m_Child != null)
            {
                Object.Destroy(m_Child);
            }
				
			if (m_Prefab != null)
			{
				Transform t = transform;
				m_Child = Object.Instantiate(m_Prefab, t.position, t.rotation) as GameObject;
				Transform tc = m_Child.transform;
				tc.parent = t;
				// Resetting the local transform aligns the child with this point, discarding any
				// offset, rotation or scale saved in the prefab.
				tc.localPosition = Vector3.zero;
				tc.localRotation = Quaternion.identity;
				tc.localScale = Vector3.one;
			}
		}
		return m_Child;
	}
}
