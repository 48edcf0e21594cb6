/*
 * Prepares a robot for a fresh behaviour-tree run and sends it to a cover point. OnStart clears
 * the owner's target list and target dictionary. It also resets the ammo, grenade, RPG, timer and
 * state variables, sets the cover index to -1 and fills the dictionary with one point per attack
 * position. OnUpdate waits until the model is loaded. Then GetNextTarget uses GetOtherTarget to
 * choose a cover and publishes the resulting position to the tree, the global m_allNextTarget list
 * and the model.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Logger = LogSystem.Logger;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Robot")]
	public class AcRobotSetTarget : Action
	{
		/// <summary>
		/// Owner variable m_allTargetDic maps each computed cover position to a Blindage record
		/// holding its barrier name, layer and indices.
		/// </summary>
		private SharedDicVec3 m_dicVec3;

		private SharedVec3List m_allTarget;

		private SharedVec3List m_allNextTarget;

		/// <summary>
		/// Shared cover index. The value -1 means the robot holds no cover yet, and GetOtherTarget
		/// treats that as its first pick.
		/// </summary>
		private SharedInt m_currentCoverIndex;

		private int m_blindCount = 1;

		private int m_NextCoverIndex;

		private SharedBool m_spawn;

		private EnemyModel m_enemyModel;

		private object m_grenadeItem;

		private object m_rpgItem;

		private List<Vector3> newSel;

		/// <summary>
		/// Distance by which the standing point is pushed off each cover's centre along the cover's
		/// forward axis.
		/// </summary>
		private float m_back_distance = 0.8f;

		public override void OnAwake()
		{
			this.m_enemyModel = base.GetComponent<EnemyModel>();
		}

		public override void OnStart()
		{
			this.m_allNextTarget = GlobalVariables.Instance.GetVariable("m_allNextTarget")
				as SharedVec3List;
			this.m_allTarget = Owner.GetVariable("m_allTarget")
				as SharedVec3List;
			this.m_allTarget.Value.Clear();
			this.m_dicVec3 = Owner.GetVariable("m_allTargetDic")
				as SharedDicVec3;
			this.m_dicVec3.Value.Clear();
			this.m_currentCoverIndex = Owner.GetVariable("m_currentCoverIndex")
				as SharedInt;
			// Reset to -1 so that the first OnUpdate takes the initial-pick branch in
			// GetOtherTarget.
			this.m_currentCoverIndex.Value = -1;
			base.Owner.SetVariableValue("m_aiState", 0);
			// Both the current and the total bullet counts start at one full magazine.
			base.Owner.SetVariableValue("m_currentBulletCount", (int)((float)this.m_enemyModel.WeaponData.Weapon_magazine_size));
			base.Owner.SetVariableValue("m_totalBulletCount", (int)((float)this.m_enemyModel.WeaponData.Weapon_magazine_size));
			base.Owner.SetVariableValue("m_grenadeCount", (int)this.m_enemyModel.RobotData.m_grenadeCount);
			base.Owner.SetVariableValue("m_rpgCount", (int)this.m_enemyModel.RobotData.m_rpgCount);
			base.Owner.SetVariableValue("m_aiTime", 0f);
			base.Owner.SetVariableValue("m_cdTime", 0f);
			base.Owner.SetVariableValue("m_aniTime", 0f);
			base.Owner.SetVariableValue("m_spawn", true);
			base.Owner.SetVariableValue("m_rpging", false);
			base.Owner.SetVariableValue("m_grenadeing", false);
			base.Owner.SetVariableValue("m_running", false);
			base.Owner.SetVariableValue("m_reviving", false);
			base.Owner.SetVariableValue("m_dead", false);
			// Runs after the clears above, so m_allTarget is empty and the dictionary is rebuilt
			// from scratch.
			this.GetAllTarget();
		}

		public override TaskStatus OnUpdate()
		{
			// Until the model is loaded, no target is picked and the task fails.
			if (this.m_enemyModel.Loaded)
			{
				this.GetNextTarget();
				this.m_enemyModel.Animator.enabled = true;
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}

		private void GetAllTarget()
		{
			if (this.m_allTarget.Value.Count == 0)
			{
				string[] attack_pos = this.m_enemyModel.attack_pos;
				for (int i = 0; i < attack_pos.Length; i++)
				{
					// At the second-to-last attack position, m_lastTarget becomes the centre of
					// the previous cover. With five positions, i = 3 stores cover 2.
					if (i > 0 && i == attack_pos.Length - 2)
					{
						Vector3 coverCenterPointByIndex = CoversManager.Instance.GetCoverCenterPointByIndex(i - 1, this.m_enemyModel.RobotData.m_team);
						base.Owner.SetVariableValue("m_lastTarget", coverCenterPointByIndex);
					}
					string name = Base.StringUtility.SafeFormat("{0}{1}", "barrierAI_", attack_pos[i]);
					// Cover entries are read with the same index i as attack_pos, so the team's
					// cover list needs at least as many entries as there are attack positions.
					CoversManager.CoverPointEntry coverPointEntry = CoversManager.Instance.GetCoverList(this.m_enemyModel.RobotData.m_team)[i];
					for (int j = 0; j < this.m_blindCount; j++)
					{
						// Subtracting rotation * (back * 0.8) moves the point 0.8 forward in the
						// cover's frame. With no rotation, a centre at (0,0,0) gives (0,0,0.8).
						// The result does not depend on j.
						Vector3 value = coverPointEntry.centerPoint.pos - coverPointEntry.targetTransform.rotation * (Vector3.back * this.m_back_distance);
						Blindage value2;
						value2.name = name;
						value2.layer = coverPointEntry.targetTransform.gameObject.layer;
						value2.point = j;
						value2.blindage = i;
						this.m_dicVec3.Value.Add(value, value2);
					}
				}
			}
		}

		private void GetNextTarget()
		{
			this.GetOtherTarget();
			Vector3 zero = Vector3.zero;
			// An unchanged index means no neighbouring cover was chosen, so the robot keeps its
			// current position as its target.
			if (this.m_NextCoverIndex == this.m_currentCoverIndex.Value)
			{
				zero = this.m_enemyModel.transform.position;
			}
			else
			{
				this.m_currentCoverIndex.Value = this.m_NextCoverIndex;
				// Claims a sub-position on the new cover for this robot's ID, then shifts it by
				// the same forward offset used in GetAllTarget.
				zero = CoversManager.Instance.UseCoverSubPos(this.m_currentCoverIndex.Value
					, this.m_enemyModel.RobotData.m_team, this.m_enemyModel.ID, this.m_enemyModel);
				CoversManager.CoverPointEntry coverPointEntry = CoversManager.Instance.GetCoverList(this.m_enemyModel.RobotData.m_team)[this.m_currentCoverIndex.Value];
				zero -= coverPointEntry.targetTransform.rotation * (Vector3.back * this.m_back_distance);
				this.m_enemyModel.RobotData.m_nextPos = zero;
			}
			base.Owner.SetVariableValue("m_nextTarget", zero);
			// Removing before adding leaves a single copy of this position in the shared list,
			// placed at the end.
			this.m_allNextTarget.Value.Remove(zero);
			this.m_allNextTarget.Value.Add(zero);
			this.m_enemyModel.NextTarget = zero;
		}

		private void GetOtherTarget()
		{
			// The robot defaults to staying on its current cover, and the branches below move it
			// at most one step.
			this.m_NextCoverIndex = this.m_currentCoverIndex.Value;
			if (this.m_currentCoverIndex.Value == -1)
			{
				// A cover ID of "-1" means the scene gives no cover, so a random cover of the team
				// is used instead.
				if (this.m_enemyModel.SceneRun_CoverID == "-1")
				{
					this.m_NextCoverIndex = CoversManager.Instance.GetRandomCoverIndex(this.m_enemyModel.RobotData.m_team);
				}
				else
				{
					this.m_NextCoverIndex = int.Parse(this.m_enemyModel.SceneRun_CoverID);
				}
			}
			else
			{
				int value = this.m_currentCoverIndex.Value;
				int coverCount = CoversManager.Instance.GetCoverCount(this.m_enemyModel.RobotData.m_team);
				// When both neighbours have room, Range(0, 100) returns 0 to 99: values 50 to 99
				// step to +1 and 0 to 49 step to -1, an even split. If neither neighbour has room,
				// the index stays the same.
				if (CoversManager.Instance.IsNotFull(this.m_enemyModel.RobotData.m_team
					, value, 1) && CoversManager.Instance.IsNotFull(this.m_enemyModel.RobotData.m_team, value, -1))
				{
					int num = (UnityEngine.Random.Range(0, 100) >= 50) ? 1 : (-1);
					this.m_NextCoverIndex += num;
				}
				else if (CoversManager.Instance.IsNotFull(this.m_enemyModel.RobotData.m_team, value, 1))
				{
					this.m_NextCoverIndex += 1;
				}
				else if (CoversManager.Instance.IsNotFull(this.m_enemyModel.RobotData.m_team, value, -1))
				{
					this.m_NextCoverIndex -= 1;
				}
			}
		}
	}
}
