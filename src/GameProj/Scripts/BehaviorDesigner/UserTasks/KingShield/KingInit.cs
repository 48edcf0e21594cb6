/*
 * Action that prepares the boss. It caches the model and NavMeshAgent on awake, and sets the
 * agent's speed and a small radius on each start. It fails on every update until the model reports
 * Loaded, then initialises the boss health bar with the model's HP and name and enables the
 * Animator.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class KingInit : Action
    {
        NavMeshAgent m_agent;
        EnemyModel m_enemyModel;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_agent = GetComponent<NavMeshAgent>();         
        }

        public override void OnStart()
        {
            m_agent.speed = m_enemyModel.Enemy_speed;
            m_agent.radius = 0.1f;
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus result = TaskStatus.Failure;
            if (m_enemyModel.Loaded)
            {
                BattleUIManager.Instance.BossUIMgr.KingBlood.Init(m_enemyModel.enemy_HP, m_enemyModel.enemy_name);
                m_enemyModel.Animator.enabled = true;
                result = TaskStatus.Success;
            }

            return result;
        }
    }
}
