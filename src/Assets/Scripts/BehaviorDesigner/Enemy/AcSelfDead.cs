/*
 * Behavior tree action that kills and hides its enemy when the task starts, then clears Loaded,
 * and reports Success on each update.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Common")]
    public class AcSelfDead : Action
    {
        //AI控制器
        private EnemyModel m_enemyModel;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

       /// <summary>
       /// Runs once per task start, in this order: SelfDead, then Disappear, and Loaded is reset
       /// last.
       /// </summary>
       public override void OnStart()
       {
           m_enemyModel.SelfDead();

           m_enemyModel.Disappear();

           m_enemyModel.Loaded = false;
       }

        public override TaskStatus OnUpdate()
        {

            return TaskStatus.Success;
        }

    }
}
