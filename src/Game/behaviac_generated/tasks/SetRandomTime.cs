/*
 * Sets the shared "m_TimeCount" deadline and succeeds when the value is zero or below. Otherwise a
 * deadline is still pending and the task fails.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;

    [TaskCategory("Enemy")]
    public class SetRandomTime : Action
    {
        [SerializeField]
        private float m_time=0;

        [SerializeField]
        private float m_lowTime=0;

        [SerializeField]
        private float m_upperTime=0;
        public override void OnAwake()
        {
           
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus taskstatus;
            SharedFloat sharedFloat = Owner.GetVariable("m_TimeCount") as SharedFloat;
            if (sharedFloat.Value <= 0f)
            {
                // A random delay is used only when both bounds are positive. For example, low 1
                // with upper 0 falls back to the fixed m_time, and with all-zero defaults the
                // deadline equals the current time.
                if (m_lowTime > 0f && m_upperTime > 0f)
                {
                    // The float overload of UnityEngine.Random.Range returns a value between the
                    // two bounds, both inclusive.
                    float num = UnityEngine.Random.Range(m_lowTime, m_upperTime);
                    Owner.SetVariableValue("m_TimeCount", Time.time + num);
                }
                else
                {
                    float time = m_time;
                    Owner.SetVariableValue("m_TimeCount", Time.time + time);
                }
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
