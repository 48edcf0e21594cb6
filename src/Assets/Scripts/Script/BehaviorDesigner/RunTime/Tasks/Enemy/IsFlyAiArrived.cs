/*
 * Conditional that succeeds while the enemy is within 0.5 units of the shared m_nextTarget and
 * fails otherwise. On success it sets the model's IsArrived flag, which this code never clears.
 */
using UnityEngine;
using Mogo.Util;
using System;
using Object = UnityEngine.Object;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Uav")]
	public class IsFlyAiArrived : Conditional
	{
        private EnemyModel m_enemyModel;
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus sta;
            

            float dis = 0f;
            SharedVector3 points = Owner.GetVariable("m_nextTarget") as SharedVector3;

            if (Utility3D.WithinRange(m_enemyModel.transform.position,
                               points.Value, 0.5f, out dis))
            {
				// This guide event carries the enemy's guideId and is sent on every successful
				// check, not only on the first arrival.
				vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnemyArrive", m_enemyModel.guideId);
				if(!m_enemyModel.IsArrived){
					m_enemyModel.IsArrived = true;
				}
                sta = TaskStatus.Success;              
            }
            else
            {
                sta = TaskStatus.Failure;
            }

            return sta;
        }
	}
}
