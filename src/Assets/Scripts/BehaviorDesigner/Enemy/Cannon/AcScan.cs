/*
 * Behavior tree action that switches the cannon into its S_Scan state and reports Success only
 * when Cannon.GetScanTarget returns a target. With no target, the state is left unchanged and it
 * reports Failure.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Cannon")]
    public class AcScan : Action
    {
        //AI控制器
        private Cannon m_Cannon;
        private TaskStatus ret;


        public override void OnAwake()
        {
            m_Cannon = GetComponent<Cannon>();
        }

        public override TaskStatus OnUpdate()
        {
            if (m_Cannon.GetScanTarget() != null)
            {
                m_Cannon.ChangeCannonState(GameDefine.CannonState.S_Scan);
                ret = TaskStatus.Success;
            }
            else
            {
                ret = TaskStatus.Failure;
            }

            return ret;
        }

    }
}
