/*
 * Conditional that succeeds only while the enemy's item value is exactly 403.
 */
using UnityEngine;

using Object = UnityEngine.Object;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Uav")]
    internal class IsHaveLifeAdd : Conditional
    {
        [SerializeField]
        private string m_skillId;
        [SerializeField]
        private string m_param;

        private EnemyModel m_enemyModel;  
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus sta = TaskStatus.Failure;
            int id = m_enemyModel.GetItemValue();
            // For this id, AcUseItem runs its area heal.
            if(id == 403)
            {
                sta = TaskStatus.Success;
            }
            return sta;
        }
    }
}
