/*
 * Behavior tree action in the BossShooter category whose update only reports Success.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class AcShowWeapon : Action
    {
        [SerializeField]
        public bool m_IsShowGun;
        

        public override TaskStatus OnUpdate()
        {

            return TaskStatus.Success;
        }

    }
}
