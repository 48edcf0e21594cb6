/*
 * Starts the cooldown of every skill listed in the owner's m_lskillIds. For each ID, m_skillCdTime
 * is rebuilt to hold Time.time plus the skill's value for m_param, so a value of 5 at time 20
 * gives 25. In Boss CLG levels with m_param2 set, m_skillcondition1 is rebuilt with each skill's
 * raw m_param2 value, with no time added. An empty skill list makes the task fail.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	internal class SetAllSkillCdBegin : Action
	{
		[SerializeField]
		private string m_param;

		[SerializeField]
		private string m_param2;

		private EnemyModel m_enemyModel;

		private SharedListStr m_skillIds;

		public override void OnStart()
		{
			// The model and skill list are fetched on every start rather than once on awake.
			this.m_enemyModel = base.GetComponent<EnemyModel>();
			this.m_skillIds = (base.Owner.GetVariable("m_lskillIds") as SharedListStr);
		}

		public override TaskStatus OnUpdate()
		{
			if (this.m_skillIds.Value.Count > 0)
			{
				SharedFloatDic sharedFloatDic = base.Owner.GetVariable("m_skillCdTime") as SharedFloatDic;
				sharedFloatDic.Value.Clear();
				for (int i = 0; i < this.m_skillIds.Value.Count; i++)
				{
					string skillId = this.m_skillIds.Value[i];
					float skillFloatValue = this.m_enemyModel.GetSkillFloatValue(skillId, this.m_param);
					sharedFloatDic.Value.Add(skillId, Time.time + skillFloatValue);
				}
				if (GlobalLevelData.Instance.IsBossCLG() && !string.IsNullOrEmpty(this.m_param2))
				{
					SharedFloatDic sharedFloatDic2 = base.Owner.GetVariable("m_skillcondition1") as SharedFloatDic;
					SharedFloatDic sharedFloatDic3 = base.Owner.GetVariable("m_skillcondition2") as SharedFloatDic;
					sharedFloatDic2.Value.Clear();
					for (int j = 0; j < this.m_skillIds.Value.Count; j++)
					{
						string skillId = this.m_skillIds.Value[j];
						float skillFloatValue2 = this.m_enemyModel.GetSkillFloatValue(skillId, this.m_param2);
						sharedFloatDic2.Value.Add(skillId, skillFloatValue2);
					}
				}
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
		}
	}
}
