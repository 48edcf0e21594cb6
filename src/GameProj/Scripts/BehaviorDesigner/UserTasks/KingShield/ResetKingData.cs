/*
 * Action that returns the boss's shared AI variables to their starting values. The zero vectors
 * matter because AcThrowAxe and SendFovToCam treat Vector3.zero as meaning no target. The zero
 * timers let SetAxeTimeBegin and SetFlyTimeBegin, which arm only when their value is 0 or below,
 * start fresh.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class ResetKingData : Action
    {
        public override TaskStatus OnUpdate()
        {
            Owner.SetVariableValue("m_aiState", 0);
            Owner.SetVariableValue("m_aiTime", 0f);
            Owner.SetVariableValue("m_TimeCount", 0f);
            Owner.SetVariableValue("m_inviccbleTime", 0f);
            Owner.SetVariableValue("m_axeTime", 0f);
            Owner.SetVariableValue("m_target", Vector3.zero);
            Owner.SetVariableValue("m_camRot", Quaternion.identity);
            Owner.SetVariableValue("m_to", Vector3.zero);
            Owner.SetVariableValue("m_from", Vector3.zero);
            Owner.SetVariableValue("m_flyTim", 0f);
            Owner.SetVariableValue("m_sheetTime", 0f);
            Owner.SetVariableValue("m_guidspecial", 0);
            return TaskStatus.Success;
        }
    }
}
