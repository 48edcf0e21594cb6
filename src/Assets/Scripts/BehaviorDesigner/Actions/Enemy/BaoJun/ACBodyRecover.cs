/*
 * Behavior tree action that points the enemy's animator transform at the tree's shared m_aimTarget
 * on each update and reports Success in that same tick.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;
using Random = UnityEngine.Random;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossBaoJun")]

    public class ACBodyRecover : Action
    {
        EnemyModel m_enemyModel;
        Animator m_animator;
        SharedTransform m_aimTarget;

        // Use this for initialization
        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
            // The Animator is read from EnemyModel once in OnAwake, so the model must already
            // expose it when the tree wakes.
            m_animator = m_enemyModel.Animator;
            m_aimTarget = Owner.GetVariable("m_aimTarget") as SharedTransform;
        }

        public override TaskStatus OnUpdate()
        {
            m_animator.transform.LookAt(m_aimTarget.Value);

            return TaskStatus.Success;
        }

    }
}
