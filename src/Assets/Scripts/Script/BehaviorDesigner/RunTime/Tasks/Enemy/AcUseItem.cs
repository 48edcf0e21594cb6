/*
 * Behavior tree action that acts on the enemy's current item id. Id 402 simply succeeds, and any
 * id without a case fails. Id 403 heals wounded enemy-layer colliders within m_radius, and
 * succeeds only if at least one of them was healed.
 */
using UnityEngine;
using DG.Tweening;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Uav")]
    public class AcUseItem : Action
    {
        private EnemyModel m_enemyModel;

        /// <summary>
        /// Search radius for healing, editable in the inspector, 100 units by default.
        /// </summary>
        [SerializeField]
        private float m_radius = 100.0f;        
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();          
        }     
                   
        public override TaskStatus OnUpdate()
        {
            int itemId = m_enemyModel.GetItemValue();
            TaskStatus sta = TaskStatus.Failure;
            switch (itemId)
            {
                case 402:
                    sta = TaskStatus.Success;
                    break;
                case 403://add hp 
                    bool bHit = DoCure();
                    if(bHit == false)
                    {
                        sta = TaskStatus.Failure;
                    }         
                    else
                    {
                        sta = TaskStatus.Success;
                    }
                   break;
            }
            return sta;
        }
        private bool AddHp(EnemyModel e)
        {
            bool bHit = false;
            // Only living, not fully healed targets qualify: 40 of 100 hp gives 0.4 and passes,
            // while 100 of 100 gives 1.0 and fails. The float cast keeps the ratio fractional.
            if (e.Enemy_CurrentHp > 0 && e.Enemy_CurrentHp / (float)e.enemy_HP < 1.0f)
            {
                bHit = true;
                // The heal amount comes from the healer's own item bounds, not from the target's
                // data.
                float hp = UnityEngine.Random.Range(m_enemyModel.ItemData.Item_damage_lower, m_enemyModel.ItemData.Item_damage_upper);

                // DontRequireReceiver lets the event be sent even when nothing on the target
                // listens for it.
                vp_TargetEvent<float>.Send(e.gameObject, EventName.ADDENEMYHP, hp, vp_TargetEventOptions.DontRequireReceiver);
            }
            return bHit;
        }
      
        private bool DoCure()
        {
            bool bHit = false;
            // The mask holds only the Enemy layer bit.
            Collider[] enemyCol = Physics.OverlapSphere(transform.position, m_radius, 1 << Layers.Enemy);
            for (int i = 0; i < enemyCol.Length; i++)
            {
                EnemyModel enemy = enemyCol[i].GetComponentInParent<EnemyModel>();
                // Using |= runs AddHp for every collider without short-circuiting, so the result
                // is true if any one of them was healed.
                bHit |= AddHp(enemy);
            }
            return bHit;
        }
    }
}
