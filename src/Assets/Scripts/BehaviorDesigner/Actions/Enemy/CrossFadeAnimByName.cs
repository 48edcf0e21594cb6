/*
 * Behavior tree action that cross-fades the enemy's animator to the state named in m_AnimName over
 * m_TransitionTime, then returns the base task's update result.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;
using Random = UnityEngine.Random;
using System;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class CrossFadeAnimByName : Action
    {
        public string m_AnimName;
        public float m_TransitionTime;
        EnemyModel m_enemyModel;
        Animator m_animator;

        // Use this for initialization
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            // The animator is taken from EnemyModel once in OnAwake and reused on every update.
            m_animator = m_enemyModel.Animator;
        }

        public override TaskStatus OnUpdate()
        {
            m_animator.CrossFade(m_AnimName, m_TransitionTime);

            return base.OnUpdate();
        }
    }
}
