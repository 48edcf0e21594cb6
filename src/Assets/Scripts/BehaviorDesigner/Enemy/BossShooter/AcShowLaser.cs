/*
 * Behavior tree action that drives the boss shooter's laser and its fire effect, each switched on
 * by its own flag. When a flag is off, the matching Shooter method is called once, right away,
 * with -1. When it is on, the method is called m_ShowTime times, spaced m_DeltaTime apart through
 * TimerUtil, and each call passes m_ShowTime.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class AcShowLaser : Action
    {
        private EnemyModel m_enemyModel;

        [SerializeField]
        private bool m_IsShowLaser;

        [SerializeField]
        private bool m_IsShowEffect;

        [SerializeField]
        private float m_DeltaTime;

        [SerializeField]
        private int m_ShowTime = 1;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            if (m_IsShowLaser)
            {
                // With m_ShowTime 3 and m_DeltaTime 0.5 the calls are scheduled at 0, 0.5 and 1.0,
                // each passing 3; a value of zero or less schedules none.
                for(int i = 0; i < m_ShowTime; i++)
                {
                    TimerUtil.In((float)i * m_DeltaTime, () =>
                    {
                        m_enemyModel.Shooter.ShowLaser(m_ShowTime);
                    });
                }
            }
            else
            {
                m_enemyModel.Shooter.ShowLaser(-1);
            }

            if (m_IsShowEffect)
            {
                for (int i = 0; i < m_ShowTime; i++)
                {
                    TimerUtil.In((float)i * m_DeltaTime, () =>
                    {
                        m_enemyModel.Shooter.ShowFireEffect(m_ShowTime);
                    });
                }
            }
            else
            {
                m_enemyModel.Shooter.ShowFireEffect(-1);
            }
            return TaskStatus.Success;
        }
    }
}
