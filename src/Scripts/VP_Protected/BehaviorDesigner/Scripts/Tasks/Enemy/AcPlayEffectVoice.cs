/*
 * Plays or stops a named sound effect for the enemy depending on m_IsPlay; playback starts after
 * m_DelayTime at the model's audio source, and stopping goes by the effect name alone.
 */
using UnityEngine;
using System;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcPlayEffectVoice : Action
    {
        [SerializeField]
        private SharedString m_voiceName;
        [SerializeField]
        private SharedInt m_playTimes;
        [SerializeField]
        private SharedBool m_IsPlay;
        [SerializeField]
        private SharedFloat m_DelayTime;
        private EnemyModel m_enemyModel;
        private TaskStatus ret;
        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            if (m_IsPlay.Value)
            {
                // Any requested count above 1 uses the repeated-play call with a count of 2; a
                // count of 1 or less plays once.
                if (m_playTimes.Value > 1)
                {
                    AudioMusicManager.PlayEffectByIDSpecityTimes(m_enemyModel.Audio, m_voiceName.Value, 2, m_DelayTime.Value);
                }
                else
                {
                    AudioMusicManager.PlayEffectByID(m_voiceName.Value, m_enemyModel.Audio, m_DelayTime.Value);
                }
            }
            else
            {
                AudioMusicManager.StopEffectByID(m_voiceName.Value);
            }
            return TaskStatus.Success;
        }
    }
}
