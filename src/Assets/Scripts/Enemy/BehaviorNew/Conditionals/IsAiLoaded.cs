/*
 * Conditional that mirrors EnemyModel.Loaded: Success while it is true and Failure while it is
 * false, so branches behind it wait until the model reports loaded.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class IsAiLoaded : Conditional 
	{
        EnemyModel m_model;

		/// <summary>
		/// The component is cached at awake, but Loaded itself is read again on every tick.
		/// </summary>
		public override void OnAwake()
		{
            m_model = this.GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
            TaskStatus ret;

            if(m_model.Loaded)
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
