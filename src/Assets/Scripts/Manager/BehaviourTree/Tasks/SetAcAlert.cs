/*
 * Works as a one-shot latch on the m_alert tree variable. The first run sets it true and succeeds,
 * and later runs fail while it stays true.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class SetAcAlert : Action
	{
		public override TaskStatus OnUpdate()
		{
			TaskStatus result = TaskStatus.Success;
			SharedBool sharedBool = base.Owner.GetVariable("m_alert") as SharedBool;
			if (sharedBool.Value)
			{
				result = TaskStatus.Failure;
			}
			else
			{
				base.Owner.SetVariableValue("m_alert", true);
			}
			return result;
		}
	}
}
