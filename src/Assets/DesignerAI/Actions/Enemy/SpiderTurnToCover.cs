/*
 * Turns the owner each update toward the shared "SetTheCover" position, using the head hit point
 * cached in OnAwake.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Spider")]
	public class SpiderTurnToCover : Action 
	{
		//用于锁头
		Transform m_head;

		
		public override void OnAwake()
		{
			EnemyModel model = transform.GetComponent<EnemyModel>();
			m_head = model.HitPoint.transform;
		
		}

		public override TaskStatus OnUpdate()
		{
			var cover = Owner.GetVariable("SetTheCover") as SharedVector3;
			Vector3 avgPos = cover.Value;

			// The look point is lowered by the head's height above the owner's origin; with the
			// head 1.2 units up, it sits 1.2 below the cover position.
			transform.LookAt(avgPos + Vector3.down * Mathf.Abs(m_head.position.y - transform.position.y));

			return TaskStatus.Success; 
		}
	}
}
