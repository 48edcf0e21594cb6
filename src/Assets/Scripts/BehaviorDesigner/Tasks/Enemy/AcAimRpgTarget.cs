/*
 * Behavior-tree action that, on every tick, reads a world point from the tree variable
 * "m_rpg_target" and turns the enemy toward it. When a laser owner exists, the weapon slot and
 * muzzle-flash transforms turn as well. It returns Success on every update, and a zero vector
 * counts as no target, so nothing rotates.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcAimRpgTarget : Action
    {
        Vector3 m_target;
        Transform m_head;
        Transform m_slot;
        Transform m_flashOwer;
        EnemyModel m_enemyModel;
        SharedFloat m_r_aim;

        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
            m_head = m_enemyModel.HitPoint.transform;
            if (m_enemyModel.LaserOwner)
            {
                m_slot = m_enemyModel.LaserOwner.transform;
                m_flashOwer = m_enemyModel.MuzzleFlashOwer.transform;
                m_r_aim = Owner.GetVariable("m_r_aim") as SharedFloat;
            }
        }

        public override TaskStatus OnUpdate()
        {
            ScanForTarget();
            TurnToTarget();
            return TaskStatus.Success;
        }

        void ScanForTarget()
        {
            // Re-read on every update, so a change to the shared variable takes effect on the next
            // tick.
            m_target = ((SharedVector3)Owner.GetVariable("m_rpg_target")).Value;
        }
        void TurnToTarget()
        {
            if (m_target != Vector3.zero)
            {
                // Lowering the point by the head-to-pivot height makes the body's facing match the
                // line from head to target.
                transform.LookAt(m_target + Vector3.down * Mathf.Abs(m_head.position.y - transform.position.y));
                if (m_slot)
                {
                    m_slot.LookAt(m_target + Vector3.left * m_r_aim.Value);
                    // The slot is offset sideways by m_r_aim while the muzzle flash aims straight
                    // at the point.
                    m_flashOwer.LookAt(m_target);
                }
            }
        }
    }
}
