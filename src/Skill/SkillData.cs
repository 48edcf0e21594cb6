/*
 * Holds one weapon's skill record, with every field stored as an anti-cheat obscured integer.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class SkillData {
	private ObscuredInt m_skillLevel;
	public ObscuredInt UniqueID;
	public ObscuredInt SkillID;
	public ObscuredInt WeaponID;
	public ObscuredInt SkillLevel{
		get{return m_skillLevel;}
		set{m_skillLevel = value;}
	}
	
}
