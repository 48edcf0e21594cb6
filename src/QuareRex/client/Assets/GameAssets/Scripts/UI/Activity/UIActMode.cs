/*
 * Base component for activity mode views; Awake caches its own GameObject and Transform, so
 * overrides must call base.Awake for these fields to be set.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using SimpleJSON;

//活动模式父类
public class UIActMode : MonoBehaviour {

    public int m_modeID;
    public Transform m_trans;
    public GameObject m_go;

    public virtual void Awake()
    {
        m_go = gameObject;
        m_trans = this.transform;
    }
}
