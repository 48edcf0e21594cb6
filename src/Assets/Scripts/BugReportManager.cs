/*
 * Holds one shared instance that sets up the Bugly crash reporter and can build device and
 * graphics details as extra key/value data. BuglyInit configures the agent, registers the app id
 * from FunctionSwitch, and turns on exception capture.
 */
using System.Collections.Generic;
using UnityEngine;

public class BugReportManager
{
    private const string BuglyAppIDForiOS = "YOUR_BUGLY_IOS_APP_ID";

    /// <summary>
    /// The constructor is private, so the static instance field is the only object of this class.
    /// </summary>
    private BugReportManager()
    {
    }

    public static readonly BugReportManager instance = new BugReportManager();

    /// <summary>
    /// 自定义Bugly
    /// </summary>
    public void BuglyInit()
    {
        BuglyAgent.ConfigDebugMode(false);
        BuglyAgent.ConfigDefault("Bugly", FunctionSwitch.VERSION, "zennebex", 0);
        BuglyAgent.InitWithAppId(FunctionSwitch.BUGLYID);
        // Exception capture is switched on last, after debug mode, the default report fields and
        // the app id have been set.
        BuglyAgent.EnableExceptionHandler();
    }

    /// <summary>
    /// Builds a new dictionary on each call. Dictionary.Add throws on a repeated key, so each key
    /// is written once. Numeric SystemInfo values are turned into text; a 1920 by 1080 screen gives
    /// "1920x1080".
    /// </summary>
    Dictionary<string, string> MyLogCallbackExtrasHandler()
    {
        // Logs a marker line through Bugly each time the extras are collected.
        BuglyAgent.PrintLog(LogSeverity.Log, "extra handler");

        Dictionary<string, string> datas = new Dictionary<string, string>();

        datas.Add("ScreenSolution", string.Format("{0}x{1}", Screen.width, Screen.height));
        datas.Add("deviceModel", SystemInfo.deviceModel);
        datas.Add("deviceName", SystemInfo.deviceName);
        datas.Add("deviceType", SystemInfo.deviceType.ToString());
        datas.Add("deviceUId", SystemInfo.deviceUniqueIdentifier);
        datas.Add("gDId", string.Format("{0}", SystemInfo.graphicsDeviceID));
        datas.Add("gDName", SystemInfo.graphicsDeviceName);
        datas.Add("gDVdr", SystemInfo.graphicsDeviceVendor);
        datas.Add("gDVer", SystemInfo.graphicsDeviceVersion);
        datas.Add("gDVdrID", string.Format("{0}", SystemInfo.graphicsDeviceVendorID));
        datas.Add("graphicsMemorySize", string.Format("{0}", SystemInfo.graphicsMemorySize));
        datas.Add("systemMemorySize", string.Format("{0}", SystemInfo.systemMemorySize));
        datas.Add("UnityVersion", Application.unityVersion);

        return datas;
    }
}
