/*
 * Behavior tree action that puts the tree's shared variables back to zero vectors, zero counters
 * and zero timers, then succeeds in the same tick so it can lead a sequence.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{ 
	[TaskCategory("Enemy/CowBoy")]
	class ResetCowBoyData : Action
	{
		public override TaskStatus OnUpdate()
		{
			Owner.SetVariableValue("m_nextTarget", Vector3.zero);
            Owner.SetVariableValue("m_aiState", 0);
            // With m_aiTime at 0, IsAiTimeZero succeeds and IsAiTimeOver succeeds on its next
            // check.
            Owner.SetVariableValue("m_aiTime", 0f);
            Owner.SetVariableValue("m_lastTarget", Vector3.zero);
            Owner.SetVariableValue("m_TimeCount", 0f);
            Owner.SetVariableValue("m_aniTime", 0f);
            Owner.SetVariableValue("m_currentBulletCount", 0);
            Owner.SetVariableValue("m_sheetTime", 0f);
            Owner.SetVariableValue("m_rpg_target", Vector3.zero);
            Owner.SetVariableValue("m_flyTim", 0.0f);
            return TaskStatus.Success;
		}
	}
}
