/*
 * Lazily created singleton that spawns countdown views and keeps their CountDownData in a
 * dictionary keyed by a caller-given string. Each view reads its shared data object every frame,
 * so Stop and Close act by setting its m_timeStop or m_timeOver flag. Close also drops the entry
 * so the key can be reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CountDownCtrl
{
    public Dictionary<string, CountDownData> DataDict;

    private static CountDownCtrl m_instance;
    public static CountDownCtrl Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CountDownCtrl();
            }
            return m_instance;
        }
    }

    private CountDownCtrl()
    {
        DataDict = new Dictionary<string, CountDownData>();
    }

    public CountDownView Create(float cdTime, Vector3 pos, string index)
    {
        GameObject cdV = Resources.Load("actor/common/CountDownView") as GameObject;
        cdV = UnityEngine.Object.Instantiate(cdV) as GameObject;
        // The view is placed 1.2 units above pos, and its Init then rescales it by distance to the
        // camera.
        cdV.transform.position = pos + new Vector3(0, 1.2f, 0);
        cdV.transform.localEulerAngles = Vector3.zero;
        cdV.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        CountDownView cdViewScript = cdV.GetComponent<CountDownView>();
        // Dictionary.Add throws if the key is already present, so an index must be closed before
        // it is used again.
        DataDict.Add(index, new CountDownData(cdTime));
        cdViewScript.Init(DataDict[index]);
        return cdViewScript;
    }

    public void Stop(string strName)
    {
        CountDownData data = null;
        if (DataDict.TryGetValue(strName, out data))
        {
            data.m_timeStop = true;
        }
    }

    public void StopAll()
    {
        foreach (var strName in DataDict.Keys)
        {
            DataDict[strName].m_timeStop = true;
        }
    }
    public void Close(string strName)
    {
        CountDownData data = null;
        if (DataDict.TryGetValue(strName, out data))
        {
            data.m_timeOver = true;
            DataDict.Remove(strName);
        }
    }

    public void CloseAll()
    {
        foreach (var strName in DataDict.Keys)
        {
            DataDict[strName].m_timeOver = true;
        }
        DataDict.Clear();
    }
}
