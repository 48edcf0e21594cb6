/*
 * Picks an RPG aim point for the owning enemy. Non-robots aim at their team's cover target and
 * robots aim at an enemy target. Types 25 and 26 get a fixed diagonal offset, and other types take
 * the height of the enemy target. The point and the cover manager's next index go to m_rpg_target
 * and m_rpg_target_index.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class SetAiRpgTarget : Action
	{
		[SerializeField]
		private int m_head = 2;

		/// <summary>
		/// Persists between updates, so a missing target leaves the previous point in place.
		/// </summary>
		private Vector3 m_position = Vector3.zero;

		private EnemyModel m_enemyModel;

		public override void OnStart()
		{
			this.m_enemyModel = base.Owner.GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
			CoversManager instance = CoversManager.Instance;
			Transform transform;
			if (!EnemyModel.isRobot(this.m_enemyModel.enemy_type))
			{
				transform = GameModeManager.Instance.GetCoverTagert(this.m_enemyModel.RobotData.m_team);
			}
			else
			{
				transform = GameModeManager.Instance.GetEnemyTarget(this.m_head, this.m_enemyModel.enemy_type, this.m_enemyModel.RobotData.m_team);
			}
			Transform enemyTarget = GameModeManager.Instance.GetEnemyTarget(this.m_head, this.m_enemyModel.enemy_type, this.m_enemyModel.RobotData.m_team);
			if (transform != null)
			{
				this.m_position = transform.position;
			}
			// Example: a target at (10, 0, 5) becomes (9, 0, 4) for type 25 and (11, 0, 6) for
			// type 26.
			if (this.m_enemyModel.enemy_type == 25)
			{
				this.m_position -= new Vector3(1f, 0f, 1f);
			}
			else if (this.m_enemyModel.enemy_type == 26)
			{
				this.m_position += new Vector3(1f, 0f, 1f);
			}
			else if (enemyTarget)
			{
				this.m_position.y = enemyTarget.position.y;
			}
			if (transform)
			{
				base.Owner.SetVariableValue("m_rpg_target", this.m_position);
				base.Owner.SetVariableValue("m_rpg_target_index", instance.curIndex + 1);
				return TaskStatus.Success;
			}
			// Nothing is written to the tree on failure.
			return TaskStatus.Failure;
		}
	}
}
