/*
 * Compares the tree's m_aiRandom float with a threshold from the AI sheet column named by the
 * m_aiRandom field. The field is a column name, while the variable of the same name holds the
 * random number.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class IsAiRandom : Conditional 
	{
        [SerializeField]
        string m_aiRandom;

		EnemyModel m_enemyModel;

		public override void OnAwake()
		{
            m_enemyModel = GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
            TaskStatus ret;

            SharedFloat aiRandom = Owner.GetVariable("m_aiRandom") as SharedFloat;

            float value = m_enemyModel.GetAiFloatValue(m_aiRandom);
            // Strict less-than: a random value of 0.4 against a threshold of 0.6 succeeds, and
            // equal values fail.
            if (aiRandom.Value < value)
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
