/*
 * Behavior tree action that, on each update, creates the effect with ID m_effectID on this
 * object's transform. It does so through the one CommomEffect made on awake, then shows or hides
 * the effect by m_IsShow, passing 0 as the second argument.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class ShowEffect : Action
    {
        private CommomEffect m_effect;

        [SerializeField]
        public bool m_IsShow;

        [SerializeField]
        public SharedInt m_effectID;

        public override void OnAwake()
        {
            m_effect = new CommomEffect();
        }

        public override TaskStatus OnUpdate()
        {
            m_effect.CreateEffect(transform, m_effectID.Value);
            m_effect.ShowEffect(m_IsShow, 0f);

            return TaskStatus.Success;
        }

    }
}
