/*
 * Stores false for the IsFortressFeature flag in ObscuredPrefs, then shows a FeatureUI aimed at
 * this enemy with the value 2.0 and a fixed text label.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Fort")]
	public class FortressCloseScript : Action 
	{
		private EnemyModel m_enemyModel;
		
		public override void OnAwake()
		{
			m_enemyModel = transform.GetComponent<EnemyModel>();
		}
	    
		public override TaskStatus OnUpdate()
	    {   
			// Once this is false, the IsFortressFeature conditional fails on later checks.
			ObscuredPrefs.SetBool("IsFortressFeature", false);
			
			FeatureUI featureUI = FeatureUI.Create();
			featureUI.SetTarget(m_enemyModel.transform, 2.0f, "破坏金库， 炸毁基地");

	        return TaskStatus.Success;
	    }
	}
}
