/*
 * Behavior-tree action that picks the nearest enemy target when it starts and then turns the owner
 * toward that target on every update. The chosen transform is published as the shared m_aimTarget,
 * and its position, raised 0.1 units, is published as m_AimTargetV; ACWarnningUI reads the latter.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using DG.Tweening;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
    public class AcAimRandom : Action
    {
        Vector3 m_targetPos = Vector3.zero;
        Transform m_head;
        Transform m_slot;
        Transform m_flashOwer;

        EnemyModel m_enemyModel; 
        SharedTransform m_target;
        SharedFloat m_r_aim;
        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
            m_head = m_enemyModel.HitPoint.transform;
            if(m_enemyModel.LaserOwner)
            {
                m_slot = m_enemyModel.LaserOwner.transform;
                m_flashOwer= m_enemyModel.MuzzleFlashOwer.transform;
                m_r_aim = Owner.GetVariable("m_r_aim") as SharedFloat;
            }
            m_target = Owner.GetVariable("m_aimTarget") as SharedTransform;
        }
        public override void OnStart()
        {
            ScanForTarget();
        }

        public override TaskStatus OnUpdate()
        {
            TurnToTarget();
            TaskStatus sta = TaskStatus.Success;
            return sta;
        }
  
        void ScanForTarget()
        {
            Transform target = GameModeManager.Instance.GetEnemyTarget((int)TARGET_TYPE.NEAREST, m_enemyModel.enemy_type, EnemyModel.E_TEAM.None);
            Transform obj = target;
            Transform aimTarget = obj;
            m_target.Value = aimTarget;
            // m_AimTargetV is a snapshot taken at start and does not follow the target, while
            // m_aimTarget keeps the live transform.
            Owner.SetVariableValue("m_AimTargetV", aimTarget.position + new Vector3(0, 0.1f, 0));
            Owner.SetVariableValue("m_aimTarget", obj);
        }

        void TurnToTarget()
        {
            if (m_target != null)
            {       
                m_targetPos = m_target.Value.position;
                // Using the owner's own height keeps the rotation level. For example, a target at
                // (3, 0, 5) and an owner at y 2 give a look point of (3, 2, 5).
                m_targetPos.y = transform.position.y;
                // A new 0.5-second tween starts on every update, so the facing keeps tracking a
                // moving target.
                transform.DOLookAt(m_targetPos, 0.5f, AxisConstraint.None);
            }
        }
    }
}
