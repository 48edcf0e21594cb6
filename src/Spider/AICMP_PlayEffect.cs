/*
 * Schedules a spider effect for m_delayPlay seconds later and succeeds at once, without waiting
 * for it.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;

    [TaskCategory("Enemy/Spider")]
    class AICMP_PlayEffect : Action
    {
        [SerializeField]
        private string m_effectName = null;
        [SerializeField]
        private float m_destroy = 0;
        [SerializeField]
        bool m_bWorld;
        [SerializeField]
        float m_delayPlay = 0;
        public bool noDestory;
        public int tagetType;
        private EnemyModel model;
        private Transform targetTr;
        public override void OnStart()
        {
            // The model is cached on start because the delayed Play call needs its transform.
            model = GetComponent<EnemyModel>();
        }
        public override TaskStatus OnUpdate()
        {
            TimerUtil.In(m_delayPlay, Play);
            return TaskStatus.Success;
        }
        private void Play()
        {
            // Plays the fixed effect key "spiderChuChang" at the model's transform with identity
            // rotation, passing m_destroy through.
            PlayEffectView.Play("spiderChuChang", m_destroy, model.transform, Quaternion.identity);
        }
    }
}
