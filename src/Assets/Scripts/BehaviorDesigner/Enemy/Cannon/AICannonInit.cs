/*
 * Behavior tree action that acts as a gate for the cannon tree: it reports Success once the Cannon
 * component's Loaded flag is set, and Failure until then.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Cannon")]
    public class AICannonInit : Action
    {
        [SerializeField]
        public bool m_IsShowGun;
        private Cannon m_cannon;



        public override void OnAwake()
        {
            m_cannon = GetComponent<Cannon>();
        }

        public override TaskStatus OnUpdate()
        {

            TaskStatus ret = TaskStatus.Failure;

            if (m_cannon.Loaded)
            {
                ret = TaskStatus.Success;
            }

            return ret;
        }

    }
}
