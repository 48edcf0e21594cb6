/*
 * Holds one hit's collider, world point and surface normal.
 */
using UnityEngine;

public class Hit
{
    public Collider hit;
    public Vector3 hit_pos;
    public Vector3 hit_normal;
}
