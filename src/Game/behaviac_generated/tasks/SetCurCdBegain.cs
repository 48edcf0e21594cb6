/*
 * Puts the current skill on cooldown. It takes the ID from shared "m_curSkillId", reads a cooldown
 * from that skill's config field named by m_param, and writes now plus that value into the
 * "m_skillCdTime" dictionary.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;
    using UnityEngine;
    [TaskCategory("Enemy")]
    class SetCurSkillCdBegin : Action
    {
		[SerializeField]
        private string m_param;
        private SharedFloatDic m_dicskillCd;
        private SharedString m_curSkillId;
        private EnemyModel m_enemyModel;
        /// <summary>
        /// Shared variables are fetched again on every start, so the task follows whatever
        /// dictionary and ID the tree holds at that moment.
        /// </summary>
        public override void OnStart()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_dicskillCd = Owner.GetVariable("m_skillCdTime") as SharedFloatDic;
            m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
        }

        public override TaskStatus OnUpdate()
        {
            
            // Only existing keys are updated; an ID missing from the dictionary gives Failure and
            // adds no entry.
            if (m_dicskillCd.Value.ContainsKey(m_curSkillId.Value))
            {
              float cdTime= m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, m_param);
              m_dicskillCd.Value[m_curSkillId.Value] = Time.time + cdTime;
              return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }
    }
}
