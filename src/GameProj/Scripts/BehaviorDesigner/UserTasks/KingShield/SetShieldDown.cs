/*
 * Action that schedules an area hit around the boss after m_delay seconds. Radius and damage come
 * from the current skill's param_5 and param_6, read in OnStart. Each update queues another
 * delayed DoDamage and returns Success at once.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class SetShieldDown : Action
    {
        [SerializeField]
        float m_delay;

        EnemyModel m_enemy;
        float m_radius;
        float m_damage;
        public override void OnStart()
        {
            m_enemy = GetComponent<EnemyModel>();
            string skillId = (Owner.GetVariable("m_curSkillId") as SharedString).Value;
            m_radius = m_enemy.GetSkillFloatValue(skillId, "param_5");
            m_damage = m_enemy.GetSkillFloatValue(skillId, "param_6");
        }

        public override TaskStatus OnUpdate()
        {
            TimerUtil.In(m_delay, DoDamage);
            return TaskStatus.Success;
        }

        void DoDamage()
        {
            var type = DamageInfo.DamageType.EnemyAxe;
            // The hit is centred on the boss transform as it stands when the timer fires.
            var damage = new DamageInfo(m_enemy, type, transform, m_damage);
            // PvE hits robot blockers; other modes build a single-layer mask from the Police layer
            // index.
            int mask = GlobalLevelData.Instance.IsPve() ? Layers.Mask.RobotBlockers : (1 << Layers.Police);
            BattleUtil.AttackMulti(damage, m_radius, mask);
            // The camera shakes only if AttackMulti recorded a hit in the DamageInfo.
            if (damage.Hit != null)
            {
                vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 2, transform.position);
            }
        }
    }
}
