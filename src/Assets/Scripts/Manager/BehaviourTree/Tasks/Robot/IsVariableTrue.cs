/*
 * Succeeds only when the tree variable named by m_variable is true, such as one written by
 * AcSetVariable. The name must resolve to a SharedBool because the result of the as-cast is used
 * directly.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Robot")]
	public class IsVariableTrue : Conditional
	{
		public string m_variable = string.Empty;

		public override TaskStatus OnUpdate()
		{
			SharedBool sharedBool = base.Owner.GetVariable(this.m_variable) as SharedBool;
			return (!sharedBool.Value) ? TaskStatus.Failure : TaskStatus.Success;
		}
	}
}
