/*
 * Schedules a PreDamage call only for zombie explosions; other damage types do nothing, and the
 * item data is not read.
 */
using UnityEngine;


public class DamageManager {
	public void CreateDamage(DamageInfo.DamageType _damagetype,ItemUseData _item)
	{
		DamageInfo.DamageType _t = _damagetype;
		switch(_t)
		{
		case DamageInfo.DamageType.ZombieExplosion:
			TimerUtil.InSchedule (0, PreDamage, 1);
			break;
		}
	}

	void PreDamage()
	{
	}


}
