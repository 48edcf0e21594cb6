/*
 * Behavior tree action that switches the enemy's animator straight to the state named m_AnimName
 * with Animator.Play, without a blend, then returns the base task's update result.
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
    [TaskCategory("Enemy")]
    public class PlayAnimByName : Action
    {
        public string m_AnimName;
        EnemyModel m_enemyModel;
        Animator m_animator;

        // Use this for initialization
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            // Cached once in OnAwake from the EnemyModel on the same object.
            m_animator = m_enemyModel.Animator;
        }

        public override TaskStatus OnUpdate()
        {
            m_animator.Play(m_AnimName);

            return base.OnUpdate();
        }
    }
}
