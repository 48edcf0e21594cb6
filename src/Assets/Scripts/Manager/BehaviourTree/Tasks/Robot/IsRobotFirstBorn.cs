/*
 * Succeeds only while the owning enemy's RobotData still has m_firstSpawn set. RobotData starts
 * that flag as true, so a tree branch can run first-spawn behaviour.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Robot")]
	public class IsRobotFirstBorn : Conditional
	{
		private EnemyModel m_enemyModel;

		public override void OnAwake()
		{
			this.m_enemyModel = base.GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
			return (!this.m_enemyModel.RobotData.m_firstSpawn) ? TaskStatus.Failure : TaskStatus.Success;
		}
	}
}
