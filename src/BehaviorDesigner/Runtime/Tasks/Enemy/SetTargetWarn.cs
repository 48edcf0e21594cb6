/*
 * Behaviour-tree action that makes sure the shared m_target vector is set, then shows a warning
 * effect where a short ray from the enemy's hit point meets a blocker. OnAwake caches the model,
 * the hit-point transform and the shared variable. Each OnUpdate fills m_target if it is still
 * zero, calls ShowWarn and succeeds.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	using System;

	using UnityEngine;


	[TaskCategory("Enemy/KingShield")]
	internal class SetTargetWarn : BehaviorDesigner.Runtime.Tasks.Action
	{
        EnemyModel m_enemyModel;
        Transform m_head;
        SharedVector3 m_target;
        public SetTargetWarn() : base()
        {
        }
        public override void OnAwake()
        {
            this.m_enemyModel = this.transform.GetComponent<EnemyModel>();
            this.m_head = this.m_enemyModel.HitPoint.transform;           
            this.m_target = base.Owner.GetVariable("m_target") as SharedVector3;
        }
        public override TaskStatus OnUpdate()
        {
            // A zero vector counts as no target yet. If GetEnemyTarget returns null the value
            // stays zero and the lookup repeats on the next tick.
            if (this.m_target.Value == Vector3.zero)
            {
                var target = GameModeManager.Instance.GetEnemyTarget(1, this.m_enemyModel.enemy_type, this.m_enemyModel.RobotData.m_team);
                if (target != null)
                {
                    base.Owner.SetVariableValue("m_target", target.position);
                }
            }
            this.ShowWarn();
            return TaskStatus.Success;
        }
        private void ShowWarn()
        {
            // The direction runs from the head toward the transform's own origin. The ray is 10
            // units long and tests only the EnemyBlockers mask.
            var currentToTarget = (this.transform.position - this.m_head.position);
            var ray = new Ray(this.m_head.position, currentToTarget.normalized);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 10.0f, Layers.Mask.EnemyBlockers))
            {
                Vector3 warnPos = hit.point;
                Transform target = GameModeManager.Instance.GetEnemyTarget(3, this.m_enemyModel.enemy_type, this.m_enemyModel.RobotData.m_team);
                PlayEffectView.Play("warn", 2f, warnPos, target);
                // RunDir -1 sends AxeRight and 1 sends AxeLeft; any other value sends no guide
                // event.
                switch (CoversManager.Instance.RunDir)
                {
                    case -1:
                        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "AxeRight", string.Empty);
                        break;
                    case 1:
                        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "AxeLeft", string.Empty);
                        break;
                }
            }
        }
	}
}
