/// <summary>
/// Holds string codes "0" through "34" under named fields and picks which level number to report
/// for a code. Codes "0" to "12" are constants, while "13" onward are static fields set in the
/// static constructor. GetLevel returns the current level for "1", "2" and pos_guide, and the
/// highest saved level for any other code.
/// </summary>
public class SdkDataManager
{
    public const string pos_default = "0";

    public const string pos_shengLi = "1";

    public const string pos_shiBai = "2";

    public const string pos_jinRuZhu = "3";

    public const string pos_shangDianTui = "4";

    public const string pos_wuJinTui = "5";

    public const string pos_fanHuiZhuTui = "6";

    public const string pos_shanJin1Tui = "7";

    public const string pos_shanJin2Tui = "8";

    public const string pos_huoDong = "9";

    public const string pos_zhuJieMain = "10";

    public const string pos_shop = "11";

    public const string pos_guide = "12";

    public static string pos_buZu;

    public static string pos_shanJin3Tui;

    public static string pos_zhuangBei;

    public static string pos_wuQi;

    public static string pos_zhanDou;

    public static string pos_pvpShop;

    public static string pos_pvp;

    public static string pos_pvpLack;

    public static string pos_pvpSuccess;

    public static string pos_pvpFailure;

    public static string pos_rolePage;

    public static string pos_LevelSelection;

    public static string pos_CombatReadiness;

    public static string pos_RolePush;

    public static string pos_Settlement;

    public static string pos_EnterBoss;

    public static string pos_IntoLeisure;

    public static string pos_IntoBrawl;

    public static string pos_intoCompetitive;

    public static string pos_EnterSweepstakes;

    public static string pos_FailurePage;

    public static string pos_AfterUseBuy;

    /// <summary>
    /// These values are assigned here, so unlike the constants above they are plain static fields
    /// that can be reassigned at runtime.
    /// </summary>
    static SdkDataManager()
    {
        SdkDataManager.pos_buZu = "13";
        SdkDataManager.pos_shanJin3Tui = "14";
        SdkDataManager.pos_zhuangBei = "15";
        SdkDataManager.pos_wuQi = "16";
        SdkDataManager.pos_zhanDou = "17";
        SdkDataManager.pos_pvpShop = "18";
        SdkDataManager.pos_pvp = "19";
        SdkDataManager.pos_pvpLack = "20";
        SdkDataManager.pos_pvpSuccess = "21";
        SdkDataManager.pos_pvpFailure = "22";
        SdkDataManager.pos_rolePage = "23";
        SdkDataManager.pos_LevelSelection = "24";
        SdkDataManager.pos_CombatReadiness = "25";
        SdkDataManager.pos_RolePush = "26";
        SdkDataManager.pos_Settlement = "27";
        SdkDataManager.pos_EnterBoss = "28";
        SdkDataManager.pos_IntoLeisure = "29";
        SdkDataManager.pos_IntoBrawl = "30";
        SdkDataManager.pos_intoCompetitive = "31";
        SdkDataManager.pos_EnterSweepstakes = "32";
        SdkDataManager.pos_FailurePage = "33";
        SdkDataManager.pos_AfterUseBuy = "34";
    }

    public SdkDataManager()
    {
    }

    public static string GetLevel(string pos)
    {
        // "1" and "2" equal the values of pos_shengLi and pos_shiBai. Example: GetLevel(pos_shop)
        // falls through to GetMaxLevel.
        if (pos == "1" || pos == "2" || pos == SdkDataManager.pos_guide)
        {
            return SdkDataManager.GetNowLevel();
        }
        return SdkDataManager.GetMaxLevel();
    }

    public static string GetMaxLevel()
    {
        // Reads the saved maximum from SaveManager rather than the level in play.
        return SaveManager.Instance.GetMaxLevel().ToString();
    }

    public static string GetNowLevel()
    {
        // Reads the level number currently held in GlobalLevelData.
        return GlobalLevelData.Instance.levelNum.ToString();
    }
}
