/*
 * Drives a behavior-tree surrender step. On awake it listens for WHOKIDNAP on its own EnemyModel,
 * and a state-2 event records the kidnapper, copies the state into "m_aiState", watches that
 * kidnapper's ENEMYDEAD and stops listening. When the kidnapper dies, "m_aiState" becomes 3 and
 * its countdown closes.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	//항복
	[TaskCategory("Surrender")]
	public class SurrenderInit : Action
	{
		private EnemyModel m_kidnapModel;
		private EnemyModel m_enemyModel;

		public override void OnAwake()
		{
			m_enemyModel = GetComponent<EnemyModel>();
			m_kidnapModel = null;

			vp_TargetEvent<EnemyModel, int>.Register(m_enemyModel, EventName.WHOKIDNAP, this.OnKidNap); 
		}	

		public override void OnStart()
		{
			var kidnapGO = Owner.GetVariable("KidnapGO") as SharedGameObject;
			// Replaces any kidnapper recorded earlier with the one held in the "KidnapGO" shared
			// variable.
			m_kidnapModel = kidnapGO.Value.GetComponent<EnemyModel>();
		}

		void OnKidNap(EnemyModel model, int state)
		{
			// Any other state is ignored and leaves the listener registered.
			if(state == 2)
			{
				m_kidnapModel = model;
				vp_TargetEvent.Register(m_kidnapModel, EventName.ENEMYDEAD, this.OnEnemyDead);

				Owner.SetVariableValue("m_aiState", state);

				vp_TargetEvent<EnemyModel, int>.Unregister(m_enemyModel, EventName.WHOKIDNAP, this.OnKidNap); 
			}
		}

		void OnEnemyDead()
		{
			Owner.SetVariableValue("m_aiState", 3); //항복끝
			// The countdown is closed by the kidnapper's object name.
			CountDownCtrl.Instance.Close(m_kidnapModel.name);

			
			vp_TargetEvent.Unregister(m_kidnapModel, EventName.ENEMYDEAD, this.OnEnemyDead);
			
			vp_TargetEvent<EnemyModel, int>.Unregister(m_enemyModel, EventName.WHOKIDNAP, this.OnKidNap); 
		}
	}
}
