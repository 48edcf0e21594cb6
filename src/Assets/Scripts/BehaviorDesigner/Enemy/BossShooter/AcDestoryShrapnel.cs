/*
 * Behavior tree action that removes the boss's shrapnel gun by calling the gun's own destroy
 * routine and then deactivating its object. It does not clear the reference on EnemyModel, and
 * AcCreateShrapnelGun activates the object again. A missing gun is logged as an error, and the
 * task reports Success either way.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class AcDestoryShrapnel : Action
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
            DestroyOnHand();
            return TaskStatus.Success;
        }

        private void DestroyOnHand()
        {
            ShrapnelGun  _shrapnelGun = m_enemyModel.ShrapnelGun;
            if (_shrapnelGun != null)
            {
                _shrapnelGun.ShrapnelDestoryByCustom();
                _shrapnelGun.gameObject.SetActive(false);
            }
            else
            {
                LogSystem.Logger.LogError("get Shrapnel Component failed!!");
            }
        }
    }
}
