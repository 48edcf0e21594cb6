/*
 * Behavior tree action that halts pathfinding by disabling the enemy's NavMeshAgent and reports
 * Success; MoveToPointByType turns the agent back on when it moves.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcStop : Action
    {

        UnityEngine.NavMeshAgent m_agent;


        public override void OnAwake()
        {
            m_agent = GetComponent<UnityEngine.NavMeshAgent>();
        }


        public override TaskStatus OnUpdate()
        {

            m_agent.enabled = false;

            return TaskStatus.Success;
        }

    }
}
