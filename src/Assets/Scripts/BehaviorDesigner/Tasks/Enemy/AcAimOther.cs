/*
 * Behavior-tree action that picks an aim target once when it starts, then on each tick turns the
 * enemy toward that target, along with its weapon slot and muzzle-flash transforms when they
 * exist. OnAwake caches components and the tree's shared variables "m_aimTarget" and "m_r_aim",
 * then clears the target. OnStart calls ScanForTarget, which keeps the current target unless it is
 * null or its role data reports dead; otherwise it asks GameModeManager for a new target and
 * writes it back to the tree. For robot enemies, a missing target or one blocked from line of
 * sight sets a flag that makes OnUpdate return Failure instead of turning.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using System.Linq;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcAimOther : Action
    {
        /// <summary>
        /// Shared with the behavior tree as "m_aimTarget", so other tasks in the tree see the
        /// target chosen here.
        /// </summary>
        SharedTransform m_target;
        Transform m_head;
        Transform m_slot;
        Transform m_flashOwer;
        EnemyModel m_enemyModel;
        /// <summary>
        /// Horizontal aim offset read from the tree variable "m_r_aim". It is fetched only when the
        /// model has a laser owner, so m_slot and m_r_aim are either both set or both left null.
        /// </summary>
        SharedFloat m_r_aim;

        /// <summary>
        /// Role-data interface found on the target or one of its parents. IsTargetCannotAttack
        /// treats null as unattackable, which forces a rescan.
        /// </summary>
        RoleManager.IGetRoleData _roleData;

        /// <summary>
        /// Set by ScanForTarget; OnUpdate acts on it only for robot enemies.
        /// </summary>
        bool m_isTartgetNull = false;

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
            m_target = Owner.GetVariable("m_aimTarget") as SharedTransform;
            // Cleared at awake so the first ScanForTarget always requests a fresh target.
            m_target.Value = null;
        }

        public override void OnStart()
        {
            ScanForTarget();
        }

        public override TaskStatus OnUpdate()
        {
            if (m_isTartgetNull && EnemyModel.isRobot(m_enemyModel.enemy_type))
            {
                return TaskStatus.Failure;
            }

            TurnToTarget();
            return TaskStatus.Success;
        }

        void ScanForTarget()
        {
            // A target whose role data is missing or dead counts the same as no target.
            if (m_target.Value == null || IsTargetCannotAttack())
            {
                m_target.Value = GameModeManager.Instance.GetEnemyTarget(1, m_enemyModel.enemy_type,
                    m_enemyModel.RobotData.m_team);
                if (m_target.Value != null)
                {
                    // Searches the target's own components and those of every ancestor, taking the
                    // first that implements IGetRoleData.
                    _roleData = m_target.Value.gameObject.GetComponentsInParent<Component>().OfType<RoleManager.IGetRoleData>().FirstOrDefault();
                }

                if (EnemyModel.isRobot(m_enemyModel.enemy_type))
                {
                    if (m_target.Value == null || !TargetIsReachable(m_target.Value))
                    {
                        m_isTartgetNull = true;
                    }
                }

                Owner.SetVariableValue("m_aimTarget", m_target.Value);
            }
            else
            {
                // The flag is cleared only when an existing living target is kept.
                m_isTartgetNull = false;
            }
        }

        bool IsTargetCannotAttack()
        {
            return _roleData == null || _roleData.IsDead();
        }

        /// <summary>
        /// 敌方不进行射线检查
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        bool TargetIsReachable(Transform target)
        {
            if (!EnemyModel.isRobot(m_enemyModel.enemy_type))
            {
                return true;
            }

            float distance = Vector3.Distance(target.position, m_enemyModel.transform.position);
            // Only colliders on the Default layer can block the line of sight.
            int mask = (1 << Layers.Default);
            Vector3 pos = m_enemyModel.transform.position;
            // Casts from about head height, 1.6 units above the pivot, toward the target's pivot.
            // The length is the pivot-to-pivot distance, so anything on the Default layer within
            // that length makes the target unreachable.
            pos.y += 1.6f;//眼睛高度
            Vector3 direction = target.position - pos;
            if (Physics.Raycast(pos, direction, distance, mask))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        void TurnToTarget()
        {
            if (m_target.Value != null)
            {
                // Outside PvE the body looks at the target lowered by the head-to-pivot height
                // gap. With the head 1.7 above the pivot, it aims at target - (0, 1.7, 0), so the
                // facing matches the line from head to target.
                if (GlobalLevelData.Instance.IsPve())
                {
                    // In PvE both points are flattened to y = 0, so the enemy only yaws and never
                    // pitches.
                    Vector3 dest = new Vector3(m_target.Value.position.x, 0, m_target.Value.position.z);
                    Vector3 from = new Vector3(transform.position.x, 0, transform.position.z);
                    transform.rotation = Quaternion.LookRotation(dest - from, Vector3.up);
                }
                else  
                    transform.LookAt(m_target.Value.position + Vector3.down * Mathf.Abs(m_head.position.y - transform.position.y));
                if (m_slot)
                {
                    // The slot aims at a point shifted along world -x by m_r_aim, so 0.3 aims 0.3
                    // units to the world left of the target. The muzzle flash aims at the target
                    // itself.
                    m_slot.LookAt(m_target.Value.position + Vector3.left * m_r_aim.Value);
                    m_flashOwer.LookAt(m_target.Value.position);
                }
            }
        }
    }
}
