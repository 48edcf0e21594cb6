/*
 * Conditional behaviour-tree task that reads the enemy's weapon data on every tick. It fails when
 * wpn_type equals 2 and succeeds for any other value.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
	public class NotSniper : BehaviorDesigner.Runtime.Tasks.Conditional
	{
        EnemyModel m_enemyModel;
        public NotSniper() : base()
        {
        }
        public override void OnAwake()
        {
            // Cached once here; OnUpdate reads WeaponData through this reference on every tick.
            this.m_enemyModel = base.GetComponent<EnemyModel>();
        }
        public override TaskStatus OnUpdate()
        {
            TaskStatus result;
            if (this.m_enemyModel.WeaponData.wpn_type == 2f)
            {
                result = TaskStatus.Failure;
            }
            else
            {
                result = TaskStatus.Success;
            }
            return result;
        }

	}
}
