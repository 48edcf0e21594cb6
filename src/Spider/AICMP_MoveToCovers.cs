/*
 * Slides the spider in a straight line toward the cover point in shared "SetTheCover". It returns
 * Failure on each frame while moving and Success once the remaining distance drops below 0.1.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    [TaskCategory("Enemy/Spider")]
    class AICMP_MoveToCovers : Action
    {
        private float distance = 0.0f;
        public Vector3 offset;
        public float moveSpeed;
        private EnemyModel model;
        private CoversManager coverMgr;
        private Vector3 dircection;
        public override void OnAwake()
        {
            base.OnAwake();
            model = GetComponent<EnemyModel>();
            coverMgr = CoversManager.Instance;
        }

        public override void OnStart()
        {
            // A new leg is planned only when the model is loaded and the previous leg has
            // finished, so restarting the task mid-move keeps the old path.
            if(model.Loaded && distance<0.1f)
            {
                Vector3 target = (Owner.GetVariable("SetTheCover") as SharedVector3).Value;
                distance = Vector3.Distance(model.transform.position,target+offset);
                dircection= (target-model.transform.position).normalized;
                // The vertical component is zeroed, so the move stays level.
                dircection.y = 0;
            }
        }
        public override TaskStatus OnUpdate()
        {
            // The remaining distance is counted down rather than measured; for example, 5 units at
            // speed 2 and 60 fps takes about 147 frames.
            distance -= moveSpeed * Time.deltaTime ;
            if (distance < 0.1f)
            {
                return TaskStatus.Success;
            }
            model.transform.Translate(dircection* moveSpeed*Time.deltaTime,Space.World);
            return TaskStatus.Failure;
        }
     }
}
