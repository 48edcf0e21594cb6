/*
 * Picks a walk animation for the boss when the task starts. It compares the direction to the
 * shared aim target with the direction to the shared next waypoint and crossfades, over 0.2
 * seconds, into one of two animation names set on the task.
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
    public class ACBaojunWalk : Action
    {
        bool m_dir;
        SharedVector3 m_nextPoint;
        SharedTransform m_aimTarget;
        EnemyModel m_enemyModel;
        Vector3 dir1;
        Vector3 dir2;
        public string m_AnimName1;
        public string m_AnimName2;
        float angle;
        Animator m_animator;
        Quaternion m_origin;

        // Use this for initialization
        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
            m_nextPoint = Owner.GetVariable("m_nextTarget") as SharedVector3;
            m_aimTarget = Owner.GetVariable("m_aimTarget") as SharedTransform;
            m_animator = m_enemyModel.Animator;
            m_origin = m_enemyModel.Animator.transform.rotation;
        }

        public override void OnStart()
        {
            dir1 = m_aimTarget.Value.position - m_enemyModel.transform.position;
            dir2 = m_nextPoint.Value - m_enemyModel.transform.position;

            // The angle is signed around the world up axis. For example, with the target straight
            // along +z and the next point along +x, the angle is 90, so m_AnimName1 plays. A
            // result of zero or below plays m_AnimName2.
            angle = Vector3.SignedAngle(dir1, dir2, Vector3.up);

            if (angle > 0)
            {
                m_animator.CrossFade(m_AnimName1, 0.2f);
            }
            else
            {
                m_animator.CrossFade(m_AnimName2, 0.2f);
            }

            base.OnStart();
        }

    }
}
