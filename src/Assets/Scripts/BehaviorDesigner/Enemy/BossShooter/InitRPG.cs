/*
 * Behavior tree action that readies the enemy's rocket launcher: it activates the RpgGun object
 * and initializes it with the right hand, explosion damage, the enemy's ItemData and the
 * EnemyModel. AcRocketFire fires it and DestoryRPG removes it. It creates nothing itself, so a
 * missing RpgGun only logs an error, and Success is reported either way.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class InitRPG : Action
    {
        //AI控制器
        private EnemyModel m_enemyModel;
        public InitRPG()
        {

        }

        [SerializeField]
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            //攻击判断
            InitRPGOnHand();
            return TaskStatus.Success;
        }

         private void InitRPGOnHand()
        {
            if (m_enemyModel.RpgGun != null)
            {
                m_enemyModel.RpgGun.gameObject.SetActive(true);
                m_enemyModel.RpgGun.initRPG(m_enemyModel.Rhand.gameObject, DamageInfo.DamageType.EnemyExplosion , m_enemyModel.ItemData, m_enemyModel);
            }
            else
            {
                LogSystem.Logger.LogError("get RPG Component failed!!");
            }
        }

    }
}
