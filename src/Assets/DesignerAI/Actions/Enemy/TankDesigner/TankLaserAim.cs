/*
 * Spawns the "laser" prefab listed in EnemyEffectSheet as a child of the tank, aimed at the target
 * cached in OnAwake, and starts its looping sound. The laser is shared through "m_laser". A
 * four-second timer then destroys it, stops the sound and clears the variable; TankAimScript and
 * TankResetData read the same variable.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/TankAi")]
	public class TankLaserAim : Action
	{	
		EnemyModel m_enemyModel;
		GameObject m_laser;
		Transform  m_aniPos;
		Transform  m_target;
	    AudioSource m_audio;

        public override void OnAwake()
		{
            m_audio = GetComponent<AudioSource>();
            m_enemyModel = GetComponent<EnemyModel>();
			m_aniPos = m_enemyModel.GetComponentInChildren<FootPoint>().transform;
			m_target = GameModeManager.Instance.GetEnemyTarget(1, m_enemyModel.enemy_type, EnemyModel.E_TEAM.None);
		}
		
		public override TaskStatus OnUpdate()
		{
			CreateLaserEffect();
			return TaskStatus.Success;
		}

		/// <summary>
		/// 创建激光特效实物
		/// </summary>
		void CreateLaserEffect()
		{
			string prefabPath;
			bool isHave = EnemyEffectSheet.EffectSheet.TryGetValue("laser",out prefabPath);
			// Without a "laser" entry, nothing is created and the task still succeeds.
			if (isHave)
			{
				m_laser = Object.Instantiate(Resources.Load(prefabPath)) as GameObject;
				m_laser.transform.SetParent(m_enemyModel.transform);
				m_laser.transform.position = m_aniPos.position;
				m_laser.transform.LookAt(m_target);
				Owner.SetVariableValue("m_laser", m_laser);//设置给共享变量

                AudioMusicManager.PlayEffectByID("Boss_Tank_Laser",m_audio, 0f, true, false);
                //计时4秒后销毁自己
                TimerUtil.In(4f, Destroy);
			}
		}

		void Destroy()
		{
			if (m_laser != null)
			{
                AudioMusicManager.StopEffectByID("Boss_Tank_Laser");
                Object.Destroy(m_laser);
				m_laser = null;
				Owner.SetVariableValue("m_laser", m_laser);//记录到共享变量
			}
		}
	}
}
