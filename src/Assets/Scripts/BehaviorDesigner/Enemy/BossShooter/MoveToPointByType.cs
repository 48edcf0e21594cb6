/*
 * Behavior tree action that moves the boss to the point in the tree variable m_nextTarget. T_Flash
 * teleports it there; T_Move, and any other value, walks it there with the NavMeshAgent. Each
 * update first makes sure the agent is enabled, and the task reports Success right after issuing
 * the move, without waiting for arrival.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class MoveToPointByType : Action
    {
        public enum MoveType
        {
            T_Flash = 0,
            T_Move = 1,
        };


        UnityEngine.NavMeshAgent m_agent;
        EnemyModel m_enemyModel;

        private SharedVector3 m_nextPoint;

        [SerializeField]
        public MoveType m_moveType;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_agent = GetComponent<UnityEngine.NavMeshAgent>();
        }

        public override TaskStatus OnUpdate()
        {

            if(!m_agent.isActiveAndEnabled)
            {
                m_agent.enabled = true;
            }

            switch (m_moveType)
            {
                case MoveType.T_Flash:

                    m_nextPoint = Owner.GetVariable("m_nextTarget") as SharedVector3;
                    m_enemyModel.transform.position = m_nextPoint.Value;

                    // The agent is enabled just long enough to set its destination at the new
                    // position and then disabled again, so after a flash the agent stays off until
                    // a later move enables it.
                    m_agent.enabled = true;

                    m_agent.SetDestination(m_nextPoint.Value);

                    m_agent.enabled = false;

                    break;

                case MoveType.T_Move:

                default:

                    //设置速度
                    m_agent.speed = m_enemyModel.Enemy_speed;

                    //开启寻路
                    m_agent.enabled = true;
                    // 修改移动方向
                    m_nextPoint = Owner.GetVariable("m_nextTarget") as SharedVector3;
                    m_agent.SetDestination(m_nextPoint.Value);

                    break;
            }

            
            return TaskStatus.Success;
        }

    }
}
