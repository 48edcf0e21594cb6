/*
 * Chooses the enemy's next skill and writes its ID to shared "m_curSkillId". It walks the keys of
 * "m_skillCdTime", whose values are the times each skill becomes ready. It returns Success on the
 * first usable skill, or Failure if none qualifies. On boss challenge levels, usability depends on
 * the skill's configured type and the HP ratio; elsewhere a skill is usable once its ready time
 * has passed.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;
    [TaskCategory("Enemy")]
    class SetCurSkillId : Action
    {
        
        
        public override void OnAwake()
        {
            m_dicskillCd = Owner.GetVariable("m_skillCdTime") as SharedFloatDic;
            m_dicskillCondition1 = Owner.GetVariable("m_skillcondition1") as SharedFloatDic;
            m_enemyModel = GetComponent<EnemyModel>();
            isused = false;

           

        }
        public override TaskStatus OnUpdate()
        {
            List<string> keys = new List<string>(m_dicskillCd.Value.Keys);
            string curSkill=string.Empty;
            for (int i = 0; i < keys.Count; i++)
            {
                String skillId = keys[i];
                //如果是boss
                float hprate = ((float)m_enemyModel.Enemy_CurrentHp) / ((float)m_enemyModel.enemy_HP);
                if (GlobalLevelData.Instance.IsBossCLG())
                {
                    string skillType = boss_skill.Instance().getById(skillId, "type");
                    // Type 3 fires once per task instance: the first time HP falls to its
                    // threshold in "m_skillcondition1". After that, isused blocks it.
                    if (skillType == "3" && !isused)
                    {
                        if (hprate <= m_dicskillCondition1.Value[skillId])
                        {
                            Owner.SetVariableValue("m_curSkillId", skillId);
                            isused = true;
                            curSkill = skillId;
                        }
                    }else if (skillType == "4")
                    {
                        float condition = m_dicskillCondition1.Value[skillId];
                        // Type 4 triggers at stepping thresholds. With condition 0.2 and m_Mark
                        // 0.6, it triggers at a ratio of 0.8 or below and m_Mark drops to 0.4, so
                        // the next trigger needs 0.6, then 0.4, and so on.
                        if (hprate <= m_Mark + condition)
                        {
                            m_Mark -= condition;
                            curSkill = skillId;
                        }

                    }else if (skillType == "2")
                    {
                        // Type 2 needs both conditions: its ready time has passed and HP is at or
                        // below its threshold.
                        if (Time.time > m_dicskillCd.Value[skillId])
                        {
                            if (hprate <= m_dicskillCondition1.Value[skillId])
                            {
                                curSkill = skillId;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(curSkill))
                    {
                        Owner.SetVariableValue("m_curSkillId", curSkill);
                        return TaskStatus.Success;
                    }
                }else
                {
                    // Outside boss challenges, the first key whose ready time has passed wins.
                    if (Time.time > m_dicskillCd.Value[skillId])
                    {
                        Owner.SetVariableValue("m_curSkillId", skillId);
                        return TaskStatus.Success;
                    }
                }
            }
            return TaskStatus.Failure;
        }
        float m_Mark = 0.6f;

        private SharedFloatDic m_dicskillCd;
        private SharedFloatDic m_dicskillCondition1;
        private EnemyModel m_enemyModel;
        private bool isused;


    }
}
