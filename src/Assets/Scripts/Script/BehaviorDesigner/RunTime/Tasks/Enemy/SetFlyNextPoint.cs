/*
 * Behavior-tree action that advances the shared m_nextTarget to the next entry of m_allTarget,
 * wrapping from the last entry to the first. It writes the result back to the tree and copies it
 * to the model's NextTarget.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Uav")]
    public class SetFlyNextPoint : Action
	{
		SharedVec3List m_allTarget; 
		SharedVector3  m_nextTarget;
		EnemyModel m_enemyModel;
		
		public override void OnAwake()
		{
			m_allTarget = Owner.GetVariable("m_allTarget") as SharedVec3List;
			m_nextTarget = Owner.GetVariable("m_nextTarget") as SharedVector3;
			m_enemyModel = GetComponent<EnemyModel>();
		}
		
		public override TaskStatus OnUpdate()
		{
			GetNextPoint();   
			return TaskStatus.Success;
		}

        void GetNextPoint()
        {
            // The lookup uses Vector3 equality, and a point not found restarts at index 0. With
            // three points, index 2 wraps to 0, so the last point set by FlyPointInit leads to the
            // first.
            int index = m_allTarget.Value.IndexOf(m_nextTarget.Value);
            if (index == -1)
            {
                index = 0;
            }
            else
            {
                index = index < m_allTarget.Value.Count - 1 ? index + 1 : 0;
            }
			m_nextTarget.Value = m_allTarget.Value[index];
			Owner.SetVariableValue("m_nextTarget", m_nextTarget.Value);
			m_enemyModel.NextTarget = m_nextTarget.Value;
        }
	}
}
