/*
 * One attack step of an enemy behavior tree: it shows the weapon effect, makes the EnemyModel
 * attack, and, for every type but BaoJun, counts down the shared m_currentBulletCount that
 * AcChangeOver refills. OnAwake must run first, since it caches the model and the bullet variable.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcAttackOther : Action
    {	
		private SharedInt m_currentBulletCount;
		private EnemyModel m_enemyModel;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			// BaoJun skips the lookup, so its bullet field stays null and its DoAttack branch must
			// not touch it.
			switch ((EnemyModel.E_ENEMY_TYPE)m_enemyModel.enemy_type)
			{
				case EnemyModel.E_ENEMY_TYPE.COWBOY:
				default:
					m_currentBulletCount = (SharedInt)Owner.GetVariable("m_currentBulletCount");
					break;
				case EnemyModel.E_ENEMY_TYPE.BaoJun:
					break;
			}
        }		
        public override TaskStatus OnUpdate()
        {		
			DoAttack();
			return TaskStatus.Success;
        }
		/// <summary>
		/// 进入攻击状态
		/// </summary>
		private void DoAttack()
		{
			switch ((EnemyModel.E_ENEMY_TYPE)m_enemyModel.enemy_type)
			{
				case EnemyModel.E_ENEMY_TYPE.COWBOY:
				default:
					m_enemyModel.Shooter.ShowEffect((int)m_enemyModel.WeaponData.Weapon_magazine_size - m_currentBulletCount.Value);
					m_enemyModel.Attack();
					Owner.SetVariableValue("m_currentBulletCount", m_currentBulletCount.Value);
					m_currentBulletCount.Value = m_currentBulletCount.Value - 1;
					break;
				case EnemyModel.E_ENEMY_TYPE.BaoJun:
					m_enemyModel.Shooter.ShowEffect(10);
					m_enemyModel.Attack();
					break;
			}
		}
    }
}
