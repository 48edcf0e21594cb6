/*
 * Sets the shared "m_sheetTime" deadline to now plus a duration read from the current skill's
 * config field named by m_param. It succeeds only when no deadline is pending, meaning the value
 * is zero or below.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;

    [TaskCategory("Enemy")]
    class SetSheetTimeBegain : Action
    {
        [SerializeField]
        private string m_param;
        private EnemyModel m_enemyModel;
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            SharedFloat m_sheetTime = Owner.GetVariable("m_sheetTime") as SharedFloat;
            string skillId = (Owner.GetVariable("m_curSkillId") as SharedString).Value;
            // The config value is read on every call, even when the task then fails without using
            // it.
            float time = m_enemyModel.GetSkillFloatValue(skillId, m_param);
            if (m_sheetTime.Value <=0f)
            {
                Owner.SetVariableValue("m_sheetTime", Time.time + time);
                return TaskStatus.Success;
            }else
            {
                return TaskStatus.Failure;
            }
        }
    }
}
