/*
 * Succeeds when current HP as a fraction of maximum HP is at or below target.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class IsBloodBelowValue : Conditional
	{
	    EnemyModel m_enemyModel;
	    /// <summary>
	    /// A fraction of maximum HP. The default of 0 succeeds only when HP has dropped to 0 or
	    /// below.
	    /// </summary>
	    public float target = 0.0f;
        public override void OnAwake()
	    {
	        m_enemyModel = GetComponent<EnemyModel>();
	    }
		
		public override TaskStatus OnUpdate()
		{
		    TaskStatus retState;
		    // For example, 30 / 120 gives 0.25, which succeeds against a target of 0.3.
		    float curFloat = (float)m_enemyModel.Enemy_CurrentHp / (float)m_enemyModel.enemy_HP;
		    
		    if (curFloat <= target)
		    {
		        retState = TaskStatus.Success;
		    }
		    else
		    {
		        retState = TaskStatus.Failure;
		    }
		    
		    return retState;
		}
	}
}
