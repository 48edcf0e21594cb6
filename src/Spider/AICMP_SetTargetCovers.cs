/*
 * Writes the position of the team's cover target into shared "SetTheCover", which the spider move
 * and grenade tasks read. Each start also sends a guide-system event.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
    using System;
    using BehaviorDesigner.Runtime.Tasks;
    using UnityEngine;

    [TaskCategory("Enemy/Spider")]
    class AICMP_SetTargetCovers : Action
    {

        EnemyModel model;
        public override void OnAwake()
        {
            base.OnAwake();
            model = GetComponent<EnemyModel>();
        }
        public override void OnStart()
        {
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ShieldBossAxe", string.Empty);
        }

        public override TaskStatus OnUpdate()
        {
            // The cover is chosen by the model's robot team.
            Transform target = GameModeManager.Instance.GetCoverTagert(model.RobotData.m_team);
            Owner.SetVariableValue("SetTheCover", target.position);
            return TaskStatus.Success;
        }
    }
}
