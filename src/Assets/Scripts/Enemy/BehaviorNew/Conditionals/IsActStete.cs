/*
 * Conditional that succeeds only when the tree's m_ActType integer equals the AIActType chosen in
 * the inspector, compared as its int value. Any other value fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class IsActStete : Conditional 
	{
		[SerializeField]
		GameDefine.AIActType m_ActStatus;

		public override TaskStatus OnUpdate()
		{
		    TaskStatus ret;

            // Reads m_ActType, not m_aiState.
            SharedInt m_aiState = Owner.GetVariable("m_ActType") as SharedInt;

            if (m_aiState.Value == (int)m_ActStatus)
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
