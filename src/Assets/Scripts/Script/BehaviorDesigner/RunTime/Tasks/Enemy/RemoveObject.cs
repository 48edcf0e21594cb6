/*
 * Action that destroys the game object running this tree and reports success; Unity completes the
 * destruction after the current update.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("General")]
    public class RemoveObject : Action
    {
        public override void OnAwake()
        {
			
        }
        public override TaskStatus OnUpdate()
        {
			UnityEngine.Object.Destroy(gameObject);
            return TaskStatus.Success;
        }
    }
}
