/*
 * Holds game-wide state as static fields, most of them CodeStage anti-cheat obscured types, so
 * that any scene can read or set flags, ratios and settings without passing them around. A lazily
 * created GlobalData singleton collects device and channel identifiers into FunctionSwitch the
 * first time Instance is read. On Android, each identifier comes from the current activity's Java
 * "request" method; on other platforms only UID is set. Per-channel activity windows live in
 * ActTimeDic, which stays empty until InitializeActTime adds its three entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Describes one activity's schedule: whether it is open, its start and end times, and its rule
/// text. Both times start as DateTime.MinValue until something assigns them.
/// </summary>
public class ActTimeControl
{
    public ObscuredBool m_isOpen = false;           //活动开始状态
    public DateTime m_startTime = new DateTime();   //开放时间
    public DateTime m_endTime = new DateTime();     //截至时间
    public string m_rule = string.Empty;            //规则
}

public class GlobalData
{
    /// <summary>
    /// Each status has an explicit integer, so an integer code can be cast straight to it. Zero
    /// means success, 1 to 10 are specific failures, and 98 and 99 stand apart as unknown and still
    /// pending.
    /// </summary>
    public enum NetStatus
    {
        EnmSysError = -1,    //系统错误，如超出索引
        Successful = 0,       // 成功
        EnmParmError = 1,   //系统基础数据错误
        EnmBaseCostLost = 2,   //基础消耗不足
        EnmShopNumLost = 3,    //物品数量不足
        EnmShopMoneyLost = 4,    //金钱不足
        EnmConfigLost = 5,    //数据配置不足
        EnmLoadPlayerData = 6,  //读取角色数据错误
        EnmActiveNotOpen = 7,   //系统
        EnmConditionFaild = 8,  //不满足请求条件
        EnmAwardMax = 9,       //已达上限
        EnmCheatPlayer = 10,      //违规操作
        Unknow = 98,   //未知错误
        InRequest = 99,   //请求中
    }
    public delegate void NetCallback(NetStatus NetStatus);

    //打cat或者druk渠道激活参数
    public static ObscuredString PayPlatform = string.Empty;
    public AndroidJavaObject jaro;
    //值传参数专用布尔
    public static ObscuredBool m_isAttenderShow = false;
    //退出战斗标志位
    public static ObscuredBool m_isExitFormBattle = false;
    //退出标志位
    public static ObscuredInt m_ExitToFrom = 0;
    //退出标志位
    public static ObscuredBool m_exitToEquip = false;
    //退出标志位
    public static ObscuredBool m_exitToWeapon = false;
    //退出商店标志位
    public static ObscuredBool m_exitToShop = false;
    //拥有新的挑战碎片
    public static ObscuredBool m_haveNewFrag = ObscuredPrefs.GetBool("have_new_frag", false);
    /// <summary>
    /// The LoadingImageId property reads and writes this same public field, so both ways of
    /// reaching it always agree.
    /// </summary>
    public static LoadingImage.Background m_LoadingImageId = LoadingImage.Background.Default;
    //总共失败次数
    public static ObscuredInt m_totalBattleFaile = 0;
    //判断是否是小王引导战斗
    public static ObscuredBool isKingRun = false;
    //无人机飞行标志
    public static ObscuredBool m_showDroneBoard = false;
    //通关后开放战斗按钮的关卡（冒险模式关卡号）
    public const int LEVEL_FINISH_OPEN_JOSTICK = 1;
    public const int LEVEL_FINISH_OPEN_DIRECTORY = 2;
    public const int LEVEL_FINISH_OPEN_GRENADES = 3;
    public const int LEVEL_FINISH_OPEN_CHANGEGUN = 4;
    public const int LEVEL_FINISH_OPEN_RPG = 5;
    public const int LEVEL_FINISH_OPEN_HP = 6;
    /// <summary>
    /// Init sets this back to true, and it also starts out true.
    /// </summary>
    public static ObscuredBool m_firtloading = true;

    /// <summary>
    /// Keyed by phone channel. Calling InitializeActTime a second time would throw, because
    /// Dictionary.Add rejects a key that is already present.
    /// </summary>
    public static Dictionary<GameDefine.PHONE_CHANNEL, ActTimeControl> ActTimeDic = new Dictionary<GameDefine.PHONE_CHANNEL, ActTimeControl>();     //存储活动时间

    public static ObscuredBool m_ActiveSwitch = false;                                                        //Equip-Compose：服务器总开关
    public static ObscuredString m_playername = string.Empty;
    public static ObscuredInt m_playerLevel = 1;
    public static ObscuredInt m_playerHp = 100;
    public static ObscuredInt m_goldNum = 100;
    public static ObscuredFloat m_dropRatio = 1f;
    public static ObscuredFloat m_expRatio = 1f;

    /// <summary>
    /// Created only inside the Instance getter, and kept for the rest of the process.
    /// </summary>
    private static GlobalData m_instance;
    public static bool isCurrentTime = false;
    private static ObscuredString m_lastversion;
    private static ObscuredBool m_isNewPlayer;
    private static ObscuredBool m_firstLogin;
    private static ObscuredBool m_inGame;
    private static ObscuredBool m_collectActOpen;       //苍穹帖活动开启
    private static ObscuredBool m_turnActOpen;          //代金券活动开启
    private static ObscuredBool m_qqActOpen;            //七夕活动开始
    private static ObscuredBool m_openHonorItem;        //对战排名开启
    private static ObscuredBool m_phoneActive;
    //关闭音效和背景音乐的布尔变量
    public static ObscuredBool m_isCloseEffect;
    public static ObscuredBool m_isCloseMusic;
    private static DateTime m_CurrentTime;
    public static GlobalData Instance
    {
        get
        {
            // Because of this check, the platform queries below run only on the first read of
            // Instance.
            if (m_instance == null)
            {
                m_instance = new GlobalData();
                if (Application.platform == RuntimePlatform.Android)
                {
                    // This is Unity's standard way to reach the running Android activity, which
                    // the calls that follow depend on.
                    AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    m_instance.jaro = jcls.GetStatic<AndroidJavaObject>("currentActivity");
                    // Each value is fetched by calling the activity's "request" method with a key
                    // string, and the string it returns is stored as is.
                    FunctionSwitch.UID = m_instance.jaro.Call<string>("request", "getuid"); //设备id
                    FunctionSwitch.CHANNEL = m_instance.jaro.Call<string>("request", "getchannelid"); //获取渠道id
                    FunctionSwitch.MAC_ADDRESS = m_instance.jaro.Call<string>("request", "getmacaddress"); //获取mac地址
                    FunctionSwitch.BUGLYID = m_instance.jaro.Call<string>("request", "getbuglyappid"); //获取bugly的id
                    FunctionSwitch.DATAEYEID = m_instance.jaro.Call<string>("request", "getdataeyeappid"); //获取dataeye的id
                    FunctionSwitch.TALKINGGAMEID = m_instance.jaro.Call<string>("request", "gettgaappid"); //获取tga的id
                    FunctionSwitch.VERSION = m_instance.jaro.Call<string>("request", "getgameversion"); //游戏版本
                    FunctionSwitch.CHANNEL_NAME = m_instance.jaro.Call<string>("request", "getchannelname"); //渠道名
                    FunctionSwitch.CHANNEL_MONO = m_instance.jaro.Call<string>("request", "getmno"); //手机运营商
                }
                else
                {
                    string deviceId = SystemInfo.deviceUniqueIdentifier;
                    // Math.Min keeps Substring inside the string's length. A 40-character
                    // identifier is cut to its first 30 characters, while a 20-character one is
                    // kept whole.
                    FunctionSwitch.UID = deviceId.Substring(0, Math.Min(30, deviceId.Length));
                }
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Only resets the first-loading flag; the rest of the static state is left as it is.
    /// </summary>
    public void Init()
    {
        m_firtloading = true;
    }

    /// <summary>
    /// 玩家最后一次账号登录的版本
    /// </summary>
    public static ObscuredString Lastversion
    {
        get { return GlobalData.m_lastversion; }
        set { GlobalData.m_lastversion = value; }
    }
    /// <summary>
    /// 玩家是否是新角色
    /// </summary>
    public static ObscuredBool IsNewPlayer
    {
        get { return m_isNewPlayer; }
        set { m_isNewPlayer = value; }
    }
    /// <summary>
    /// 玩家第一次登录游戏
    /// </summary>
    public static ObscuredBool FirstLogin
    {
        get { return m_firstLogin; }
        set { m_firstLogin = value; }
    }
    /// <summary>
    /// 玩家正在台球厅进入战斗的引入场景
    /// </summary>
    public static ObscuredBool InGame
    {
        get { return m_inGame; }
        set { m_inGame = value; }
    }

    public static ObscuredBool CollectActOpen
    {
        get { return m_collectActOpen; }
        set { m_collectActOpen = value; }
    }

    public static ObscuredBool TurnActOpen
    {
        get { return m_turnActOpen; }
        set { m_turnActOpen = value; }
    }

    public static LoadingImage.Background LoadingImageId
    {
        get { return GlobalData.m_LoadingImageId; }
        set { GlobalData.m_LoadingImageId = value; }
    }

    public static ObscuredBool QqActOpen
    {
        get { return GlobalData.m_qqActOpen; }
        set { GlobalData.m_qqActOpen = value; }
    }

    public static ObscuredBool OpenHonorItem
    {
        get { return GlobalData.m_openHonorItem; }
        set { GlobalData.m_openHonorItem = value; }
    }

    public static ObscuredBool PhoneActive
    {
        get { return GlobalData.m_phoneActive; }
        set { GlobalData.m_phoneActive = value; }
    }

    /// <summary>
    /// 根据骰子的点数作用于玩家的掉率计算
    /// </summary>
    /// <param name="count">摇骰子的点数</param>
    /// <returns></returns>
    public static ObscuredInt GetDropCount(int count)
    {
        // Multiplies the count by m_dropRatio and floors the result. With count 5 and a ratio of
        // 1.5, this gives 7.5, which becomes 7. With the default ratio of 1, the count comes back
        // unchanged. For negative products, Floor rounds down: -4.5 becomes -5.
        return (int)Mathf.Floor(count * m_dropRatio);
    }
    public static ObscuredFloat GetExpCount(ObscuredFloat exp)
    {
        // Works the same way for experience, but returns a float. For example, 10.7 at a ratio of
        // 1 gives 10.
        return Mathf.Floor((float)exp * m_expRatio);
    }
    /// <summary>
    /// 是否关闭音效
    /// </summary>
    public static ObscuredBool isCloseEffect
    {
        get { return m_isCloseEffect; }
        set { m_isCloseEffect = value; }
    }
    /// <summary>
    /// 是否关闭背景音乐
    /// </summary>
    public static ObscuredBool isCloseMusic
    {
        get { return m_isCloseMusic; }
        set { m_isCloseMusic = value; }
    }

    //创建渠道对应活动时间
    public static void InitializeActTime()
    {
        //创建CatDog活动时间的对象
        ActTimeDic.Add(GameDefine.PHONE_CHANNEL.P_CatDog, new ActTimeControl());
        //创建广告激活活动时间的对象
        ActTimeDic.Add(GameDefine.PHONE_CHANNEL.P_AdDraw, new ActTimeControl());
        //创建定制渠道的时间对象
        ActTimeDic.Add(GameDefine.PHONE_CHANNEL.P_XuanWu, new ActTimeControl());
    }

    /// <summary>
    /// Just stores whatever value was last assigned; nothing in this class advances it.
    /// </summary>
    public static DateTime CurrentTime
    {
        get
        {
            return GlobalData.m_CurrentTime;
        }
        set
        {
            GlobalData.m_CurrentTime = value;
        }
    }
}
