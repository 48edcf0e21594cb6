/*
 * Holds one gun's obscured stats, and setting WeaponID also fills WeaponType from the weapon
 * config's "wpn_type" field.
 */
using UnityEngine;
using CodeStage.AntiCheat.Common;
using LogSystem;
using CodeStage.AntiCheat.ObscuredTypes;


public class GunData
{

    /// <summary>
    /// This is the backing field for WeaponID, and writing it directly skips the WeaponType
    /// refresh.
    /// </summary>
    private ObscuredInt m_WeaponID;
    /// <summary>唯一ID
    /// </summary>
    public ObscuredInt UniqueID;

    /// <summary>枪械的星级
    /// </summary>
    public ObscuredInt WeaponStar;
    /// <summary>枪械的状态
    /// 1，解锁，可直接装备。；2 碎片未解锁 ；3.宝箱未解锁
    /// </summary>
    public ObscuredInt Status;
    /// <summary>枪械突破槽数目
    /// </summary>
    public ObscuredInt WeaponBreak;
    /// <summary>枪械类型（A，S，D）
    /// </summary>
    public int WeaponType;
    /// <summary>技能唯一标示
    /// </summary>
    public ObscuredInt SkillUniqueID;

    public ObscuredInt WeaponID
    {
        get { return m_WeaponID; }
        set
        {
            m_WeaponID = value;
            // The config is looked up by the ID's string form, which keeps WeaponType matched to
            // each newly assigned ID.
            WeaponType = wpnConfig.Instance().getIntById(m_WeaponID.ToString(), "wpn_type");

        }

    }
}
