/*
 * Compares one shared integer against another, which can be scaled by a percentage, and succeeds
 * or fails depending on the direction requested.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Robot")]
	public class CompareSharedAmount : Conditional
	{
		public SharedInt variable;

		public SharedInt compareTo;

		public SharedFloat percent;

		public SharedBool isLarger;

		private EnemyModel m_enemyModel;

		public override void OnAwake()
		{
			this.m_enemyModel = base.GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
			// With isLarger set, success means strictly greater than the threshold. Otherwise
			// success means less than or equal, so the two modes split every value between them.
			if (isLarger.Value)
			{
				// A zero percent selects the raw comparison. For example, compareTo 100, percent
				// 0.5 and variable 60 compare 60 against 50, so this branch succeeds.
				if (percent.Value != 0f)
				{
					return (variable.Value <= (float)compareTo.Value * percent.Value) ? TaskStatus.Failure : TaskStatus.Success;
				}
				return (variable.Value <= compareTo.Value) ? TaskStatus.Failure : TaskStatus.Success;
			}
			if (percent.Value != 0f)
			{
				return (variable.Value > (float)compareTo.Value * percent.Value) ? TaskStatus.Failure : TaskStatus.Success;
			}
			return (variable.Value > compareTo.Value) ? TaskStatus.Failure : TaskStatus.Success;
		}

		/// <summary>
		/// Resetting percent to 0 returns the task to the unscaled comparison.
		/// </summary>
		public override void OnReset()
		{
			variable = 0;
			compareTo = 0;
			percent = 0f;
			isLarger = false;
		}
	}
}
