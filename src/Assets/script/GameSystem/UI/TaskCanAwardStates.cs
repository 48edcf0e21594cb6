//活动任务状态（UDActMission.TasksStates）：1进行中 2可领取 3已领取
public enum TaskCanAwardStates
{
    Doing = 1,
    CanAward = 2,
    Awarded = 3,
}
