/*
 * Conditional task that succeeds when EnemyBornManager.LastWave is above the wave stored in the
 * tree's m_wave variable, and fails otherwise.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityQuaternion;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTime;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class IsNewWave : Conditional
    {
        SharedInt m_wave = 0;

        public override void OnAwake()
        {
            m_wave = Owner.GetVariable("m_wave") as SharedInt;
            // Seeding m_wave with the current wave means a wave already under way at awake is not
            // reported as new.
            Owner.SetVariableValue("m_wave", (int)EnemyBornManager.LastWave);
        }


        public override TaskStatus OnUpdate()
        {
            if (m_wave.Value < (int)EnemyBornManager.LastWave)
            {
                // For example, with 2 stored and LastWave at 3, the task stores 3 and succeeds,
                // and later updates fail until LastWave grows again.
                Owner.SetVariableValue("m_wave", (int)EnemyBornManager.LastWave);
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}
