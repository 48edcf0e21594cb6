/*
 * Behavior-tree action that heals living, damaged enemies near this one. On each update it gathers
 * enemy-layer colliders within m_radius, finds each one's parent EnemyModel, and sends a heal
 * event. The heal amount is drawn at random from this enemy's item damage range. The task succeeds
 * if any heal was sent and fails otherwise.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcCureEnemys : Action
    {
		private EnemyModel m_enemyModel;
        private bool m_cureOther = false;
		[SerializeField]
		private float m_radius = 100.0f; 
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
        }		
        public override TaskStatus OnUpdate()
        {
			TaskStatus ret = TaskStatus.Success;
			bool bSucess = DoCure();
			if(!bSucess)
			{
				ret = TaskStatus.Failure;
			}
			return ret;
        }		
		/// <summary>
		/// 给一个敌人加血
		/// </summary>
		/// <param name="e"></param>
		private bool AddHp(EnemyModel e)
		{
            bool sucess = false;

			// Only living enemies below full health qualify. For example, 50 of 100 HP passes,
			// while 100 of 100 gives 1 and is skipped.
			if(e.Enemy_CurrentHp > 0 && e.Enemy_CurrentHp / e.enemy_HP < 1.0f)
			{
                sucess = true;
                float v = UnityEngine.Random.Range(m_enemyModel.ItemData.Item_damage_lower, m_enemyModel.ItemData.Item_damage_upper);
				vp_TargetEvent<float>.Send(e.gameObject, EventName.ADDENEMYHP, v, vp_TargetEventOptions.DontRequireReceiver);
			}
            return sucess;
		}
		private bool DoCure()
		{
            bool sucess = false;
			int enemyLayerMask = 1 << Layers.Enemy;
			Collider[] cols = Physics.OverlapSphere(transform.position, m_radius, enemyLayerMask);
			foreach (var c in cols)
			{
				EnemyModel model = c.GetComponentInParent<EnemyModel>();
				// |= keeps success true once any heal has been sent. An enemy with several
				// colliders in range is healed once per collider.
				sucess |= AddHp(model);
			}
            return sucess;
		}
    }
}
