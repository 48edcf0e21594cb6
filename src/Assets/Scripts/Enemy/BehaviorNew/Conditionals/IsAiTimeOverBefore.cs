/*
 * Succeeds once game time passes a stored deadline minus a lead of `before` seconds. The deadline
 * is read from the tree variable named by m_times, which defaults to m_aiTime.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class IsAiTimeOverBefore : Conditional
    {
        [SerializeField]
        private float before = 0.0f;

        [SerializeField]
        private string m_times;

        public override void OnAwake()
        {
            // Both null and empty fall back to the default variable name.
            if (null == m_times || m_times == string.Empty)
                m_times = "m_aiTime";
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus ret;

            SharedFloat aiTime = Owner.GetVariable(m_times) as SharedFloat;
            // A deadline of 0 or below counts as unset and always fails. For example, deadline 20
            // with before 2 succeeds once Time.time exceeds 18.
            if (aiTime.Value > 0 && Time.time > aiTime.Value - before)
            {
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
