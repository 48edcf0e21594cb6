/*
 * Behavior tree action that starts the cannon's cooldown: when the shared m_cdTime is zero or
 * less, it stores Time.time plus the cannon's shot_gap value and succeeds; otherwise it fails.
 * With shot_gap 3 at Time.time 10, m_cdTime becomes 13, and later runs fail until it is back at
 * zero or below.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Cannon")]
    public class SetCannonCdTimeBegin : Action
    {
        private Cannon m_cannon;

        public override void OnAwake()
        {
            m_cannon = GetComponent<Cannon>();
        }

        public override TaskStatus OnUpdate()
        {

            TaskStatus ret;

            SharedFloat atime = Owner.GetVariable("m_cdTime") as SharedFloat;

            if (atime.Value <= 0)
            {
                float _time = m_cannon.getValueByName("shot_gap");
                Owner.SetVariableValue("m_cdTime", Time.time + _time);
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
