/*
 * Behavior tree action that shows or hides the enemy by moving it 1000 units up when IsShowRole is
 * true and 1000 units down when false. It acts only if a scene object with the fixed name searched
 * for exists and carries a SkinnedMeshRenderer; otherwise nothing moves. Each run shifts it again,
 * so two runs with the same flag move it 2000 units.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    public class SetRoleVisible : Action
    {
        //AI控制器
        private EnemyModel m_enemyModel;

        [SerializeField]
        public bool IsShowRole;
    

        public override void OnAwake()
        {

            m_enemyModel = GetComponent<EnemyModel>();

        }

        public override TaskStatus OnUpdate()
        {

            GameObject player = GameObject.Find("m007_sqs");
            SkinnedMeshRenderer m_meshRenderer;
            if (player)
            {
                m_meshRenderer = player.GetComponent<SkinnedMeshRenderer>();
                if (m_meshRenderer)
                {
                    if (IsShowRole)
                    {
                        m_enemyModel.gameObject.transform.position += (Vector3.up * 1000);
                    }
                    else
                    {
                        m_enemyModel.gameObject.transform.position -= (Vector3.up * 1000);
                    }
                }
            }

            return TaskStatus.Success;
        }
    }
}
