/*
 * Action that sets the boss shooter's tree variables back to zero, Vector3.zero or false and then
 * succeeds, so the next run starts from a known state. These variables cover targets, counters,
 * random rolls, timers, AI state and the RPG target.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    class ResetBossShooterData : Action
    {
        public override TaskStatus OnUpdate()
        {

            Owner.SetVariableValue("m_nextTarget", Vector3.zero);
            Owner.SetVariableValue("m_lastTarget", Vector3.zero);
            Owner.SetVariableValue("m_preTarget", Vector3.zero);

            // The literals differ in type from one variable to the next (0 versus 0f), so a new
            // entry should use the type that variable is declared with.
            Owner.SetVariableValue("m_currentBulletCount", 0);
            Owner.SetVariableValue("m_actionRandom", 0f);
            Owner.SetVariableValue("m_changeRandom", 0f);

            Owner.SetVariableValue("m_lastOtherTime", 0f);

            Owner.SetVariableValue("m_aiState", 0);
            Owner.SetVariableValue("m_ActType", 0);

            Owner.SetVariableValue("m_TimeCount", 0f);
            Owner.SetVariableValue("m_ActTimes", 0);

            // Clearing this leaves FireRPG aiming at the world origin until something sets it
            // again.
            Owner.SetVariableValue("m_rpg_target", Vector3.zero);
            Owner.SetVariableValue("m_r_aim", 0.0f);

            Owner.SetVariableValue("m_ActRandParam", 0f);
            Owner.SetVariableValue("m_RandomAction", 0f);

            Owner.SetVariableValue("m_RandomMin", 0f);
            Owner.SetVariableValue("m_RandomMax", 0f);

            Owner.SetVariableValue("m_AimTime", 0f);

            Owner.SetVariableValue("m_TimeCountParam", 0f);

            Owner.SetVariableValue("m_EnterState", 0);

            Owner.SetVariableValue("m_AttackMove", false);

            return TaskStatus.Success;


        }
    }
}
