/*
 * Starts a reload by playing the weapon's reload sound at the enemy and cross-fading DownMask2
 * into a reload clip over 0.5 s; AcChangeOver refills the magazine.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcChangeBullet : Action
    {
		private Animator m_animator;
		private EnemyModel m_enemyModel;
		private SharedInt m_stand;
		
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			m_animator = m_enemyModel.Animator;
			m_stand = (SharedInt)Owner.GetVariable("m_stand");
        }		
        public override TaskStatus OnUpdate()
        {		
			AudioMusicManager.Play3DEffectByID(m_enemyModel.WeaponData.sound_reload, m_enemyModel.audio, false);
			// m_stand is 0 after AcPlayAim's StandAim; any other value picks the crouch clip.
			if (m_stand.Value == 0)
			{
				m_animator.CrossFade("DownMask2.StandReload", 0.5f);
			}
			else
			{
				m_animator.CrossFade("DownMask2.CrouchReload", 0.5f);
			}
			return TaskStatus.Success;
        }
    }
}
