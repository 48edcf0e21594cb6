/*
 * Holds one shared DateTime in a public field of an eagerly created singleton.
 */
using UnityEngine;
using System;


public class NetTimeManager
{

    public DateTime m_netTime;

    static NetTimeManager m_instance = new NetTimeManager();

    public static NetTimeManager Instance
    {
        get
        {
            return m_instance;
        }
    }
}
