/*
 * Behavior tree action that, after a set delay, broadcasts SHOW_ZOMBIE_ATTACK with the enemy's
 * model, a hand index and true.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime;
using System;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/ZombieShield")]
    class SetZombieAttack : Action
    {
        private EnemyModel m_enemyModel;

        [SerializeField]
        Hand m_hand;
        [SerializeField]
        float m_delay;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            // Returns Success at once, and DoTask runs later through TimerUtil, so the tree moves
            // on before the event is sent.
            TimerUtil.In(this.m_delay, new TimerUtil.Callback(this.DoTask));

            return TaskStatus.Success;
        }

        void DoTask()
        {
            vp_GlobalEvent<EnemyModel, int, bool>.Send(EventName.SHOW_ZOMBIE_ATTACK, m_enemyModel, (int)m_hand, true);
        }


        /// <summary>
        /// Cast to int for the event: None 0, RightHand 1, LeftHand 2, Max 3.
        /// </summary>
        enum Hand
        {
            None,
            RightHand,
            LeftHand,
            Max,
        }
    }
}
