/*
 * Asks GameModeManager for a cover target for the owner's team and stores that transform's
 * position in the shared "m_nextTarget", succeeding each update. The team comes from RobotData,
 * which AcSummonSpiders sets to a new RobotData on summoned spiders.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Spider")]
	public class SpiderSetTarget : Action 
	{
        EnemyModel _model;
		public override void OnAwake()
		{
			_model = GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
            Transform choosedTarget = GameModeManager.Instance.GetCoverTagert(_model.RobotData.m_team);
            Owner.SetVariableValue("m_nextTarget", choosedTarget.position);
			return TaskStatus.Success;
		}
	}
}
