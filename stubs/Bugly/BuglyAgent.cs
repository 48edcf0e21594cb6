// Stand-in for the Bugly crash report SDK (BuglyAgent): plain replacement, nothing is reported.
using UnityEngine;

public enum LogSeverity
{
    Log
}

public static class BuglyAgent
{
    static bool s_debugMode;

    public static void ConfigDebugMode(bool enable)
    {
        s_debugMode = enable;
    }

    public static void ConfigDefault(string channel, string version, string user, long delay) { }
    public static void InitWithAppId(string appId) { }
    public static void EnableExceptionHandler() { }

    public static void PrintLog(LogSeverity level, string format, params object[] args)
    {
        if (s_debugMode)
        {
            Debug.Log(args.Length > 0 ? string.Format(format, args) : format);
        }
    }
}
