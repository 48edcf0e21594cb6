/*
 * Behavior tree action that looks up the scene objects named BossPos and CameraPos on every update
 * and stores their transforms in the shared variables m_BossTra and m_CameraTra. A missing object
 * logs a warning and leaves its shared variable unchanged, while the other is still set. The task
 * reports Success regardless.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Common")]
    public class CamAcConfig : Action
    {
        [SerializeField]
       private SharedTransform m_BossTra;
        [SerializeField]
        private SharedTransform m_CameraTra;
        GameObject m_Boss;
        GameObject m_Camera;
        public override void OnAwake()
        {
      
        }

        public override TaskStatus OnUpdate()
        {
            m_Boss = GameObject.Find("BossPos");
            if (m_Boss == null)
            { LogSystem.Logger.LogWarning("BossPos is null !"); }
            m_Camera = GameObject.Find("CameraPos");
            if (m_Camera == null)
            { LogSystem.Logger.LogWarning("CameraPos is null !");}
            if (m_Boss)
            {
                m_BossTra.SetValue(m_Boss.transform);
            }
            if (m_Camera)
            {
                m_CameraTra.SetValue(m_Camera.transform);
            }
            return TaskStatus.Success;
        }

    }
}
