/*
 * Hand strike: OnUpdate schedules Attack after a delay set by enemy_type and the direction in
 * m_attactId, and succeeds at once; Attack hits players within a range widened by the cover at the
 * target and raises SHOW_ZOMBIE_ATTACK on a hit.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcHandAttack : Action
    {	
		private EnemyModel m_enemyModel;
		private SharedDicVec3 m_dicVec3;
		private SharedVector3 m_nextTarget;
		private SharedInt m_dir;
		private SharedInt m_aiState;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			m_dicVec3 = (SharedDicVec3)Owner.GetVariable("m_allBlindageDic");
			m_nextTarget = (SharedVector3)Owner.GetVariable("m_nextTarget");
			m_dir = (SharedInt)Owner.GetVariable("m_attactId");
			m_aiState = (SharedInt)Owner.GetVariable("m_aiState");
        }		
        public override TaskStatus OnUpdate()
        {			
			TaskStatus ret = TaskStatus.Success;
			
			// Delay: 1.0 s by default; type 18 waits 0.8 s for direction 1 and 0.9 s otherwise;
			// type 19 waits 0.6 s either way.
			float time = 1.0f;
			if (m_enemyModel.enemy_type == 18)
			{
				if (m_dir.Value == 1)
				{
					time = 0.8f;
				}
				else
				{
					time = 0.9f;
				}
			}
			else if (m_enemyModel.enemy_type == 19)
			{
				if (m_dir.Value == 1)
				{
					time = 0.6f;
				}
				else
				{
					time = 0.6f;
				}
			}
			TimerUtil.In(time,Attack);
			return ret;
        }		
		void Attack()
		{
			// The strike is dropped unless the model is still loaded and m_aiState is still 2 when
			// the delay ends.
			if (!m_enemyModel.Loaded || m_aiState.Value != 2)
			{
				return;
			}
			//尝试攻击
			var dic = m_dicVec3.Value;
			Blindage bd = dic[m_nextTarget.Value];
			float blindageDis = 1.0f + CoversManager.Instance.GetCurrentDis(bd.blindage);
			// E.g. atk_distance 2 and a cover distance of 0.5 give 2 + 1 + 0.5 = 3.5; atk_distance
			// -1 uses a fixed 4.0.
			float dis = m_enemyModel.atk_distance != -1 ? m_enemyModel.atk_distance + blindageDis : 4.0f;//掩体导致的额外距离
			DamageInfo.DamageType damageType = DamageInfo.DamageType.EnemyHand;
			int playerLayer = Layers.Mask.Players;
			DamageInfo damageInfo = new DamageInfo(m_enemyModel, damageType, transform, 0.0f);
			BattleUtil.AttackOneScope(damageInfo,1.0f,playerLayer,dis);
			if (damageInfo.Hit != null)
			{
				vp_GlobalEvent<EnemyModel, int, bool>.Send(EventName.SHOW_ZOMBIE_ATTACK, m_enemyModel, m_dir.Value, true);
			}
		}		
    }
}
