/*
 * Behavior tree action that fires the boss's shrapnel gun at the position held in the tree
 * variable m_rpg_target. The gun must already exist, as set up by AcCreateShrapnelGun; otherwise
 * an error is logged. Success is reported either way.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class AcFireShrapnel : Action
    {
        //AI控制器
        private EnemyModel m_enemyModel;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            //攻击判断
            FireRPGOnHand();
            return TaskStatus.Success;
        }
        private void FireRPGOnHand()
        {
            if (m_enemyModel.ShrapnelGun != null)
            {
                SharedVector3 mVar = Owner.GetVariable("m_rpg_target") as SharedVector3;
                m_enemyModel.ShrapnelGun.FireShrapnel(mVar.Value);
            }
            else
            {
                LogSystem.Logger.LogError("get RPG Component failed!!");
            }
        }
    }
}
