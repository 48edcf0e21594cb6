//活动任务进度的读取方式：1 读取默认值（UDActMgr.ReadDefault），2 统计数据
public enum EN_TASKTYPE
{
    DEFAULT = 1,
    STATISTICS = 2,
}
