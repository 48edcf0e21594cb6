/*
 * Puts the enemy into a standing or crouching aim pose at random, records the pose in m_stand (0
 * stand, 1 crouch) for AcChangeBullet, and stores a random aim offset between -0.3 and 0.3 in
 * m_r_aim.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcPlayAim : Action
    {	
		private EnemyModel m_enemyModel;
		private Animator m_animator;
		public bool fire;
		public int m_rpg;
		private SharedDicVec3 m_dicVec3;
		private SharedVector3 m_nextTarget;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			m_animator = m_enemyModel.Animator;
			m_dicVec3 = (SharedDicVec3)Owner.GetVariable("m_allTargetDic");
			m_nextTarget = (SharedVector3)Owner.GetVariable("m_nextTarget");
        }		
        public override TaskStatus OnUpdate()
        {	
			Owner.SetVariableValue("m_r_aim", Random.Range(-0.3f, 0.3f));		
			PlayAim();
			return TaskStatus.Success;
        }		
		/// <summary>
		/// 播放瞄准
		/// </summary>
		private void PlayAim()
		{
			Blindage bd;
			bool succ = m_dicVec3.Value.TryGetValue(m_nextTarget.Value,out bd);
			// When firing, crouching is possible only if the target is in m_allTargetDic with the
			// Empty layer, at chance shot_crouch; otherwise aiming uses aim_crouch. E.g.
			// aim_crouch 0.3 with a roll of 0.2 crouches, a roll of 0.5 stands.
			if(fire)
			{
				if(succ && bd.layer == Layers.Empty)
				{
					//如果是空区域
					float r = Random.Range(0.0f,1.0f);
					if(r < m_enemyModel.shot_crouch)
					{
						CrouchAim();
					}
					else
					{
						StandAim();
					}
				}
				else 
				{
					StandAim();
				}
			}
			else 
			{
				float r = Random.Range(0.0f,1.0f);
				if(r < m_enemyModel.aim_crouch)
				{
					CrouchAim();
				}
				else
				{
					StandAim();
				}
			}	
		}
		void StandAim()
		{
			Owner.SetVariableValue("m_stand", 0);
			// Both mask layers go to Empty0, clearing a reload or hit clip that AcChangeBullet or
			// AcPlayHit put on DownMask2.
			m_animator.CrossFade("Base Layer.StandingAimed",0.1f);
			m_animator.CrossFade("DownMask.Empty0",0.1f);
			m_animator.CrossFade("DownMask2.Empty0",0.1f);
		}
		void CrouchAim()
		{
			Owner.SetVariableValue("m_stand", 1);
			m_animator.CrossFade("Base Layer.CrouchAimed",0.1f);
			m_animator.CrossFade("DownMask.Empty0",0.1f);
			m_animator.CrossFade("DownMask2.Empty0",0.1f);
		}
    }
}
