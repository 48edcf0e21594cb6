/*
 * Picks the enemy's next move target from its own m_allTarget list while avoiding points held in
 * the global m_allNextTarget list, then writes the choice to the tree's m_nextTarget and the
 * model's NextTarget.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcMoveToNext : Action
    {
		private SharedVec3List m_allTarget;
		private SharedVec3List m_allNextTarget;
		private SharedVector3 m_nextTarget;
        private EnemyModel m_enemyModel;
		
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_allNextTarget = (SharedVec3List)GlobalVariables.Instance.GetVariable("m_allNextTarget");
            m_allTarget = (SharedVec3List)Owner.GetVariable("m_allTarget");
            m_nextTarget = (SharedVector3)Owner.GetVariable("m_nextTarget");
        }		
        public override TaskStatus OnUpdate()
        {
			GetNextTarget();
			return TaskStatus.Success;
        }	
		void GetNextTarget()
		{
            List<Vector3> otherTarget = GetOtherTarget();
            Vector3 v;
            if (otherTarget.Count > 0)
            {
                v = otherTarget.RandomObject();
            }
            else
            {
                v = m_allTarget.Value.RandomObject();
            }
			//gloab remove
			m_allNextTarget.Value.Remove(m_nextTarget.Value);
			m_allNextTarget.Value.Add(v);
			Owner.SetVariableValue("m_nextTarget", v);
			m_enemyModel.NextTarget = v;
		}		
		private List<Vector3> GetOtherTarget()
		{
			List<Vector3> ret = new List<Vector3>();
			int index = m_allTarget.Value.IndexOf(m_nextTarget.Value);
			// Candidates start three past the current target but no later than the last five
			// points: with 10 targets and index 2, start is min(5, 5) = 5; with 4 targets it is
			// clamped to 0.
			int toIndex = Mathf.Min(index + 3, m_allTarget.Value.Count - 5);
			toIndex = Mathf.Max(0, toIndex);
			for(int i = toIndex; i < m_allTarget.Value.Count; ++i)
			{
				ret.Add(m_allTarget.Value[i]);
			}
			for (int i = 0; i < m_allNextTarget.Value.Count; ++i)
			{
				ret.Remove(m_allNextTarget.Value[i]);
			}
			return ret;
		}
    }
}
