/*
 * Action that asks the game mode manager for a target on every tick and turns the helicopter part
 * of the way toward it. The turn uses a lerp factor of deltaTime times 10, so it eases in over
 * several frames rather than snapping. The target's position is stored in m_rpg_target for later
 * tasks.
 */
using UnityEngine;
using System;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Helicopter")]
	public class HelicopterAimOther : Action 
	{

		private Transform m_target;
		
		public override void OnAwake()
		{
		}
	    
		public override TaskStatus OnUpdate()
	    {       	
			m_target = GameModeManager.Instance.GetEnemyTarget(1, 26, EnemyModel.E_TEAM.None);
			
			Vector3 dir = m_target.position - transform.position;
			Quaternion rotation = Quaternion.LookRotation(dir);
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 10.0f);
			
			Owner.SetVariableValue("m_rpg_target", m_target.position);
			return TaskStatus.Success;
	    }
	}
}
