/*
 * Succeeds only when the global level number, cast to int, equals m_levelNum; although it derives
 * from Action, it behaves as a condition.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Common")]
    class IsLevelNum : Action
    {
        [SerializeField]
        int m_levelNum;
        public override TaskStatus OnUpdate()
        {
            if((int)GlobalLevelData.Instance.levelNum == m_levelNum)
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}
