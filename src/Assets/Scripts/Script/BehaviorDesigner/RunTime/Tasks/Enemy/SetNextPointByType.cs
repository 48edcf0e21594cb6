/*
 * Behavior-tree action that picks the next escape point and writes it to m_nextTarget and to the
 * model's NextTarget. The container type first copies a range of m_allTarget into
 * m_allTargetByType: all points, or all without the first, the last, or both. The point type then
 * moves from the current point's position in that range by stepping, looping, bouncing with the
 * shared NextPointDir, choosing at random, or jumping to either end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/escape")]
	public class SetNextPointByType : Action
	{
		public enum PointContainerType
		{
			T_All,
			T_ExceptFirst,
			T_ExceptLast,
			T_ExceptFL
		}
		public enum PointType
		{
			T_OrderUp,
			T_OrderDown,
			T_OrderLoopUp,
			T_OrderLoopDown,
			T_OrderUpAndDowm,
			T_Random,
			T_First,
			T_Last
		}
		SharedVec3List m_allTarget; 
		/// <summary>
		/// Rebuilt on every call, so changes to the shared list apply on the next call.
		/// </summary>
		List<Vector3>  m_allTargetByType = new List<Vector3>();
		SharedVector3  m_nextTarget;
		EnemyModel m_enemyModel;
		SharedInt m_PointDir;
		[SerializeField] public PointContainerType m_PointContainerType;    		
		[SerializeField] public PointType m_nextPointType; 
		
		public override void OnAwake()
		{
			m_allTarget = Owner.GetVariable("m_allTarget") as SharedVec3List;
			m_nextTarget = Owner.GetVariable("m_nextTarget") as SharedVector3;
			m_PointDir = Owner.GetVariable("NextPointDir") as SharedInt;
			m_enemyModel = GetComponent<EnemyModel>();
		}
		
		public override TaskStatus OnUpdate()
		{
			GetNextPoint();   
			return TaskStatus.Success;
		}
		
		void GetNextPoint()
		{
			m_allTargetByType.Clear();
			switch (m_PointContainerType)
			{
				case PointContainerType.T_All:
					for (int i = 0; i < m_allTarget.Value.Count; i++)
					{
						m_allTargetByType.Add(m_allTarget.Value[i]);
					}
					break;
				case PointContainerType.T_ExceptFirst:
					for (int i = 1; i < m_allTarget.Value.Count; i++)
					{
						m_allTargetByType.Add(m_allTarget.Value[i]);
					}
					break;
				case PointContainerType.T_ExceptLast:
					for (int i = 0; i < m_allTarget.Value.Count - 1; i++)
					{
						m_allTargetByType.Add(m_allTarget.Value[i]);
					}
					break;
				case PointContainerType.T_ExceptFL:
					for (int i = 1; i < m_allTarget.Value.Count - 1; i++)
					{
						m_allTargetByType.Add(m_allTarget.Value[i]);
					}
					break;
			}
			// Gives -1 when the current point is outside the range. For example, T_OrderUp then
			// picks index 0 and T_OrderLoopDown picks the last index.
			int index = m_allTargetByType.IndexOf(m_nextTarget.Value);
			switch (m_nextPointType)
			{
			case PointType.T_First:            
				index = 0;
				break;
			case PointType.T_Last:
				index = m_allTargetByType.Count - 1;
				break;
			case PointType.T_OrderDown:
				// Steps down but never wraps; index 1, 0 and -1 all give 0.
				index = (index - 1 > 0 ? index - 1 : 0);
				break;
			case PointType.T_OrderUp:
				index++;
				if (index > m_allTargetByType.Count - 1)
				{
					index = m_allTargetByType.Count - 1;
				}
				break;
			case PointType.T_OrderLoopUp:
				index++;
				if (index > m_allTargetByType.Count - 1)
				{
					index = 0;
				}
				break;
			case PointType.T_OrderLoopDown:
				index--;
				if (index < 0)
				{
					index = m_allTargetByType.Count - 1;
				}
				break;
			case PointType.T_OrderUpAndDowm:
				// With four points and a positive direction, index 1 moves to 2, and index 3
				// resets to 0 and negates NextPointDir. With a negative direction, the index steps
				// down while index - 1 is above 0; otherwise it jumps to the last index and
				// negates the direction.
				if (m_PointDir.Value > 0)
				{
					if (index + 1 < m_allTargetByType.Count)
					{
						index++;
					}
					else
					{
						index = 0;
						Owner.SetVariableValue("NextPointDir", m_PointDir.Value * -1);
					}
				}
				else
				{
					if (index - 1 > 0)
					{
						index--;
					}
					else
					{
						index = m_allTargetByType.Count - 1;
						Owner.SetVariableValue("NextPointDir", m_PointDir.Value * -1);
					}
				}
				break;
			case PointType.T_Random:
				if (m_allTargetByType.Count < 2)
				{
					index = 0;
				}
				else
				{
					// Redraws until the result differs from the current index, so the same point
					// never repeats; with an index of -1, any point is accepted.
					int sec_index = UnityEngine.Random.Range(0, m_allTargetByType.Count);
					while (sec_index == index)
					{
						sec_index = UnityEngine.Random.Range(0, m_allTargetByType.Count);
					}
					index = sec_index;
				}
				break;
			}            
			// Turns a negative result into 0, for example T_Last or T_OrderUp on an empty range.
			if(index<0)
				index = 0;
			m_nextTarget.Value = m_allTargetByType[index];
			Owner.SetVariableValue("m_nextTarget", m_nextTarget.Value);
			m_enemyModel.NextTarget = m_nextTarget.Value;
		}
	}
}
