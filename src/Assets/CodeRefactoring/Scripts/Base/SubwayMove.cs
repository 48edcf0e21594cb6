/*
 * Moves this object in world space toward x = 89 at 6 units per second. On reaching it, the object
 * jumps back to (-46.54, 0, 0) and the loop repeats.
 */
using UnityEngine;

public class SubwayMove : MonoBehaviour {

    private Transform m_trans;
    private Vector3 m_target;
    private float m_speed = 6;
    private float m_width = 89;


	void Awake () {
        m_trans = transform;
        m_target = new Vector3(m_width, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {

        m_trans.position = Vector3.MoveTowards(transform.position, m_target, m_speed * Time.deltaTime);
        if (m_trans.position.x >= m_target.x)
        {
            m_trans.position = new Vector3(-46.54f, 0, 0);
        }
	}
}
