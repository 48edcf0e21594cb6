/*
 * Registers the "spider" key with an enemy prefab path in SummonManager; AcSummonSpiders summons
 * by this same key.
 */
using System;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BehaviorDesigner.Runtime.Tasks.Enemy {
	[TaskCategory("Enemy/Spider")]
	public class AcInitSummonManager :Action {
		public override TaskStatus OnUpdate()
		{
			SummonManager.Instance.AddPrefab("spider", "actor/enemy/enemy46");
			return TaskStatus.Success;
		}
	}
}
