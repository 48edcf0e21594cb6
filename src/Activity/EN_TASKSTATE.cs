//活动任务状态：0不可显示 1未完成 2已完成（可领取） 3已领取
public enum EN_TASKSTATE
{
    HIDE = 0,
    UNFINISHED = 1,
    SHOW = 2,
    DONE = 3,
}
