/*
 * Starts the cannon's shared timer. When the tree variable m_aiTime is zero or below, it stores an
 * absolute deadline of Time.time plus a duration and succeeds; while a deadline is stored, it
 * fails.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Cannon")]
    public class SetCannonAiTimeBegin : Action
    {
        [SerializeField]
        public float m_aiTime;
        [SerializeField]
        string m_lowtime = null;
        [SerializeField]
        string m_uppertime = null;
        private Cannon m_cannon;


        public override void OnAwake()
        {
            m_cannon = GetComponent<Cannon>();
        }


        public override TaskStatus OnUpdate()
        {

            TaskStatus ret;

            //通用计时器
            SharedFloat m_time = Owner.GetVariable("m_aiTime") as SharedFloat;

            // A stored deadline is Time.time plus a duration, so it stays positive, and this task
            // keeps failing until something else sets m_aiTime back to zero or below.
            if (m_time.Value <= 0)
            {
                if ((m_lowtime != null) && (!m_lowtime.Equals(string.Empty)))
                {
                    float aiTime = m_cannon.getValueByName(m_lowtime);
                    if (!string.IsNullOrEmpty(m_uppertime))
                    {
                        // Example: with Time.time 10, a low value of 2 and an upper value of 4,
                        // the deadline falls between 12 and 14.
                        aiTime = Random.Range(aiTime, m_cannon.getValueByName(m_uppertime));
                    }
                    Owner.SetVariableValue("m_aiTime", Time.time + aiTime);
                }
                else
                {
                    // This is the inspector field m_aiTime, not the shared variable of the same
                    // name.
                    float aiTime = m_aiTime;
                    Owner.SetVariableValue("m_aiTime", Time.time + aiTime);
                }

              

                ret = TaskStatus.Success;
            }
            else
            {
                ret = TaskStatus.Failure;
            }

            return ret;
        }

    }
}
