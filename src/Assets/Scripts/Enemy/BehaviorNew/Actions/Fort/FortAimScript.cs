/*
 * On each tick, gets a target from GameModeManager, turns the "fort/up" child part of the way
 * toward it, and publishes the target position as m_rpg_target. The fire bomb and flash throw
 * tasks read that variable.
 */
using UnityEngine;
using System;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Fort")]
	public class FortAimScript : Action 
	{
		private Transform m_target;
		private Transform m_fortUp;
		
		public override void OnAwake()
		{
			m_fortUp = transform.FindChild("fort/up");
		}
	    
		public override TaskStatus OnUpdate()
	    {       	
			m_target = GameModeManager.Instance.GetEnemyTarget(1, 1,EnemyModel.E_TEAM.None);
			
			TransformLerp(m_fortUp);
			
			Owner.SetVariableValue("m_rpg_target", m_target.position);
			return TaskStatus.Success;
	    }

		void TransformLerp(Transform resTransform)
		{
			Vector3 dir = m_target.position - resTransform.position;
			Quaternion rotation = Quaternion.LookRotation(dir);
			// Rotation eases toward the target rather than snapping. At 60 fps, t is about 0.167
			// of the remaining turn per frame. Quaternion.Lerp clamps t to 1 when a frame lasts
			// longer than 0.1 s.
			resTransform.rotation = Quaternion.Lerp(resTransform.rotation, rotation, Time.deltaTime * 10.0f);
		}
		
	}
}
