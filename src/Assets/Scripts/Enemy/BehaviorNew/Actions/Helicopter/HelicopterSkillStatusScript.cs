/*
 * Action that reads the current skill's skill_type from EnemyModel and writes the matching state
 * number into m_aiState, so IsAiState conditionals further on can branch on it. It always
 * succeeds.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{ 
	[TaskCategory("Enemy/Helicopter")]
	public class HelicopterSkillStatusScript : Action
	{
	    /// <summary>
	    /// These three state values are set per tree in the inspector, and one of them is chosen by
	    /// skill_type.
	    /// </summary>
	    [SerializeField]
	    private int m_rpgState;
	    [SerializeField]
	    private int m_cannonState;
	    [SerializeField]
	    private int m_flashState;

	    SharedString m_curSkillId;
	    EnemyModel m_enemyModel;
		
	    public override void OnStart()
	    {
	        m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
	        m_enemyModel = GetComponent<EnemyModel>();
	    }

	    public override TaskStatus OnUpdate()
	    {
	        float skill_type = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "skill_type");
	        if(skill_type == 20.0f)
	        {
	        	Owner.SetVariableValue("m_aiState", m_rpgState);
	        }
			else if(skill_type == 21.0f)
	        {
	        	Owner.SetVariableValue("m_aiState", m_cannonState);
	        }
			else if(skill_type == 22.0f)
	        {
	        	Owner.SetVariableValue("m_aiState", m_flashState);
	        }
			else
			{
				// Any skill_type other than 20, 21 or 22 falls back to the fixed state 11.
				Owner.SetVariableValue("m_aiState", 11);
			}
			
			return TaskStatus.Success;
	    }
		
	}
}
