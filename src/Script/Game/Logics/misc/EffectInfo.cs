/*
 * Holds one effect definition loaded from the effectConfig table, keyed by the ID converted to a
 * string. The constructor fills every field at once, and LoadEffectByID can be called again to
 * reload the object with another ID.
 */
using UnityEngine;

public class EffectInfo
{
    public int m_ID;
    public int m_effectID;
    public string m_effectpath;
    public string m_effectName;
    public float m_delayTime;
    public bool m_IsRelyOn;
    public int m_PosType;
    public Vector3 m_position;
    public int m_rotateType;
    public Vector3 m_rotation;
    public float m_playTime;
    public bool m_IsLoop;

    public string m_effectVoice;

    public EffectInfo(int _ID)
    {
        LoadEffectByID(_ID);
    }
    public bool LoadEffectByID(int _ID)
    {
        m_ID = _ID;
        m_effectID = effectConfig.Instance().getIntById(m_ID.ToString(),"ResourceID");
        m_effectpath = effectConfig.Instance().getById(m_ID.ToString(),"path");
        m_effectName = effectConfig.Instance().getById(m_ID.ToString(), "name");
        // Delay and play time are read as whole numbers through getIntById and then stored in
        // float fields.
        m_delayTime = effectConfig.Instance().getIntById(m_ID.ToString(), "delay");
        int isRely = effectConfig.Instance().getIntById(m_ID.ToString(), "relyon");
        // Only a config value of exactly 1 counts as true; any other number gives false. The loop
        // flag below follows the same rule.
        if (isRely == 1)
        {
            m_IsRelyOn = true;
        }
        else
        {
            m_IsRelyOn = false;
        }
        m_PosType = effectConfig.Instance().getIntById(m_ID.ToString(), "positionType");
        m_position = effectConfig.Instance().GetVect3ById(m_ID.ToString(), "position");
        m_rotateType = effectConfig.Instance().getIntById(m_ID.ToString(), "directionType");
        m_rotation = effectConfig.Instance().GetVect3ById(m_ID.ToString(), "direction");
        m_playTime = effectConfig.Instance().getIntById(m_ID.ToString(), "time");
        int isLoop = effectConfig.Instance().getIntById(m_ID.ToString(), "loop");
        if (isLoop == 1)
        {
            m_IsLoop = true;
        }
        else
        {
            m_IsLoop = false;
        }
        m_effectVoice = effectConfig.Instance().getById(m_ID.ToString(), "effectVoice");

        // Always returns true; this method never reports a lookup failure.
        return true;
    }
}
