using System;
using System.Collections.Generic;
using UnityEngine;

// Aircraft of the battle royale modes: flies its route point by point, calls Drop at each inner point, Over at the end.
public class ParaDrop : MonoBehaviour
{
    public float m_speed = 20;
    public bool m_isPause;
    public Transform m_firePoint1;
    public Transform m_firePoint2;
    public Action<Vector3> Drop;
    public Action Over;

    private List<Vector3> m_route;
    private int m_next;

    void Awake()
    {
        if (m_firePoint1 == null)
        {
            m_firePoint1 = transform.Find("firePoint1") ?? transform;
        }
        if (m_firePoint2 == null)
        {
            m_firePoint2 = transform.Find("firePoint2") ?? transform;
        }
    }

    public void GetMoving(List<Vector3> _route)
    {
        m_route = new List<Vector3>(_route);
        m_next = 1;
        m_isPause = false;
        transform.position = m_route[0];
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (m_isPause || m_route == null || m_next >= m_route.Count)
        {
            return;
        }
        Vector3 target = m_route[m_next];
        transform.position = Vector3.MoveTowards(transform.position, target, m_speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) > 0.01f)
        {
            return;
        }
        m_next++;
        if (m_next < m_route.Count)
        {
            if (Drop != null)
            {
                Drop(target);
            }
            return;
        }
        m_route = null;
        if (Over != null)
        {
            Over();
        }
    }
}
