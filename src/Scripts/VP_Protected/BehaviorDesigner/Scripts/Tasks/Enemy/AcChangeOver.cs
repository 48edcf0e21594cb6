/*
 * Finishes a reload by setting the tree's m_currentBulletCount to the weapon's magazine size, the
 * count AcAttackOther then decrements per shot.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcChangeOver : Action
    {
		private EnemyModel m_enemyModel;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
        }		
        public override TaskStatus OnUpdate()
        {	
			Owner.SetVariableValue("m_currentBulletCount", (int)m_enemyModel.WeaponData.Weapon_magazine_size);
			return TaskStatus.Success;
        }					
    }
}
