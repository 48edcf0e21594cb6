/*
 * Teleports the enemy to a random attack point. A name drawn from model.attack_pos selects the
 * child "blindage_" plus that name under the spawn manager's Blindage root.
 */
namespace BehaviorDesigner.Runtime.Tasks
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;

    [TaskCategory("Enemy/Spider")]
    class AICMP_SetPosToAtkPoint : Action
    {
        private EnemyModel model;
        public override void OnAwake()
        {
            base.OnAwake();
            model = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            // The integer overload of Random.Range excludes the upper bound, so the index runs
            // from 0 to Length - 1.
            int index = UnityEngine.Random.Range(0, model.attack_pos.Length);
            string name = model.attack_pos[index];
            Transform tr = EnemyBornManager.Instance.Blindage.Find("blindage_" + name);
            model.transform.position = tr.position;
            return TaskStatus.Success;
        }
    }
}
