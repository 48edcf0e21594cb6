/*
 * Conditional that compares the tree's m_aiState integer with the inspector value m_status and
 * succeeds on a match. It pairs with tasks that write m_aiState, such as
 * HelicopterSkillStatusScript.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class IsAiState : Conditional 
	{
        TaskStatus ret;
		SharedInt AiState;

        [SerializeField]
        int m_status;

		public override TaskStatus OnUpdate()
		{
            AiState = Owner.GetVariable("m_aiState") as SharedInt;

            if(AiState.Value == m_status)
            {
                ret = TaskStatus.Success;
            }
            else
            {
                ret = TaskStatus.Failure;
            }

            return ret;
		}
	}
}
