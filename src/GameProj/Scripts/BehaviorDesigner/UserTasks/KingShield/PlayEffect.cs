/*
 * Action that plays a named effect, either attached to the boss through EffectOnBoss or, when
 * m_bWorld is set, in world space at the boss position after m_delayPlay seconds. It always
 * returns Success at once.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class PlayEffect : Action
    {
        [SerializeField]
        string m_effectName;
        [SerializeField]
        float m_destroy;
        [SerializeField]
        bool m_bWorld;
        [SerializeField]
        float m_delayPlay;

        EffectOnBoss m_king;
        public override void OnStart()
        {
            m_king = GetComponent<EffectOnBoss>();
        }

        public override TaskStatus OnUpdate()
        {
            if (m_bWorld)
            {
                // The delay applies only to world effects, and position and rotation are read when
                // the timer fires rather than now.
                TimerUtil.In(m_delayPlay, Play);
            }
            else
            {
                m_king.PlayEffect(m_effectName, m_destroy);
            }
            return TaskStatus.Success;
        }

        private void Play()
        {
            Vector3 v3 = transform.eulerAngles;
            // The x rotation is zeroed, keeping the boss's heading and roll so the effect stays
            // level.
            Vector3 face = new Vector3(0, v3.y, v3.z);
            Quaternion rot = Quaternion.Euler(face);
            PlayEffectView.Play(m_effectName, m_destroy, transform.position, rot, null);
        }
    }
}
