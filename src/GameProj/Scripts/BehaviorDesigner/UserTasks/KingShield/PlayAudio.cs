/*
 * Action that plays the inspector-set sound ID on the enemy's audio source with the given delay
 * each time it updates, and always succeeds.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class PlayAudio : Action
    {
        [SerializeField]
        string m_audioName;
        [SerializeField]
        float m_delay;
      
        EnemyModel m_king;

        public override void OnStart()
        {
            m_king = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            AudioMusicManager.PlayEffectByID(m_audioName, m_king.Audio, m_delay);
            return TaskStatus.Success;
        }
    }
}
