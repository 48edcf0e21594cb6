/*
 * Builds the list of firing positions around every cover point and stores them in shared tree
 * variables. OnStart publishes the per-cover slot count as m_blindCount and clears the shared list
 * and dictionary, so each run rebuilds them rather than appending. OnUpdate fails until the enemy
 * model reports Loaded, then fills both. Each cover adds nine positions in a row, the layout
 * SetMoveNextTarget relies on when it indexes by cover index times slot count.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    /// <summary>
    /// 获取铁一射击点
    /// </summary>
    [TaskCategory("Enemy/zombie")]
    public class SetAiBlindageAllTarget : Action
    {
        private int m_blindCount = 9;
        private float m_back_distance = 1.8f;
        private readonly float m_distance = 0.25f;

        private SharedDicVec3 m_dicVec3;
        private SharedVec3List m_allBlindageTarget;
        private EnemyModel m_enemyModel;
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }
        public override void OnStart()
        {
            //准备请求路线次数
            Owner.SetVariableValue("m_blindCount", m_blindCount);
            //重置射击点
            m_allBlindageTarget = Owner.GetVariable("m_allBlindageTarget") as SharedVec3List;
            m_allBlindageTarget.Value.Clear();
            //重置字典表
            m_dicVec3 = Owner.GetVariable("m_allBlindageDic") as SharedDicVec3;
            m_dicVec3.Value.Clear();
        }
        public override TaskStatus OnUpdate()
        {
            if (!m_enemyModel.Loaded)
            {
                return TaskStatus.Failure;
            }
            else
            {
                //获取每个新点位射击方位
                GetAllTarget();
                return TaskStatus.Success;
            }
        }

        /// <summary>
        /// 获取射击方位
        /// </summary>
        private void GetAllTarget()
        {
            // The distance behind the cover is the enemy's attack distance, or 3 when that is -1.
            m_back_distance = m_enemyModel.atk_distance != -1 ? m_enemyModel.atk_distance : 3f;
            CoversManager m_coversManager = CoversManager.Instance;
            //循环每个射击点
            for (int i = 0; i < m_coversManager.GetPosListCount(); i++)
            {
                Transform t = m_coversManager.getItemByIndex(i).targetTransform;
                //射击方位
                for (int j = 0; j < m_blindCount; j++)
                {      
                    Vector3 direction;
                    if (j == 0)
                    {
                        direction = Vector3.zero;
                    }
                    else if (j < 5)
                    {
                        direction = Vector3.left;
                    }
                    else
                    {
                        direction = Vector3.right;
                    }
                    // Slot 0 sits at the centre, slots 1 to 4 step left by 0.25, 0.5, 0.75 and
                    // 1.0, and slots 5 to 8 step right by 1.25 up to 2.0, because the step is j
                    // times m_distance.
                    Vector3 delta = direction * (j * m_distance);
                    // The offset is rotated by the cover's rotation, so back and sideways follow
                    // the cover's facing rather than world axes.
                    Vector3 next = t.position + t.transform.rotation * (Vector3.back * m_back_distance + delta);
                    m_allBlindageTarget.Value.Add(next);
                    Blindage item;
                    item.name = t.gameObject.name;
                    item.layer = t.gameObject.layer;
                    item.point = j;
                    item.blindage = i;
                    m_dicVec3.Value.Add(next, item);
                }
            }
        }
    }
}
