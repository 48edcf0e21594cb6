/*
 * Holds a robot's per-match record: identity, team, tallies, weapon stocks, combat stats, score
 * and items. Most fields use anti-cheat obscured types.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class RobotData
{
	public ObscuredInt m_id = 0;

	public ObscuredString m_name = string.Empty;

	public ObscuredInt m_kill = 0;

	public ObscuredInt m_dead = 0;

	public EnemyModel.E_TEAM m_team;

	public ObscuredInt m_grenadeCount = 0;

	public ObscuredInt m_rpgCount = 0;

	/// <summary>
	/// Starts true, and IsRobotFirstBorn reads it.
	/// </summary>
	public ObscuredBool m_firstSpawn = true;

	public ObscuredString m_weaponID = string.Empty;

	public Vector3 m_nextPos = Vector3.zero;

	public ObscuredFloat m_blood = 0f;

	public ObscuredFloat m_attack = 0f;

	public ObscuredFloat m_defend = 0f;

	public ObscuredInt m_score = 0;

	public List<ItemUseData> m_items = new List<ItemUseData>();

	public ObscuredInt m_aiID = 0;

	/// <summary>
	/// Returns the existing component of type T or adds one. Unity's bool test on a Component also
	/// treats a destroyed component as missing.
	/// </summary>
	public static T GetSafeComponent<T>(GameObject obj) where T : Component
	{
		T t = obj.GetComponent<T>();
		if (!t)
		{
			t = obj.AddComponent<T>();
		}
		return t;
	}
}
