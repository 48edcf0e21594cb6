/*
 * Switches the AI state to the current skill's type by reading skill_type from the config of the
 * skill named in m_curSkillId and writing it into m_aiState.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/zombie")]
    public class SetStateBySkillID : Action
    {
        SharedString m_curSkillId;
        EnemyModel m_enemyModel;
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }
        public override void OnStart()
        {
            m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
        }
        public override TaskStatus OnUpdate()
        {
            // The cast truncates the float toward zero, so 2.9 becomes 2.
            int value = (int)m_enemyModel.GetSkillFloatValue(m_curSkillId.Value,"skill_type");
            Owner.SetVariableValue("m_aiState", value);
            return TaskStatus.Success;
        }
      }
}
