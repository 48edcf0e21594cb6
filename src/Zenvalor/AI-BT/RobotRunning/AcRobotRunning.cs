/*
 * Behaviour-tree action that moves the robot by nav agent to the shared m_nextTarget and reports
 * arrival. OnStart issues the move when the model is loaded, alive and more than 0.8 units away.
 * Within 1 unit, OnUpdate stops the agent, snaps the robot onto the target and sends EnemyArrive;
 * otherwise it turns the robot toward the target and returns Failure.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Robot")]
    public class AcRobotRunning : BehaviorDesigner.Runtime.Tasks.Action
    {
        EnemyModel m_enemyModel;
        SharedVector3 m_nextTarget;
        SharedBool m_spawn;
        float distance;
        float moveSpeed;
        public AcRobotRunning() : base()
        {
        }
        public override void OnAwake()
        {
            base.OnAwake();
            this.m_enemyModel = base.GetComponent<EnemyModel>();
            this.m_nextTarget = base.Owner.GetVariable("m_nextTarget") as SharedVector3;
            this.m_spawn = base.Owner.GetVariable("m_spawn") as SharedBool;
            distance = 0;
            // Speed is read once in OnAwake, so later changes to Enemy_speed do not reach this
            // task.
            moveSpeed = m_enemyModel.Enemy_speed;
        }
        
        public override void OnStart()
        {
           
            Vector3 m_dest = m_nextTarget.Value;
            distance = Vector3.Distance(m_enemyModel.transform.position, m_dest);
            // At 0.9 units a move is issued, but OnUpdate already counts that as arrived (under 1)
            // and stops the agent. At 0.8 or less no move is sent.
            if (m_enemyModel.Loaded && distance > 0.8f && !m_enemyModel.IsDead())
            {         
                m_dest = m_nextTarget.Value;
                distance = Vector3.Distance(m_enemyModel.transform.position, m_dest);
                m_enemyModel.MoveByNavAgent(m_nextTarget.Value, moveSpeed);
            }
        }
        public override TaskStatus OnUpdate()
        {
            if (DistanceUtility.DistanceIsLess(this.m_enemyModel.transform.position, m_nextTarget.Value, 1f))
            {
                
                if (this.m_spawn.Value)
                {
                    m_spawn.Value = false;
                }
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnemyArrive", m_enemyModel.guideId);

                m_enemyModel.StopNavAgent();
                m_enemyModel.transform.position = m_nextTarget.Value;
                distance = 0;
                
                return TaskStatus.Success;
            }
            else
            {
                Vector3 toTarget = m_nextTarget.Value - m_enemyModel.transform.position;
                // Reached only when the robot is at least 1 unit away, so LookRotation never gets
                // a zero vector. At 60 fps, 10 * deltaTime covers about a sixth of the remaining
                // turn each frame.
                m_enemyModel.transform.rotation = Quaternion.Lerp(m_enemyModel.transform.rotation, Quaternion.LookRotation(toTarget), 10f * Time.deltaTime);

            }
            return TaskStatus.Failure;
        }
    }
}
