/*
 * Builds standing points around each blindage for an enemy and sends the enemy to one of them.
 * OnStart sets up the NavMeshAgent, clears the owner's target list and dictionary, and resets the
 * state, bullet and timer variables. Once the model is loaded, OnUpdate creates three points per
 * blindage. It then picks a point of the first blindage that is not yet in the global
 * m_allNextTarget list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using LogSystem;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class SetAiAllTarget : Action
	{
		private SharedDicVec3 m_dicVec3;

		private SharedVec3List m_allTarget;

		private SharedVec3List m_allNextTarget;

		private List<Vector3> m_firstTargets;

		/// <summary>
		/// Number of points per blindage. The switch in GetAllTarget gives distinct offsets only
		/// for 0, 1 and 2.
		/// </summary>
		private int m_blindCount = 3;

		private NavMeshAgent m_agent;

		private EnemyModel m_enemyModel;

		private float m_back_distance = 1.5f;

		private float m_distance = 1.5f;

		public override void OnAwake()
		{
			this.m_enemyModel = base.GetComponent<EnemyModel>();
			this.m_agent = base.GetComponent<NavMeshAgent>();
		}

		public override void OnStart()
		{
			this.m_agent.speed = this.m_enemyModel.Enemy_speed;
			this.m_agent.radius = 0.1f;
			this.m_allNextTarget = GlobalVariables.Instance.GetVariable("m_allNextTarget")
				as SharedVec3List;
			this.m_allTarget = Owner.GetVariable("m_allTarget")
				as SharedVec3List;
			this.m_allTarget.Value.Clear();
			this.m_dicVec3 = Owner.GetVariable("m_allTargetDic")
				as SharedDicVec3;
			this.m_dicVec3.Value.Clear();
			base.Owner.SetVariableValue("m_aiState", 0);
			base.Owner.SetVariableValue("m_currentBulletCount", (int)((float)this.m_enemyModel.WeaponData.Weapon_magazine_size));
			base.Owner.SetVariableValue("m_aiTime", 0f);
			base.Owner.SetVariableValue("m_cdTime", 0f);
			base.Owner.SetVariableValue("m_aniTime", 0f);
		}

		public override TaskStatus OnUpdate()
		{
			if (this.m_enemyModel.Loaded)
			{
				this.GetAllTarget();
				this.GetNextTarget();
				this.m_enemyModel.Animator.enabled = true;
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}

		private void GetAllTarget()
		{
			this.m_firstTargets = new List<Vector3>();
			if (this.m_allTarget.Value.Count == 0)
			{
				string[] attack_pos = this.m_enemyModel.attack_pos;
				for (int i = 0; i < attack_pos.Length; i++)
				{
					if (i > 0 && i == attack_pos.Length - 2)
					{
						// Reads the last point added, which is the j = 2 point of the previous
						// blindage. With four attack positions, i = 2 stores blindage 1's
						// right-hand point.
						Vector3 vector = this.m_allTarget.Value[this.m_allTarget.Value.Count - 1];
						base.Owner.SetVariableValue("m_lastTarget", vector);
					}
					string text = string.Format("{0}{1}", "blindage_", attack_pos[i]);
					Transform transform = EnemyBornManager.Instance.Blindage.Find(text);
					for (int j = 0; j < this.m_blindCount; j++)
					{
						Vector3 offset;
						Vector3 targetPos;
						int num = j;
						// Worked case for a blindage at the origin with no rotation: j = 0 gives
						// (0,0,-0.7), j = 1 gives (-1.5,0,-1.5), and j = 2 gives (1.5,0,-1.5).
						// Only j = 0 ignores the blindage's rotation.
						switch (num)
						{
							case 0:
								offset = Vector3.zero;
								targetPos = transform.transform.position + Vector3.back * 0.7f;
								break;
							case 1:
								offset = Vector3.left * this.m_distance;
								targetPos = transform.transform.position + transform.transform.rotation * (Vector3.back * this.m_back_distance + offset);
								break;
							case 2:
								offset = Vector3.right * this.m_distance;
								targetPos = transform.transform.position + transform.transform.rotation * (Vector3.back * this.m_back_distance + offset);
								break;
							default:
								offset = Vector3.zero;
								targetPos = transform.transform.position;
								break;
						}
						if (transform == null)
						{
							LogSystem.Logger.Log("can not find " + text);
						}
						this.m_allTarget.Value.Add(targetPos);
						Blindage value;
						value.name = text;
						value.layer = transform.gameObject.layer;
						value.point = j;
						value.blindage = i;
						this.m_dicVec3.Value.Add(targetPos, value);
						// Points of the first attack position form the pool that GetNextTarget
						// draws from.
						if (i == 0)
						{
							this.m_firstTargets.Add(targetPos);
						}
					}
				}
			}
		}

		private void GetNextTarget()
		{
			// Nothing can be picked when no points were built.
			if (this.m_allTarget.Value.Count < 1)
			{
				return;
			}
			List<Vector3> otherTarget = this.GetOtherTarget();
			Vector3 value = Utility.RandomObject<Vector3>(otherTarget);
			// When every first-blindage point is already in the global list, the first target of
			// m_allTarget replaces the random pick.
			if (otherTarget.Count <= 0)
			{
				value = this.m_allTarget.Value[0];
			}
			base.Owner.SetVariableValue("m_nextTarget", value);
			// Removing before adding keeps one copy of this point in the shared list, so
			// GetOtherTarget in other instances leaves it out.
			this.m_allNextTarget.Value.Remove(value);
			this.m_allNextTarget.Value.Add(value);
			this.m_enemyModel.NextTarget = value;
		}

		private List<Vector3> GetOtherTarget()
		{
			// Copies m_firstTargets and strips every point already in the global list, leaving
			// only the unclaimed ones.
			List<Vector3> list = new List<Vector3>();
			foreach (Vector3 item in this.m_firstTargets)
			{
				list.Add(item);
			}
			foreach (Vector3 item2 in this.m_allNextTarget.Value)
			{
				list.Remove(item2);
			}
			return list;
		}
	}
}
