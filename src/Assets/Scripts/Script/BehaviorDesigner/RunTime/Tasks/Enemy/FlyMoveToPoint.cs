/*
 * Behavior-tree action that, on each update, reads the shared m_nextTarget and starts a
 * five-second eased DOTween move toward it. It succeeds immediately rather than waiting;
 * IsFlyAiArrived checks arrival.
 */
using UnityEngine;
using Mogo.Util;
using System;
using Object = UnityEngine.Object;
using DG.Tweening;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Uav")]
	public class FlyMoveToPoint : Action
	{
        private EnemyModel m_enemyModel;

        private SharedVector3 m_nextPoint;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
			m_nextPoint = Owner.GetVariable("m_nextTarget") as SharedVector3;
            m_enemyModel.transform.DOMove(m_nextPoint.Value, 5).SetEase(Ease.InOutQuart);

            TaskStatus sta = TaskStatus.Success;
            return sta;
        }
	}
}
