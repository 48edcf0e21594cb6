/*
 * Behaviour-tree action that turns the robot to face the reverse of its current cover's
 * target-transform yaw. It fails when the shared cover index is at or past the team's cover count;
 * otherwise it sets the robot's local yaw and succeeds.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Robot")]
    public class AcRobotRightDir : BehaviorDesigner.Runtime.Tasks.Action
    {
        EnemyModel m_enemyModel;

        public AcRobotRightDir() : base()
        {
        }
        public override void OnAwake()
        {
            this.m_enemyModel = base.GetComponent<EnemyModel>();;
        }
        #region 转向
        public override TaskStatus OnUpdate()
        {
            SharedInt m_currentCoverIndex = base.Owner.GetVariable("m_currentCoverIndex") as SharedInt;
            int m_coverCount = CoversManager.Instance.GetCoverCount(m_enemyModel.RobotData.m_team);
            if (m_currentCoverIndex.Value >= m_coverCount)
            {
                TaskStatus result = TaskStatus.Failure;
                return result;
            }
            else
            {
              var cp = CoversManager.Instance.GetCoverByIndex(m_enemyModel.RobotData.m_team, m_currentCoverIndex.Value);
                // Adding 180 reverses the cover's yaw: a cover at local y 30 gives the robot 210,
                // and the robot's own x and z angles are kept.
                float rotaionY = cp.targetTransform.localEulerAngles.y + 180;
                m_enemyModel.transform.localEulerAngles = new Vector3(m_enemyModel.transform.localEulerAngles.x, rotaionY, m_enemyModel.transform.localEulerAngles.z);
                TaskStatus result= TaskStatus.Success;
                return result;
            }
        }
        #endregion
    }
}
