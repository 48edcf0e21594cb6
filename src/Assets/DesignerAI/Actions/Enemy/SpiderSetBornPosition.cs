/*
 * Moves the owner to the child of BornPoint named "spawnPoint_" plus its model's spawn_pos, and
 * turns it to face against that point's right axis, succeeding in one update.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Spider")]
	public class SpiderSetBornPosition : Action 
	{
        EnemyModel _model;
		public override void OnAwake()
		{
			_model = transform.GetComponent<EnemyModel>();
		}
		
		public override TaskStatus OnUpdate()
		{
			string bornPoint = _model.spawn_pos;
			Transform bornPos = EnemyBornManager.Instance.BornPoint.Find("spawnPoint_" + bornPoint);

			transform.position = bornPos.transform.position;
			transform.forward = -bornPos.transform.right;
			return TaskStatus.Success;
		}
	}
}
