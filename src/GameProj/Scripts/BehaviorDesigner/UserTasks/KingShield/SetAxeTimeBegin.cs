/*
 * Action that arms the axe deadline only when m_axeTime is 0 or below, and fails otherwise so a
 * running timer is not overwritten. It fetches a target transform from GameModeManager and sets
 * the deadline to now plus the flight time at the skill's speed.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class SetAxeTimeBegin : Action
    {
        [SerializeField]
        float m_axeTime;
        [SerializeField]
        string m_skillId;
        [SerializeField]
        string m_param;
        [SerializeField]
        int m_head = 1;
        EnemyModel m_enemyModel; 
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            var sharedFloat = Owner.GetVariable("m_axeTime") as SharedFloat;
            if (sharedFloat.Value <= 0.0f)
            {
                Transform target = GameModeManager.Instance.GetEnemyTarget(m_head, m_enemyModel.enemy_type, EnemyModel.E_TEAM.None);
                float speed = m_enemyModel.GetSkillFloatValue(m_skillId, m_param);
                // Example: a distance of 20 units at speed 10 gives 2 s, so at Time.time 50 the
                // deadline becomes 52.
                float time = Vector3.Distance(m_enemyModel.transform.position, target.position) / speed;
                Owner.SetVariableValue("m_axeTime", Time.time + time);
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}
