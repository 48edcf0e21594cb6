/*
 * Maps the current skill's skill_type from the skill table to a value of the tree variable
 * m_aiState, using state numbers set in the inspector.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{ 
	[TaskCategory("Enemy/CowBoy")]
	class SetCowBoySkillStatus : Action
	{
	    [SerializeField]
	    private int m_burnState;
	    [SerializeField]
	    private int m_rpgState;
	    [SerializeField]
	    private int m_shootState;

	    SharedString m_curSkillId;
	    EnemyModel m_enemyModel;
		
	    public override void OnStart()
	    {
	        // Both references are refreshed each time the task starts.
	        m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
	        m_enemyModel = GetComponent<EnemyModel>();
	    }

	    public override TaskStatus OnUpdate()
	    {
	        // The comparisons below use exact float equality, so the table must hold whole numbers
	        // such as 7.
	        float skill_type = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "skill_type");
	        // Type 7 selects m_shootState, 8 selects m_burnState and 9 selects m_rpgState.
	        if(skill_type == 7.0f)
	        {
	            Owner.SetVariableValue("m_aiState", m_shootState);
	        }
	        else if(skill_type == 8.0f)
	        {
	            Owner.SetVariableValue("m_aiState", m_burnState);
	        }
	        else if(skill_type == 9.0f)
	        {
	            Owner.SetVariableValue("m_aiState", m_rpgState);
	        }
	        else
	        {
	            // Any other type leaves m_aiState unchanged and fails the task.
	            return TaskStatus.Failure;
	        }

	        return TaskStatus.Success;
	    }
	}
}
