/*
 * Starts the attack cooldown. If shared "m_cdTime" is zero or below, it is set to now plus a
 * random gap drawn between the model's gap limits and the task succeeds; otherwise it fails.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;

    [TaskCategory("Enemy")]

    public class SetCdTimeBegin : Action
    {
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus taskstatus;
            SharedFloat sharedFloat = Owner.GetVariable("m_cdTime") as SharedFloat;
            if (sharedFloat.Value <= 0f)
            {
                // The gap is clamped to the range 1 to 30 seconds: a roll of 0.4 becomes 1, a roll
                // of 45 becomes 30, and 12 stays 12.
                float num = Mathf.Max(UnityEngine.Random.Range(m_enemyModel.gap_lowerlimit, m_enemyModel.gap_upperlimit), 1);
                num = Mathf.Min(num, 30f);
                Owner.SetVariableValue("m_cdTime", Time.time + num);
                taskstatus = TaskStatus.Success;
            }
            else
            {
                taskstatus = TaskStatus.Failure;
            }
            return taskstatus;
        }

        private EnemyModel m_enemyModel;

    }
}
