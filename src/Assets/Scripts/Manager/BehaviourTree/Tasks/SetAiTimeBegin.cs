/*
 * Starts an AI timer by storing a deadline in the owner's m_aiTime variable. The task succeeds
 * only when that variable is zero or below, and fails while a deadline is already set.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class SetAiTimeBegin : Action
	{
		[SerializeField]
		public float m_aiTime;

		[SerializeField]
		private string m_lowtime;

		[SerializeField]
		private string m_uppertime;

		private EnemyModel m_enemyModel;

		public override void OnAwake()
		{
			this.m_enemyModel = base.GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
			SharedFloat sharedFloat = base.Owner.GetVariable("m_aiTime") as SharedFloat;
			TaskStatus result;
			if (sharedFloat.Value <= 0f)
			{
				// When m_lowtime is set, the duration is random between the model's values for
				// m_lowtime and m_uppertime: values 2 and 4 at Time.time 10 give a deadline from
				// 12 to 14. Otherwise, the serialized m_aiTime field is used as a fixed duration.
				if (this.m_lowtime != null && !this.m_lowtime.Equals(string.Empty))
				{
					float aiFloatValue = this.m_enemyModel.GetAiFloatValue(this.m_lowtime);
					float aiFloatValue2 = this.m_enemyModel.GetAiFloatValue(this.m_uppertime);
					float aiTime = UnityEngine.Random.Range(aiFloatValue, aiFloatValue2);
					base.Owner.SetVariableValue("m_aiTime", Time.time + aiTime);
				}
				else
				{
					float aiTime = this.m_aiTime;
					base.Owner.SetVariableValue("m_aiTime", Time.time + aiTime);
				}
				result = TaskStatus.Success;
			}
			else
			{
				result = TaskStatus.Failure;
			}
			return result;
		}
	}
}
