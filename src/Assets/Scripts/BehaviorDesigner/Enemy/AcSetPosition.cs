/*
 * Behavior tree action that places its own transform in one of three ways. When m_target is set,
 * it copies that transform's position and rotation. Otherwise it tweens to m_targetPos over two
 * seconds when AnimIsMove is true, or snaps to m_targetPos; these last two cases also zero the
 * rotation.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Common")]
    public class AcSetPosition : Action
    {
        [SerializeField]
        private SharedTransform m_target;
        [SerializeField]
        private SharedVector3 m_targetPos;

        private Transform m_transform;

        [SerializeField]
        private bool AnimIsMove=false;

        public override void OnAwake()
        {
            m_transform = transform;
        }

        public override void OnStart()
        {

        }

        public override TaskStatus OnUpdate()
        {
			if(m_target.Value!=null)
			{
				m_transform.position = m_target.Value.position;

            	m_transform.eulerAngles = m_target.Value.eulerAngles;
			}
            else if(AnimIsMove==true)
            {
                //切换摄像机的角度
                m_transform.eulerAngles = Vector3.zero;

                // DOTween plays the move over time, so the task returns Success before the object
                // arrives.
                m_transform.DOMove(m_targetPos.Value, 2f);
            }
            else
            {
                m_transform.position = m_targetPos.Value;

                m_transform.eulerAngles = Vector3.zero;
            }

            return TaskStatus.Success;
        }

    }
}
