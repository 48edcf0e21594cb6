/*
 * Behavior Designer action that picks an aim target once when the task starts, then on each update
 * plays the standing-aim animation and turns the robot toward that target. The target is chosen in
 * OnStart and shared through the tree's m_aimTarget variable. OnAwake must run first because it
 * resolves the shared variables. Robots with a laser slot also point that slot at the target with
 * a random sideways jitter, and point the muzzle flash straight at it. The task returns Success
 * after a single update.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Robot")]
    public class AcRobotAim : BehaviorDesigner.Runtime.Tasks.Action
    {
        EnemyModel m_enemyModel;
        SharedTransform m_target;
        Animator m_animator;

        Transform m_head;
        Transform m_slot;
        Transform m_flashOwer;
        SharedFloat m_r_aim;

        public AcRobotAim() : base()
        {
        }
        public override void OnAwake()
        {
            this.m_enemyModel = base.GetComponent<EnemyModel>();
            this.m_animator = this.m_enemyModel.Animator;
            this.m_head = this.m_enemyModel.HitPoint.transform;
            // Robots without a LaserOwner leave m_slot and m_r_aim unset, so TurnToTarget gates on
            // m_slot before reading m_r_aim.
            if (m_enemyModel.LaserOwner)
            {
                this.m_slot = this.m_enemyModel.LaserOwner.transform;
                this.m_flashOwer = this.m_enemyModel.MuzzleFlashOwer.transform;

                this.m_r_aim = base.Owner.GetVariable("m_r_aim") as SharedFloat;
            }
            this.m_target = base.Owner.GetVariable("m_aimTarget") as SharedTransform;
        }
        public override void OnStart()
        {
            this.ScanForTarget();
        }
        public override TaskStatus OnUpdate()
        {
            // Stores a new offset between -0.3 and 0.3 before TurnToTarget reads it back through
            // m_r_aim.
            base.Owner.SetVariableValue("m_r_aim", UnityEngine.Random.Range(-0.3f, 0.3f));
            this.PlayAim();
            this.TurnToTarget();
            TaskStatus result = TaskStatus.Success;
            return result;
        }
        private void PlayAim()
        {
            vp_TargetEvent<int>.Send(m_enemyModel.m_namep, EventName.RPGANDGRENDALERT, 29, vp_TargetEventOptions.DontRequireReceiver);
            m_animator.CrossFade("BaseLayer.StandingAim", 0.1f);
        }
        private void ScanForTarget()
        {
            m_target.Value = GameModeManager.Instance.GetEnemyTarget(1, this.m_enemyModel.enemy_type, this.m_enemyModel.RobotData.m_team);
            // When GetBoxHp is true, the scene box replaces the enemy target.
            if (SaveManager.Instance.GetBoxHp())
            {
                m_target.Value = SceneItemManager.Instance.BoxObj;
            }
            base.Owner.SetVariableValue("m_aimTarget", m_target.Value);
        }
        private void TurnToTarget()
        {
            if (m_target.Value != null)
            {
                // Zeroing y keeps the body upright with yaw only: target (3,5,4) from (0,0,0)
                // looks along (3,0,4).
                Vector3 targetFlat = new Vector3(m_target.Value.position.x, 0, m_target.Value.position.z);
                Vector3 flat = new Vector3(transform.position.x, 0, transform.position.z);
                transform.rotation = Quaternion.LookRotation((targetFlat - flat), Vector3.up);
                if (m_slot)
                {
                    // An offset of 0.2 aims 0.2 units toward world -x of the target, while the
                    // flash aims exactly.
                    m_slot.LookAt(m_target.Value.position + (Vector3.left * m_r_aim.Value));
                    m_flashOwer.LookAt(m_target.Value.position);
                }
            }
        }
    }
}
