/*
 * Starts a camera animation through CameraManager with the configured clip name, the camera
 * transform held in m_CameraTra, and this enemy's numeric enemy_type as a string, then returns
 * Success in the same tick.
 */
using UnityEngine;
using System;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Common")]
    public class AcPlayCameraAction : Action
    {
        [SerializeField]
        private SharedString m_Clipname;
        [SerializeField]
        private SharedTransform m_CameraTra;
        private EnemyModel m_enemyModel;
        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            CameraManager.GetInstance().PlayCamAnimation(m_Clipname.Value, m_CameraTra.Value, m_enemyModel.enemy_type.ToString());
            return TaskStatus.Success;
        }
    }
}
