/*
 * Action that starts a skill cooldown. When m_TimeCount is still unset (zero or below), it stores
 * Time.time plus the cooldown read from the current skill under the key held in m_param, and
 * succeeds. Otherwise it fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Helicopter")]
	public class SetHelicopterTimeBegin : Action
	{
	    protected TaskStatus m_status;
        [SerializeField]
        private SharedString m_param;
        EnemyModel m_enemyModel;
        SharedString m_curSkillId;

		public override void OnAwake()
		{
		    m_enemyModel = transform.GetComponent<EnemyModel>();
		}
		public override TaskStatus OnUpdate()
		{
		    SharedFloat timecount = Owner.GetVariable("m_TimeCount")as SharedFloat;
		    // Once set, m_TimeCount holds a future time, so later runs fail until something resets
		    // it to 0.
		    if (timecount.Value <= 0)
		    {
		        m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
		        float cooltime = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, m_param.Value);
		        // For example, a Time.time of 12 and a cooltime of 5 store 17.
		        Owner.SetVariableValue("m_TimeCount", Time.time + cooltime);
		        m_status = TaskStatus.Success;
		    }
		    else
		    {
		        m_status = TaskStatus.Failure;
		    }
		    return m_status;
		}
		
	}
}
