/*
 * Draws an m_aiRandom value in the 0 to 1 range once and keeps it until something zeroes it again,
 * as SetAiState does.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Robot")]
	public class SetAiRandomZero : Action
	{
		private SharedFloat m_aiRandom;

		public override void OnAwake()
		{
			this.m_aiRandom = (base.Owner.GetVariable("m_aiRandom") as SharedFloat);
			// Zeroing the value at awake makes the first update draw a fresh number.
			base.Owner.SetVariableValue("m_aiRandom", 0f);
		}

		public override TaskStatus OnUpdate()
		{
			if (this.m_aiRandom.Value == 0f)
			{
				float num = UnityEngine.Random.Range(0f, 1f);
				base.Owner.SetVariableValue("m_aiRandom", num);
			}
			return TaskStatus.Success;
		}
	}
}
