/*
 * Static wrappers that pass level and task begin, complete and fail calls straight to the DCLevels
 * and DCTask analytics classes.
 */
using UnityEngine;

public class DRLevels
{
    public static void begin(string levelId)
    {
        DCLevels.begin(levelId);
    }
    public static void complete(string levelId)
    {
        DCLevels.complete(levelId);
    }
    public static void fail(string levelId, string failPoint)
    {
        DCLevels.fail(levelId, failPoint);
    }
}

public class DRTask
{
    public static void begin(string taskId, int taskType)
    {
        // The integer task type is cast directly to DCTaskType without any range check.
        DCTask.begin(taskId, (DCTaskType)taskType);
    }

    public static void complete(string taskId)
    {
        DCTask.complete(taskId);
    }

    public static void fail(string taskId, string reason)
    {
        DCTask.fail(taskId, reason);
    }
}
