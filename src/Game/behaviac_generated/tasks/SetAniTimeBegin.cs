/*
 * Arms an animation timer for the behaviour tree. When shared "m_aniTime" is zero or below, it is
 * set to a deadline and the task succeeds; a positive value means a deadline is already pending,
 * so the task fails.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;

    [TaskCategory("Enemy")]
    public class SetAniTimeBegin : Action
    {
		[SerializeField]
        private float m_aniTime;
        public override TaskStatus OnUpdate()
        {
            TaskStatus taskstatus;
            SharedFloat sharedFloat = Owner.GetVariable("m_aniTime") as SharedFloat;
            if (sharedFloat.Value <= 0f)
            {
                float t1 = m_aniTime;
                // This stores a clock time, not a duration: Time.time 12 plus m_aniTime 2 stores
                // 14.
                Owner.SetVariableValue("m_aniTime", Time.time + t1);
                taskstatus = TaskStatus.Success;
            }
            else
            {
                taskstatus = TaskStatus.Failure;
            }
            return taskstatus;
        }
    }
}
