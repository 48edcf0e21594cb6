/*
 * Behavior-tree action that snaps the enemy's rotation to match the scene object named "blindage_"
 * plus the last entry of attack_pos, and returns Success on every update. OnAwake must run first
 * so the EnemyModel reference is cached.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Bust")]
    public class FixRotation : Action
    {
        private EnemyModel m_enemyModel;

        public FixRotation()
        {
        }

        public override void OnAwake()
        {
            this.m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            string str = string.Format("{0}{1}", "blindage_", this.m_enemyModel.attack_pos[this.m_enemyModel.attack_pos.Length - 1]);
            GameObject gameObject = GameObject.Find(str);
            if (!this.m_enemyModel.transform.rotation.Equals(gameObject.transform.rotation))
            {
                this.m_enemyModel.transform.rotation = gameObject.transform.rotation;
            }
            return TaskStatus.Success;
        }
    }
}
