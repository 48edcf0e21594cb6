/*
 * Behaviour-tree action that, on start, turns the current cover index into a move target without
 * changing the index. It claims a slot at that cover through UseCoverSubPos, shifts it 0.8 units
 * along the cover's forward axis, and writes it to m_nextTarget, the global m_allNextTarget list
 * and the model. OnUpdate always succeeds. Unlike AcRobotNextTarget, it releases no previous slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Robot")]
    public class AcRobotRunToNext : BehaviorDesigner.Runtime.Tasks.Action
    {
        private float m_back_distance = 0.8f;
        SharedVec3List m_allNextTarget;
        SharedVector3 m_nextTarget;
        SharedInt m_currentCoverIndex;
        EnemyModel m_enemyModel;
        Animator m_animator;
        private int m_preIndex;


        public AcRobotRunToNext() : base()
        {
        }
        public override void OnAwake()
        {

            this.m_enemyModel = base.GetComponent<EnemyModel>();
            this.m_animator = this.m_enemyModel.Animator;
            this.m_allNextTarget = GlobalVariables.Instance.GetVariable("m_allNextTarget") as SharedVec3List;
            this.m_nextTarget = base.Owner.GetVariable("m_nextTarget") as SharedVector3;
            this.m_currentCoverIndex = base.Owner.GetVariable("m_currentCoverIndex") as SharedInt;
        }
        public override void OnStart()
        {
            GetNextTarget();
        }
        public override TaskStatus OnUpdate()
        {

            TaskStatus result = TaskStatus.Success;
            return result;
        }

        private void GetNextTarget()
        {
            
            Vector3 nextPos = CoversManager.Instance.UseCoverSubPos(m_currentCoverIndex.Value, m_enemyModel.RobotData.m_team, m_enemyModel.ID, m_enemyModel);
            var cp = CoversManager.Instance.GetCoverByIndex(m_enemyModel.RobotData.m_team, m_currentCoverIndex.Value);
            nextPos -= cp.targetTransform.rotation * (Vector3.back * m_back_distance);
            m_enemyModel.RobotData.m_nextPos = nextPos;
            // The previous destination is removed first so it does not stay in the global list
            // beside the new one.
            m_allNextTarget.Value.Remove(m_nextTarget.Value);
            m_allNextTarget.Value.Add(nextPos);
            base.Owner.SetVariableValue("m_nextTarget", nextPos);
            m_enemyModel.NextTarget = nextPos;

        }
        
    }
}
