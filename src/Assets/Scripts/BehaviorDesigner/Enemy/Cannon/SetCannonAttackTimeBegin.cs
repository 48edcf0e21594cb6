/*
 * Behavior tree action that starts the cannon's attack timer. When the shared m_aniTime is zero or
 * less, it stores Time.time plus one shot interval, the reciprocal of the weapon fire rate, and
 * succeeds. While the timer holds a positive value, it fails.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Cannon")]
    public class SetCannonAttackTimeBegin : Action
    {
        //AI控制器
        private Cannon m_canonModel;


        public override void OnAwake()
        {
            m_canonModel = GetComponent<Cannon>();
        }


        public override TaskStatus OnUpdate()
        {

            TaskStatus ret;

            SharedFloat atime = Owner.GetVariable("m_aniTime") as SharedFloat;

            if (atime.Value <= 0)
            {
                // A fire rate of 2 gives 0.5, so at Time.time 10 the timer becomes 10.5.
                float _time = 1f / m_canonModel.WeaponData.Weapon_fire_rate;
                Owner.SetVariableValue("m_aniTime", Time.time + _time);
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
