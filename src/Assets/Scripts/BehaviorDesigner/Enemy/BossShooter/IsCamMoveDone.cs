/*
 * In story levels, this condition fails until the camera manager reports its current action is
 * over; outside story levels, it succeeds at once.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossShooter")]
    class IsCamMoveDone : Conditional
    {
        public override TaskStatus OnUpdate()
        {
            if (GlobalLevelData.Instance.IsStory())
            {
                bool v = CameraManager.GetInstance().GetActionIsOver();
                if (v)
                {
                    return TaskStatus.Success;
                }
                return TaskStatus.Failure;
            }
            return TaskStatus.Success;

        }
    }
}
