//活动任务状态（UDActMission.TasksStates）：1未完成 2可领取 3已领取
public enum E_MissionState
{
    UnFinished = 1,
    FinishedNoAward = 2,
    Award = 3,
}
