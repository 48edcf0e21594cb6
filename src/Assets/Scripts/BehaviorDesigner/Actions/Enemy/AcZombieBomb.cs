/*
 * Makes a zombie enemy blow itself up when the task starts. It looks through the enemy's skill_1
 * to skill_3 for a skill whose type is 13 or 26 and fills an ItemUseData with range, damage and
 * timing values from that skill. If one is found, it sends a create event to a newly spawned bomb
 * object. Whether or not a skill was found, the enemy then kills itself, disappears and is marked
 * as not loaded. OnUpdate returns Success at once.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;
using Random = UnityEngine.Random;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/ZombieBomb")]
    public class AcZombieExplosion : Action
    {
        EnemyModel m_enemyModel;
        GameObject m_ZombieBomb;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override void OnStart()
        {
            m_ZombieBomb = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYZOMBIEBOMB, m_enemyModel.transform.position, Quaternion.identity);
            ItemUseData damageInfo = new ItemUseData();
            // The first match ends the search. A type-13 skill keeps its own ID, while a type-26
            // skill is swapped for the ID in its param_6. A skill of any other type leaves "-1",
            // so if none of the three match, the ID ends as "-1".
            for (int i = 1; i <= 3; i++)
            {
                damageInfo.Item_ID = enemyAI.Instance().getById(m_enemyModel.enemyAI_ID, "skill_" + i);
                TestInfoBoard.Log("Skill Type " + boss_skill.Instance().getIntById(damageInfo.Item_ID, "skill_type"));
                if (boss_skill.Instance().getIntById(damageInfo.Item_ID, "skill_type") == 13)
                {
                    break;
                }
                else if (boss_skill.Instance().getIntById(damageInfo.Item_ID, "skill_type") == 26)
                {
                    // The damage values below are then read from this param_6 skill, not from the
                    // type-26 skill itself.
                    damageInfo.Item_ID = boss_skill.Instance().getIntById(damageInfo.Item_ID, "param_6").ToString();
                    break;
                }
                else
                {
                    damageInfo.Item_ID = "-1";
                }
            }

            // int.Parse requires the ID to be numeric. "-1" and zero skip the explosion event,
            // though the bomb object has already been spawned.
            if (int.Parse(damageInfo.Item_ID) > 0)
            {
                damageInfo.Shot_gap = m_enemyModel.GetSkillFloatValue(damageInfo.Item_ID, "param_5");
                damageInfo.Shot_time = m_enemyModel.GetSkillFloatValue(damageInfo.Item_ID, "param_4");

                damageInfo.Item_range = m_enemyModel.GetSkillFloatValue(damageInfo.Item_ID, "param_1");
                damageInfo.Item_damage_lower = m_enemyModel.GetSkillFloatValue(damageInfo.Item_ID, "param_2");
                // Lower and upper damage both come from param_2, so the damage is a fixed value
                // rather than a range.
                damageInfo.Item_damage_upper = m_enemyModel.GetSkillFloatValue(damageInfo.Item_ID, "param_2");
                
                damageInfo.Item_type = ItemUseData.ItemType.ZombieExplosion;
                vp_TargetEvent<Vector3, DamageInfo.DamageType, ItemUseData>.Send(m_ZombieBomb.gameObject, EventName.ZOMBIEEXPLOSION_CREATE, m_ZombieBomb.transform.position, DamageInfo.DamageType.ZombieExplosion, damageInfo);
            }

            // Runs after the explosion branch whether or not an event was sent, so the zombie
            // always dies here.
            m_enemyModel.SelfDead();
            m_enemyModel.Disappear();
            m_enemyModel.Loaded = false;
        }

        public override TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }
    }
}
