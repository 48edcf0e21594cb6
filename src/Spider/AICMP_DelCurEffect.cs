/*
 * Destroys the effect object held in shared "curEffectGo" if one is set, and always succeeds. This
 * lets a tree call it even when no effect is active.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;

    [TaskCategory("Enemy/Spider")]
    class AICMP_DelCurEffect : Action
    {
        public override void OnAwake()
        {
            base.OnAwake();
        }
        public override TaskStatus OnUpdate()
        {
            GameObject curEffect = (Owner.GetVariable("curEffectGo") as SharedGameObject).Value;
            if (curEffect != null)
            {
                UnityEngine.GameObject.Destroy(curEffect);
            }
            return TaskStatus.Success;
        }


    }
}
