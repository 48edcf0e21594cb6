/*
 * Behavior tree action in the BossShooter category that does no work on awake or update and always
 * reports Success.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class AcAimTime : Action
    {
        public override void OnAwake()
        {

        }

        public override TaskStatus OnUpdate()
        {
        	return TaskStatus.Success;
        }

    }
}
