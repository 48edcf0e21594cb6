/*
 * Calls BattleUtil.AttackMulti with radius m_radius around this enemy as soon as it updates, and
 * always succeeds. A landed hit shakes the camera.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
    using System;
    using BehaviorDesigner.Runtime.Tasks;

    using UnityEngine;

    [TaskCategory("Enemy/Spider")]
    ///伤害
    class AICMP_CircleDamage : Action
    {
        public bool readConfig;
        public SharedString configName;
        public float m_radius;
        public float m_damage;
        public bool needCyclone;
        

        private EnemyModel m_enemy;
        public override void OnStart()
        {
            m_enemy = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            DoDamage();
            return TaskStatus.Success;
        }
        private void DoDamage()
        {
            // With readConfig set, the damage is replaced by the current skill's config field
            // named in configName. The new value overrides the inspector value for this call and
            // all later ones.
            if (readConfig)
            {
                SharedString skillId = Owner.GetVariable("m_curSkillId") as SharedString;
                m_damage = m_enemy.GetSkillFloatValue(skillId.Value, configName.Value);
            }
            DamageInfo.DamageType damageType = DamageInfo.DamageType.EnemyAxe;
            DamageInfo info = new DamageInfo(m_enemy, damageType, transform, m_damage);
            // PvE uses the robot blocker mask; other modes hit only the Police layer bit.
            int mask = GlobalLevelData.Instance.IsPve() ? Layers.Mask.RobotBlockers : (1 << Layers.Police);
            BattleUtil.AttackMulti(info, m_radius, mask);
            if (info.Hit != null)
            {
                vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 2, transform.position);

            }
        }
    }
}
