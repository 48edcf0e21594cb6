/*
 * Starts a reload wait on the shared "m_aiTime" timer. When the timer is zero or below, it is set
 * to now plus the weapon's reload speed and the task succeeds; a pending timer makes the task
 * fail.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;

    [TaskCategory("Enemy")]

    public class SetChangeBulletTime : Action
    {
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus taskstatus;
            SharedFloat sharedFloat = Owner.GetVariable("m_aiTime") as SharedFloat;
            if (sharedFloat.Value <= 0f)
            {
                // Weapon_reload_speed is used as a duration in seconds, so a value of 2 at
                // Time.time 10 stores 12.
                float t = m_enemyModel.WeaponData.Weapon_reload_speed;
                Owner.SetVariableValue("m_aiTime", Time.time +t);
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
