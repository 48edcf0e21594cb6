/*
 * Behavior tree action that removes the enemy's rocket launcher, undoing InitRPG, by calling its
 * own destroy routine and then deactivating its object. If EnemyModel has no RpgGun, an error is
 * logged. Success is reported either way.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class DestoryRPG : Action
    {
        //AI控制器
        private EnemyModel m_enemyModel;

        private Animator m_animator;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            //攻击判断
            DestroyRPGOnHand();
            return TaskStatus.Success;
        }
        private void DestroyRPGOnHand()
        {
            RPGGun _rpg = m_enemyModel.RpgGun;
            if (_rpg != null)
            {
                _rpg.RPGDestoryByCustom();
                _rpg.gameObject.SetActive(false);
            }
            else
            {
                LogSystem.Logger.LogError("get RPG Component failed!!");
            }
        }
    }
}
