/*
 * Plays the configured effect for m_delTime seconds from a tank anchor toward the target
 * GameModeManager returns for argument 3. OnAwake picks the anchor: "headPos" uses the hit point,
 * "laserPos" uses the foot point, and any other m_posId leaves it unset.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/TankAi")]
	class TankPlayEffect : Action
	{
		[SerializeField] string m_effectId;
		[SerializeField] string m_posId;
		EnemyModel m_enemyModel;
		Transform  m_aniPos  ;
		[SerializeField]int m_delTime=2;
		public override void OnAwake()
		{
			m_enemyModel = transform.GetComponent<EnemyModel>();
			if (m_posId == "headPos")
			{
				m_aniPos = m_enemyModel.HitPoint.transform;
			}
			else if (m_posId == "laserPos")
			{
				m_aniPos = m_enemyModel.GetComponentInChildren<FootPoint>().transform;
			}
		}

		public override TaskStatus OnUpdate()
		{
			ShowWarn();
			return TaskStatus.Success;
		}

		void ShowWarn()
		{
			Transform target = GameModeManager.Instance.GetEnemyTarget(3, m_enemyModel.enemy_type, EnemyModel.E_TEAM.None);
			PlayEffectView.Play(m_effectId, m_delTime,  m_aniPos.position, target);
		}
    }
}
