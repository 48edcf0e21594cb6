/*
 * Marks a cover object in the scene, derives five standing points from its transform along its
 * local right axis, and sorts covers by m_tag.
 */
using UnityEngine;
using System;
public class SceneCover : MonoBehaviour, IComparable
{
    const float HorizontalOffest = 0.35f;
    public int m_tag;

    public CoverSubPoint CenterSubPoint
    {
        get 
        {
            Vector3 pos = transform.position;
            Quaternion rota = transform.rotation;
            // With the 0.35 offset the points lie at -1.05 (Left), -0.35 (Center), +0.35 (Right)
            // and +1.05 (Add) along right, each 0.7 apart, with Heal at the origin; only Center
            // carries the rotation.
            pos -= transform.right * HorizontalOffest;
            return new CoverSubPoint { pos = pos, isAvailable = true, cover = this, rota = rota };
        }
    }

    public CoverSubPoint RightSubPoint
    {
        get 
        {
            Vector3 pos = transform.position;
            pos += transform.right * HorizontalOffest;
            return new CoverSubPoint { pos = pos, isAvailable = true, cover = this };
        }
    }

    public CoverSubPoint LeftSubPoint
    {
        get 
        {
            Vector3 pos = transform.position;
            pos -=  transform.right * HorizontalOffest * 3;
            return new CoverSubPoint { pos = pos, isAvailable = true, cover = this };
        }
    }

    public CoverSubPoint AddSubPoint
    {
        get 
        {
            Vector3 pos = transform.position;
            pos += transform.right * HorizontalOffest * 3;
            return new CoverSubPoint { pos = pos, isAvailable = true, cover = this };
        }
    }

    public CoverSubPoint HealSubPoint
    {
        get
        {
            Vector3 pos = transform.position;
            return new CoverSubPoint { pos = pos, isAvailable = true, cover = this };
        }
    }

    public int CompareTo(object obj)
    {
        SceneCover c = obj as SceneCover;
        // Orders covers by ascending m_tag; an argument that is not a SceneCover leaves c null,
        // and reading its m_tag then throws.
        if (m_tag < c.m_tag)
            return -1;
        else if (m_tag == c.m_tag)
            return 0;

        return 1;
    }
}
