/*
 * Holds an RPG aim pose: cross-fades to RpgAimed, sets both mask layers to Empty0, and stores a
 * random aim offset between -0.3 and 0.3 in m_r_aim, as AcPlayAim does for guns.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcPlayRpgAim : Action
    {	
		private EnemyModel m_enemyModel;
		private Animator m_animator;
		public bool fire;
		public int m_rpg;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			m_animator = m_enemyModel.Animator;
        }		
        public override TaskStatus OnUpdate()
        {	
			Owner.SetVariableValue("m_r_aim", Random.Range(-0.3f, 0.3f));		
			RpgAim();
			return TaskStatus.Success;
        }		
		/// <summary>
		/// 播放瞄准
		/// </summary>
		private void RpgAim()
		{
			m_animator.CrossFade("Base Layer.RpgAimed",0.1f);
			m_animator.CrossFade("DownMask.Empty0",0.1f);
			m_animator.CrossFade("DownMask2.Empty0",0.1f);
		}
    }
}
