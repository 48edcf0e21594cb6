/*
 * Throws one grenade from a robot's right hand at the position stored in the tree variable
 * m_rpg_target. OnStart spawns the grenade at the hand and initialises it. OnUpdate reads the
 * target and plays the throw animation. When a target is set, it also spends one grenade and
 * launches it. The task reports Success on every update.
 */
using System;
using System.Linq;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Robot")]
	public class AcRobotThrowGrenade : Action
	{
		private Animator m_animator;

		private Vector3 m_target = Vector3.zero;

		private EnemyModel m_enemyModel;

		private Transform m_rhand;

		private Grenades m_gren;

		private SharedInt m_index;

		public override void OnAwake()
		{
			this.m_enemyModel = base.GetComponent<EnemyModel>();
			this.m_animator = this.m_enemyModel.Animator;
			this.m_rhand = this.m_enemyModel.Rhand.transform;
		}

		public override void OnStart()
		{
			GameObject obj = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYGRENADE, this.m_rhand.position, Quaternion.Euler(0f, 0f, 0f));
			this.m_gren = obj.GetComponent<Grenades>();
			Robot.IRobotData robotData = this.m_enemyModel.gameObject.GetComponents<Component>()
				.OfType<Robot.IRobotData>().FirstOrDefault<Robot.IRobotData>();
			// Enemy-team robots in PvP deal EnemyExplosion damage. Every other case, including all
			// non-PvP levels, uses PartnerExplosion. Both branches pass the first entry of
			// m_items.
			if (GlobalLevelData.Instance.IsPvp() && this.m_enemyModel.RobotData.m_team == EnemyModel.E_TEAM.Enemy)
			{
				this.m_gren.initGrenades(this.m_rhand.gameObject, DamageInfo.DamageType.EnemyExplosion, this.m_enemyModel.RobotData.m_items[0], this.m_enemyModel.AttackSource);
			}
			else
			{
				this.m_gren.initGrenades(this.m_rhand.gameObject, DamageInfo.DamageType.PartnerExplosion, this.m_enemyModel.RobotData.m_items[0], this.m_enemyModel.AttackSource);
			}
		}

		public override TaskStatus OnUpdate()
		{
			this.ScanForTarget();
			this.DoAttack();
			return TaskStatus.Success;
		}

		private void ScanForTarget()
		{
			this.m_target = (base.Owner.GetVariable("m_rpg_target") as SharedVector3).Value;
		}

		private void DoAttack()
		{
			// The animation plays even when there is no target.
			this.m_animator.CrossFade("BaseLayer.FireGrenade", 0.1f);
			// Vector3.zero stands for no target, and in that case no grenade is counted or thrown.
			if (this.m_target != Vector3.zero)
			{
				SharedInt sharedInt = base.Owner.GetVariable("m_grenadeCount") as SharedInt;
				// The count is lowered both in the tree variable and on RobotData so the two stay
				// in step.
				base.Owner.SetVariableValue("m_grenadeCount", sharedInt.Value - 1);
				RobotData robotData = this.m_enemyModel.RobotData;
				robotData.m_grenadeCount -= 1;
				if (FunctionSwitch.m_isDebug)
				{
					// When the debug switch is on, type 29 robots refresh the PvE debug view and
					// all others refresh the PvP one.
					if (this.m_enemyModel.enemy_type == 29)
					{
						vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, this.m_enemyModel.RobotData);
					}
					else
					{
						vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, this.m_enemyModel.RobotData);
					}
				}
				this.m_gren.ThrowGrenades(this.m_target);
				this.m_index = (base.Owner.GetVariable("m_rpg_target_index") as SharedInt);
			}
		}
	}
}
