/*
 * Three behavior-tree actions for an enemy that holds a hostage. Each finds the hostage through
 * EnemyBornManager by the enemy's Level_ID and fails when none exists. kidnapInit waits until the
 * enemy model is loaded and then publishes the hostage object as SurrenderGo. KidnapPeople turns
 * the enemy toward the hostage's hit point. DelayKill faces the hostage, sets the hostage tree's
 * m_aiState to 2, plays a voice clip, and starts a countdown whose expiry kills the hostage.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Kidnap")]
    public class DelayKill : Action
    {
		private int m_kidnapID;
		public EnemyModel m_peopleTrans = null;
		private EnemyModel m_enemyModel;
		private CountDownView m_view;

		public DelayKill()
		{
		}
        public override void OnAwake()
        {
			m_peopleTrans = null;
			m_view = null;
			m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
			m_peopleTrans = EnemyBornManager.Instance.GetPeople(m_enemyModel.Level_ID);
			if(m_peopleTrans!=null)
			{
				transform.LookAt(m_peopleTrans.transform);
				m_peopleTrans.BehaviorTree.SetVariableValue("m_aiState", 2);
				// An enemy_model of "8" selects the female clip, and every other value selects the
				// male clip.
				if (m_peopleTrans.enemy_model == "8")
				{
					AudioMusicManager.PlayEffectForceByID("AI_Famale_01", m_peopleTrans.Audio);
				}
				else
				{
					AudioMusicManager.PlayEffectForceByID("AI_male_01", m_peopleTrans.Audio);
				}
                // The countdown lasts Item_power seconds and is shown half a unit above the
                // hostage's hit point.
                m_view = CountDownCtrl.Instance.Create((float)m_enemyModel.Item_power, m_peopleTrans.HitPoint.transform.position + Vector3.up * 0.5f, m_enemyModel.name);
				// Each successful update creates a new countdown view and subscribes to it.
				m_view.m_onTimeover += SendPeopleDead;
				return TaskStatus.Success;
			}
			else
			{
				return TaskStatus.Failure;	
			}
        }
		void SendPeopleDead()
		{
			// The handler uses m_peopleTrans and m_view as they stand when the timer fires, then
			// unsubscribes itself from that view.
			m_peopleTrans.SelfDead();
			m_view.m_onTimeover -= SendPeopleDead;
		}		
    }
	[TaskCategory("Kidnap")]
    public class KidnapPeople : Action
    {
        private int m_kidnapID;
        public EnemyModel m_peopleTrans = null;
        private EnemyModel m_enemyModel;

		public KidnapPeople()
		{
			
		}
		public override void OnStart()
		{
			m_enemyModel = GetComponent<EnemyModel>();
			m_peopleTrans = null;
		}

        public override TaskStatus OnUpdate()
        {
            m_peopleTrans = EnemyBornManager.Instance.GetPeople(m_enemyModel.Level_ID);
            if (m_peopleTrans != null)
            {
                m_enemyModel.transform.LookAt(m_peopleTrans.HitPoint.transform);

                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }
    }
	[TaskCategory("Kidnap")]
    public class kidnapInit : Action
    {
        EnemyModel m_enemyModel;
        public override void OnAwake()
        {
			m_enemyModel = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            // Fails on every update until the model has loaded, so the tree can retry this task.
            if (m_enemyModel.Loaded)
            {
                EnemyModel people = EnemyBornManager.Instance.GetPeople(m_enemyModel.Level_ID);
                if (people != null)
                {
                    Owner.SetVariableValue("SurrenderGo", people.gameObject);
                    return TaskStatus.Success;
                }
            }
            return TaskStatus.Failure;     
        }       
    }
}
