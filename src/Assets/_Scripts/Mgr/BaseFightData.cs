/*
 * Holds a fighter's power, extra defense and PVP factor. Power and defense use the anti-cheat
 * ObscuredFloat and ObscuredDouble types, so their values stay encoded in memory.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

class BaseFightData
{
    private ObscuredFloat m_power;
    private ObscuredDouble m_defendExtra;
    PVP_factor m_factor;

    public ObscuredFloat Power
    {
        get { return m_power; }
        set { m_power = value; }
    }

    public ObscuredDouble DefendExtra
    {
        get { return m_defendExtra; }
        set { m_defendExtra = value; }
    }

    public PVP_factor Factor
    {
        get { return m_factor; }
        set { m_factor = value; }
    }
}
