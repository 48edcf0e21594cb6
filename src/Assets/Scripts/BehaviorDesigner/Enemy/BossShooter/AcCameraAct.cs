/*
 * Behavior tree action that, only in story levels, creates a camera for the action ID in
 * m_ActionID and plays its camera action; in any level it reports Success.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class AcCameraAct : Action
    {
        [SerializeField]
        public SharedInt m_ActionID;

        public override TaskStatus OnUpdate()
        {
            if (GlobalLevelData.Instance.IsStory())
            {
                CameraManager mgr = CameraManager.GetInstance();
                mgr.CreateCamera(m_ActionID.Value, null);
                mgr.playCameraAction();
            }
            return TaskStatus.Success;
        }
    }
}
