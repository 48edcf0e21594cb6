/*
 * Behavior tree action that, on each update, turns the enemy's animator transform to face the
 * tree's shared m_aimTarget transform and succeeds.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossBaoJun")]
    public class ACBaojunLook : Action
    {
        SharedTransform m_aimTarget;
        EnemyModel m_enemyModel;
        Animator m_animator;

        // Use this for initialization
        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
            // The as-cast yields null if the tree has no SharedTransform variable named
            // m_aimTarget.
            m_aimTarget = Owner.GetVariable("m_aimTarget") as SharedTransform;
            m_animator = m_enemyModel.Animator;
        }

        public override TaskStatus OnUpdate()
        {
            m_animator.transform.LookAt(m_aimTarget.Value);

            return TaskStatus.Success;
        }
    }
}
