/*
 * Action that starts or ends the camera feature on the boss's target. OnStart reads m_target and,
 * if it is still zero, falls back to the blindage for the first attack position and writes that
 * back. The update sends either the begin event with the point or the end event, once per task
 * instance, because ret is never reset afterwards.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class SendFovToCam : Action
    {
        [SerializeField]
        bool m_fovTo;
        SharedVector3 m_tar;
        bool ret;
        EnemyModel m_enemy;

        public override void OnAwake()
        {
            m_enemy = GetComponent<EnemyModel>();
        }

        public override void OnStart()
        {
            m_tar = Owner.GetVariable("m_target") as SharedVector3;
            if(m_tar.Value == Vector3.zero)
            {
                var target = EnemyBornManager.Instance.Blindage.Find("blindage_" + m_enemy.attack_pos[0]);
                m_tar = target.transform.position;
                Owner.SetVariableValue("m_target", m_tar.Value);
            }
        }

        public override TaskStatus OnUpdate()
        {
            if (ret == false)
            {
                if (m_fovTo)
                {
                    vp_GlobalEvent<Vector3>.Send(EventName.CAMERA_FEATURE_BEGIN, m_tar.Value);
                }
                else
                {
                    vp_GlobalEvent.Send(EventName.CAMERA_FEATURE_END);
                }
                ret = true;
            }

            return TaskStatus.Success;
        }
    }
}
