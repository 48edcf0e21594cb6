/*
 * Behavior tree action that equips the boss's shrapnel gun. It asks EnemyModel to create the gun,
 * then activates it and binds it to the right hand with explosion damage and the enemy's ItemData.
 * If no gun results, it logs an error but still reports Success. AcFireShrapnel fires this gun and
 * AcDestoryShrapnel removes it.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class AcCreateShrapnelGun : Action
    {
        //AI控制器
        private EnemyModel m_enemyModel;

        private SharedListStr m_skillList;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }
        
        public override void OnStart()
        {
            m_skillList = Owner.GetVariable("m_lskillIds") as SharedListStr;
        }

        public override TaskStatus OnUpdate()
        {
            //攻击判断
            InitRPGOnHand();
            return TaskStatus.Success;
        }

        private void InitRPGOnHand()
        {
            m_enemyModel.initShrapnelGun();
            if (m_enemyModel.ShrapnelGun != null)
            {
                m_enemyModel.ShrapnelGun.gameObject.SetActive(true);
                m_enemyModel.ShrapnelGun.InitShrapnelGun(m_enemyModel.Rhand.gameObject, DamageInfo.DamageType.EnemyExplosion, m_enemyModel.ItemData);
            }
            else
            {
                LogSystem.Logger.LogError("get RPG Component failed!!");
            }
        }
    }
}
