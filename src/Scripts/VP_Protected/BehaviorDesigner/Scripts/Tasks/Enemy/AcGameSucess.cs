/*
 * Schedules a GAMESUCESS_MODE global event carrying this enemy's EnemyModel one second later and
 * returns Success at once, without waiting for the event.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcGameSucess : Action
    {	
		private EnemyModel m_enemyModel;
		
        public override TaskStatus OnUpdate()
        {
			m_enemyModel = GetComponent<EnemyModel>();
			TimerUtil.In(1f,GameSucess);
			TaskStatus ret = TaskStatus.Success;	
			return ret;
        }		
		
		private void GameSucess()
		{
			vp_GlobalEvent<EnemyModel>.Send(EventName.GAMESUCESS_MODE,m_enemyModel);
		}	
    }
}
