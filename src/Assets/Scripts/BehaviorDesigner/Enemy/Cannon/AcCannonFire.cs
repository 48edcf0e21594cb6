/*
 * Behavior tree action that switches the cannon into its S_Fire state and reports Success at once,
 * without waiting on the cannon.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Cannon")]
    public class AcCannonFire : Action
    {
        //AI控制器
        private Cannon m_Cannon;
        //目标
        private SharedVector3 m_target;

        public override void OnAwake()
        {
            m_Cannon = GetComponent<Cannon>();
        }

        public override TaskStatus OnUpdate()
        {
            m_Cannon.ChangeCannonState(GameDefine.CannonState.S_Fire);

            return TaskStatus.Success;
        }

    }
}
