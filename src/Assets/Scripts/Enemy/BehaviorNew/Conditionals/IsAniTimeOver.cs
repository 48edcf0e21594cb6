/*
 * Succeeds when Time.time passes the deadline in m_aniTime and then sets that variable to 0.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class IsAniTimeOver : Conditional 
	{
		public override TaskStatus OnUpdate()
		{
            TaskStatus ret;

            SharedFloat aiTime = Owner.GetVariable("m_aniTime") as SharedFloat;

            if (Time.time > aiTime.Value)
            {
                // After this reset, later checks keep succeeding until another task stores a
                // future time.
                Owner.SetVariableValue("m_aniTime", 0.0f);
                ret = TaskStatus.Success;
            }
            else
            {
                ret = TaskStatus.Failure;
            }

            return ret;
		}
	}
}
