/*
 * Sends HEALING to units near this point on every physics step, at 1 unit around the transform's
 * position on the Police, Enemy and Partner layers. Each collider is mapped to its damage root,
 * and the list makes sure a unit with several colliders is healed only once per step.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealPoint : MonoBehaviour {

    public HealPoint()
    {
    }

    void Awake()
    {

    }

    void FixedUpdate () {
        Ray ray = new Ray(transform.position, transform.forward);
        Collider[] colliders = Physics.OverlapSphere(ray.origin, 1.0f, 1 << Layers.Police | 1 << Layers.Enemy | 1 << Layers.Partner);
        List<GameObject> alreadyHurts = new List<GameObject>();
        for (int i = 0; i < colliders.Length; i++)
        {
            Collider col = colliders[i];
            GameObject hurtee = ColliderCache.Instance.GetRootDamages(col.gameObject);
            if (hurtee != null && !alreadyHurts.Contains(hurtee))
            {
                alreadyHurts.Add(hurtee);
                vp_TargetEvent.Send(hurtee, EventName.HEALING, vp_TargetEventOptions.DontRequireReceiver);
            }
        }
    }
}
