/*
 * Builds the enemy's skill list: it reads the AI fields "skill_1" through "skill_N", where N is
 * m_skillNum, and stores the IDs above zero in shared "m_lskillIds".
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;
    [TaskCategory("Enemy")]
    class SetSkillId : Action
    {
        [SerializeField]
        private int m_skillNum;
        private EnemyModel m_enemyModel;
        public override void OnStart()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            List<string> objList = new List<string>();

            for(int i=1;i<=m_skillNum;i++)
            {
                string id = "skill_" + i.ToString();
                string skillId= m_enemyModel.GetAiStrValue(id);
               // Each entry must parse as a number, because float.Parse throws otherwise. A "0"
               // entry marks an empty slot and is skipped, and m_skillNum 0 yields an empty list.
               if(float.Parse(skillId)>0)
                {
                    objList.Add(skillId);
                }
            }
               Owner.SetVariableValue("m_lskillIds", objList);

            return TaskStatus.Success;
        }
    }
}
