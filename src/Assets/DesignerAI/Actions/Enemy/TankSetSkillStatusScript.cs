/*
 * TankSetSkillStatusScript maps the current skill's "skill_type" to an "m_aiState" value: 17, 18
 * and 19 use the grenade, laser and smoke serialized states, and any other type gives 4.
 * TankAttackOther reads the first id in "m_lskillIds" on start and loads its skill parameters. It
 * then deals explosion damage from the foot point each time m_frequency seconds have built up.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/TankAi")]
    public class TankSetSkillStatusScript : Action
    {
        [SerializeField]int m_grenadeState ;
        [SerializeField]int m_LaserState ;
        [SerializeField]int m_smokeState ;

		SharedString m_curSkillId;
		EnemyModel m_enemyModel;

        public override void OnStart()
        {
            m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
			m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
			// Type is compared as a float because GetSkillFloatValue returns one; a table value
			// such as 18.0 matches the laser branch.
			float type = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "skill_type");
			if (type == (float)17)
			{
				Owner.SetVariableValue("m_aiState", m_grenadeState);
			}
			else if (type == (float)18)
			{
				Owner.SetVariableValue("m_aiState", m_LaserState);
			}
			else if (type == (float)19)
			{
				Owner.SetVariableValue("m_aiState", m_smokeState);
			}
			else
			{
				Owner.SetVariableValue("m_aiState", 4);
			}

            return TaskStatus.Success;
        }
    }
//--------分割线--------------------
	[TaskCategory("Enemy/TankAi")]
	public class TankAttackOther:Action
	{
		[SerializeField] string m_skillParam;
		EnemyModel m_enemyModel;
		Transform m_aniPos;
		float m_attackTime;
		Transform m_tankTarget;

		string m_skillId;
        float m_frequency;
		float m_hurtNum;
        float m_radius;

		public override void OnAwake()
		{
			m_enemyModel = GetComponent<EnemyModel>();
			m_aniPos = m_enemyModel.GetComponentInChildren<FootPoint>().transform;
			m_tankTarget = GameModeManager.Instance.GetEnemyTarget(1, m_enemyModel.enemy_type, EnemyModel.E_TEAM.None);
		}

		public override void OnStart()
		{
			// Throws if "m_lskillIds" is empty, since index 0 is read directly.
			m_skillId = (Owner.GetVariable("m_lskillIds") as SharedListStr).Value[0];
            m_radius = m_enemyModel.GetSkillFloatValue(m_skillId, "param_3");
			m_frequency = m_enemyModel.GetSkillFloatValue(m_skillId, "param_4");
			m_hurtNum = m_enemyModel.GetSkillFloatValue(m_skillId, m_skillParam);
		}

		public override TaskStatus OnUpdate()
		{
			m_attackTime += Time.deltaTime;
			// With m_frequency 0.5 at 60 fps, an attack fires about every 30 frames. Resetting to
			// 0 drops any overshoot, and m_attackTime is not cleared in OnStart, so time from an
			// earlier run carries over.
			if (m_attackTime >= m_frequency)
			{
				Attack();
				m_attackTime = 0;
			}
			return TaskStatus.Success;
		}

		private void Attack()
		{
            DamageInfo.DamageType type = DamageInfo.DamageType.EnemyExplosion;//伤害类型
			DamageInfo damage = new DamageInfo(m_enemyModel, type, m_aniPos, m_hurtNum);
			BattleUtil.AttackOnePoint(damage, 600, Layers.Mask.EnemyBlockers);
		}
	}


}
