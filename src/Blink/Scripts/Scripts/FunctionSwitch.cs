/*
 * Holds global build and runtime settings as static fields. Some are literals, some come from
 * Unity's debug-build and device info, and some are read from the BUILD_CONFIG and GAME_CONFIG CSV
 * tables through ConfigManager when the class first initializes.
 */
using UnityEngine;

public static class FunctionSwitch
{
    //BUGLY_ID
    public static string BUGLYID = "YOUR_BUGLY_APP_ID";
    public static string AUDIOMGR = "AudioMgr";
    //talkingdata id
    public static string DATAEYEID = "";//移动了
    public static string TALKINGGAMEID = "";//移动了

    /// <summary>
    /// Static initializers run in textual order, so this must stay above SDK and m_isGuide, which
    /// would otherwise read it while it is still null.
    /// </summary>
    private static CSVReader BUILD_CONFIG = ConfigManager.GetCsvData("BUILD_CONFIG");
    public static int SDK = BUILD_CONFIG.getInt(0, "sdk");
    public static bool m_isDebug = Debug.isDebugBuild;
    public static string UID = SystemInfo.deviceUniqueIdentifier;
    public static string CHANNEL = "999";//888,aaa,bbb,ccc//渠道
    public static string CHANNEL_NAME = "电脑";//渠道
    public static string MAC_ADDRESS = "abcd";
    //数据报表发布，改为true；
    public static bool DATAREPORTCLOSE = false;
    public static bool XLCWDATA = false;
    public static string GAMEID = "1003";

    public static bool FALLBULLETSHELL = false;
    
    //platform平台
    public static string PLATFORM
    {
        get
        {
            // The Windows editor reports Android, so editor sessions see the same platform name as
            // an Android device.
            if (Application.platform == RuntimePlatform.WindowsEditor)
                return RuntimePlatform.Android.ToString();
            else
                return Application.platform.ToString();
        }
    }

    public static CSVReader GAME_CONFIG = ConfigManager.GetCsvData("GAME_CONFIG");
    public static string VERSION = GAME_CONFIG.getById("001", "gameversion");
    //上报打开渠道
    public static bool PHONE_EVENT = false;
    public static string CHANNEL_MONO = "2";//mono渠道
    //引导打开渠道
    public static bool m_isGuide = (BUILD_CONFIG.getInt(0, "isGuide") > 0 ? true : false);
}
