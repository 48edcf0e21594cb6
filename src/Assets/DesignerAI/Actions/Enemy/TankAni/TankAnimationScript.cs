/*
 * Plays or stops the tank's wheel animation and its looping roar sound, depending on the
 * serialized stop flag. The wheel, track and gun Animation components are found once in OnAwake by
 * child name.
 */
using System;
using UnityEngine;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/TankAi")]
	class TankAnimationScript : Action
	{
		[SerializeField] string m_wheelDirection;//轮子方向 前后左右
		[SerializeField] bool   m_stopFlag;//停止动画
        Animation m_TankAnimation;
		Animation m_TankTrackAnimation;
		Animation m_TankGunAnimation;
        AudioSource m_audio;

        public override void OnAwake()
		{
            m_audio = GetComponent<AudioSource>();
            m_TankAnimation = transform.FindChild("tank_wheel").GetComponent<Animation>();
			m_TankTrackAnimation = transform.FindChild("tank_track").GetComponent<Animation>();
			m_TankGunAnimation = transform.FindChild("tank_gun").GetComponent<Animation>();

		}

		public override TaskStatus OnUpdate()
		{
			// The track and gun also play only in story level 5 with the "skin_qiaoqi" direction;
			// every other case plays only the wheel clip named by m_wheelDirection.
			if (!m_stopFlag)
			{
				//新手特殊走法
				if (GlobalLevelData.Instance.IsStory() && (int)GlobalLevelData.Instance.levelNum == 5 && m_wheelDirection == "skin_qiaoqi")
				{
					m_TankAnimation.Play(m_wheelDirection);
					m_TankTrackAnimation.Play();
					m_TankGunAnimation.Play();
				}
				else
				{
					m_TankAnimation.Play(m_wheelDirection);
				}
                AudioMusicManager.PlayEffectByID("Boss_Tank_Roar",m_audio, 0f, true, false);
			}
			else
			{
				// Stopping halts only the wheel animation, along with the roar sound.
				m_TankAnimation.Stop();
                AudioMusicManager.StopEffectByID("Boss_Tank_Roar");
            }
			return TaskStatus.Success;
		}

	}

}
