/*
 * Resets the tank's shared behavior-tree variables to their starting values when the task starts,
 * stops the first child Animation, and destroys any live laser. The cooldown table is replaced
 * with a new empty dictionary, so TankSetCurSkillId finds no ready skill until entries are added.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/TankAi")]
	class TankResetData : Action
	{	
		public override void OnStart()
		{
			Owner.SetVariableValue("m_curSkillId" ,"0");
			Owner.SetVariableValue("m_nextTarget" ,Vector3.zero);
			Owner.SetVariableValue("m_aiState" ,0);
			Owner.SetVariableValue("m_aiTime" ,0f);
			Owner.SetVariableValue("m_lastTarget" ,Vector3.zero);
			Owner.SetVariableValue("m_TimeCount",(float)0);
			Owner.SetVariableValue("m_skillCdTime", new Dictionary<string, float>());
			Owner.SetVariableValue("m_rpg_target",Vector3.zero);
			Owner.SetVariableValue("m_target" ,Vector3.zero);
			Owner.SetVariableValue("m_bHurtFlag" ,false);
			Animation mTankAni = Owner.GetComponentInChildren<Animation>();
			mTankAni.Stop();
			GameObject mLaser =(Owner.GetVariable("m_laser") as SharedGameObject).Value;
			// Clearing the shared variable after destroying the laser means TankAimScript skips
			// its laser steps.
			if (mLaser != null)
			{
				GameObject.Destroy(mLaser);
				mLaser = null;
                Owner.SetVariableValue("m_laser", mLaser);
			}
		}

	}
}
