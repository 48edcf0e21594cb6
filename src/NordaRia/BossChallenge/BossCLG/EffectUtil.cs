/*
 * Coroutines that time particle effects on a GameObject and all its children, using the longest
 * startLifetime among them as the effect's length.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public static class EffectUtil
{
    public static IEnumerator Close(GameObject go, float m_Max)
    {
        float m_MaxLifetime = 0;
        ParticleSystem[] systems = go.GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem system in systems)
        {
            m_MaxLifetime = Mathf.Max(system.startLifetime, m_MaxLifetime);
        }

        // Close waits for the longer of m_Max and that lifetime, then turns off emission. The
        // object stays active, so particles already emitted can finish.
        float stopTime = Time.time + Mathf.Max(m_Max, m_MaxLifetime);

        while (Time.time < stopTime) yield return null;

        foreach (ParticleSystem system in systems)
        {
            system.enableEmission = false;
        }
    }

    public static IEnumerator PlayEffect(GameObject go, bool isAutoClose = true, float persistentTime=0)
    {
        if (!go.activeInHierarchy)
        {
            go.SetActive(true);
        }

        float m_MaxLifetime = 0;
        ParticleSystem[] systems = go.GetComponentsInChildren<ParticleSystem>();

        // PlayEffect waits a frame after activation, stops every system, and waits another frame
        // before playing them all. This restarts each effect from the beginning even if it was
        // already running.
        yield return new WaitForEndOfFrame();

        foreach (ParticleSystem system in systems)
        {
            system.Stop();
        }

        yield return new WaitForEndOfFrame();

        foreach (ParticleSystem system in systems)
        {
            system.Play();
            m_MaxLifetime = Mathf.Max(system.startLifetime, m_MaxLifetime);
        }

        // For example, lifetimes of 1.5 and 2 give a 2-second wait. With isAutoClose false and
        // persistentTime 3, the object stays up a further 3 seconds before emission stops and it
        // is deactivated.
        float stopTime = Time.time + m_MaxLifetime;

        while (Time.time < stopTime) yield return null;

        if (!isAutoClose)
        {
            yield return new WaitForSeconds(persistentTime);
        }

        foreach (ParticleSystem system in systems)
        {
            system.enableEmission = false;
        }
        
        go.SetActive(false);
    }
}
