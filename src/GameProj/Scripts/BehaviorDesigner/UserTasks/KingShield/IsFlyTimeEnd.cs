/*
 * Condition that succeeds once the m_flyTim deadline set by SetFlyTimeBegin has passed. It resets
 * that deadline to 0 so SetFlyTimeBegin can arm a new one.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class IsFlyTimeEnd : Conditional
    {
        SharedInt m_guidspecial;
        EnemyModel m_model;
        public override void OnAwake()
        {
            m_guidspecial = Owner.GetVariable("m_guidspecial") as SharedInt;
            m_model = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            SharedFloat sharedFloat = Owner.GetVariable("m_flyTim") as SharedFloat;
            if (Time.time > sharedFloat.Value)
            {
                Owner.SetVariableValue("m_flyTim", 0.0f);
                // When m_guidspecial is 2, the level guide is ended and Loaded is cleared. This
                // makes KingInit fail, and makes MoveToTarget skip choosing a target, until Loaded
                // is set again.
                if (m_guidspecial.Value == 2)
                {
                    vp_GlobalEvent.Send(EventName.LEVEL1_GUID_OVER);
                    m_model.Loaded = false;
                }
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}
