/*
 * Records when a skill's cooldown ends, in the shared dictionary "m_skillCdTime" keyed by
 * m_skillId. OnAwake caches the EnemyModel, and OnUpdate reads the cooldown length from it. The
 * task returns Success on every update, even when it leaves the stored time unchanged.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using BehaviorDesigner.Runtime.Tasks;
    using UnityEngine;
    [TaskCategory("Enemy")]
    class SetSkillCdBegain : Conditional
    {
		[SerializeField]
        private string m_skillId;
        [SerializeField]
        private string m_param;
        private EnemyModel m_enemyModel;
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
             SharedFloatDic dicSkill = Owner.GetVariable("m_skillCdTime") as SharedFloatDic;
            float skillTime;
            bool ishasValue = dicSkill.Value.TryGetValue(m_skillId, out skillTime);
            // The cooldown length is looked up by skill id and parameter name, so a cooldown of 3
            // read at time 10 stores 13.
            float cdTime = m_enemyModel.GetSkillFloatValue(m_skillId, m_param);
            if (!ishasValue)
            {
                // The first time a skill is seen, its entry is added here.
                dicSkill.Value.Add(m_skillId, Time.time + cdTime);
               
            }
            else if(ishasValue && skillTime <= 0f)
            {
                // An existing entry is overwritten only when it is zero or below. A positive entry
                // keeps its running end time.
                dicSkill.Value[m_skillId] = Time.time + cdTime;
            }
               
            return TaskStatus.Success;

        }
    }
}
