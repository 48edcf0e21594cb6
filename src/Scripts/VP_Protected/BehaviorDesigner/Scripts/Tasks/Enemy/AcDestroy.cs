/*
 * Removes this enemy by calling RemoveSelf on its EnemyModel and reports Success at once.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcDestroy : Action
    {
        public override TaskStatus OnUpdate()
        {	
			TaskStatus ret = TaskStatus.Success;
			GetComponent<EnemyModel>().RemoveSelf();
			return ret;
        }
    }
}
