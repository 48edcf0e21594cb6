/*
 * Behaviour-tree action that decides whether a robot keeps its new cover index or falls back to
 * the previous one. OnUpdate asks CoversManager.CheckRoad about the pair (m_PreTarget,
 * m_currentCoverIndex). A true answer fails the task and leaves both indexes alone; a false answer
 * copies the previous index into the current one. SetIndex, registered for RESETINDEX in OnAwake,
 * lets other code set both indexes and recompute the shared move target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Robot")]
    public class AcRobotCanRun : BehaviorDesigner.Runtime.Tasks.Action
    {
        private float m_back_distance = 0.8f;
        SharedVec3List m_allTarget;
        SharedVec3List m_allNextTarget;
        SharedVector3 m_nextTarget;
        SharedInt m_currentCoverIndex;
        EnemyModel m_enemyModel;
        SharedInt m_PreCoverIndex;
        #region 察看寻路是否通路
        bool fail = false;
        #endregion

        public AcRobotCanRun() : base()
        {
        }
        public override void OnAwake()
        {
            // This is the shared variable named m_PreTarget, which AcRobotNextTarget writes before
            // it picks a new cover.
            this.m_PreCoverIndex = base.Owner.GetVariable("m_PreTarget") as SharedInt;

            this.m_currentCoverIndex = base.Owner.GetVariable("m_currentCoverIndex") as SharedInt;
            this.m_enemyModel = base.GetComponent<EnemyModel>();
            this.m_allNextTarget = GlobalVariables.Instance.GetVariable("m_allNextTarget") as SharedVec3List;
            this.m_allTarget = base.Owner.GetVariable("m_allTarget") as SharedVec3List;
            this.m_nextTarget = base.Owner.GetVariable("m_nextTarget") as SharedVector3;
            vp_GlobalEvent<EnemyModel, int, int>.Register(EventName.RESETINDEX, SetIndex);

        }
        public override TaskStatus OnUpdate()
        {
            TaskStatus result;
            if (Judge())
            {
               
                result = TaskStatus.Failure;
            }
            else
            {
                // When CheckRoad returns false, the robot reverts to the cover index it had before
                // the last move was chosen.
                m_currentCoverIndex.Value = m_PreCoverIndex.Value;
                base.Owner.SetVariableValue("m_currentCoverIndex", m_PreCoverIndex.Value);
                result = TaskStatus.Success;
            }
            return result;
        }
       
        public void Destory()
        {
            
            vp_GlobalEvent<EnemyModel, int, int>.Unregister(EventName.RESETINDEX, SetIndex);
        }
        private bool Judge()
        {
            fail = CoversManager.Instance.CheckRoad(m_enemyModel.RobotData.m_team, m_PreCoverIndex.Value, m_currentCoverIndex.Value);
            return fail;
        }
       
        private void SetIndex(EnemyModel e,int pre, int cur)
        {
            // The event is global, so each instance ignores calls meant for other robots.
            if(e==m_enemyModel)
            {
                m_currentCoverIndex.Value = cur;
                m_PreCoverIndex.Value = pre;
                Vector3 nextPos = CoversManager.Instance.UseCoverSubPos(m_currentCoverIndex.Value, m_enemyModel.RobotData.m_team, m_enemyModel.ID, m_enemyModel);
                var cp = CoversManager.Instance.GetCoverByIndex(m_enemyModel.RobotData.m_team, m_currentCoverIndex.Value);
                // Subtracting rotation * (0,0,-0.8) moves the point 0.8 units along the cover's
                // forward axis. With an unrotated cover, (5,0,5) becomes (5,0,5.8).
                nextPos -= cp.targetTransform.rotation * (Vector3.back * m_back_distance);
                m_enemyModel.RobotData.m_nextPos = nextPos;
                // The old target is taken out of the global m_allNextTarget list before the new
                // one is added, so the old destination does not stay in the list.
                m_allNextTarget.Value.Remove(m_nextTarget.Value);
                m_allNextTarget.Value.Add(nextPos);
                base.Owner.SetVariableValue("m_nextTarget", nextPos);
                m_enemyModel.NextTarget = nextPos;
            }
         
        }
    }
}
