//调试日志输出
public class Debugger
{
    public static void Log(object message)
    {
        LogSystem.Logger.Log(message);
    }

    public static void LogWarning(object message)
    {
        LogSystem.Logger.LogWarning(message);
    }

    public static void LogError(object message)
    {
        LogSystem.Logger.LogError(message);
    }
}
