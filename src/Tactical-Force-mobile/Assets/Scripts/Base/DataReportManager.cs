/*
 * Turns game events into analytics reports: level results, currency flows, item gains and use,
 * store offers and purchases, button clicks and guide steps. Each report goes to DREvent.onEvent
 * as an event name plus data1 to data3 strings, and some also go to the TDGA, DR/DC and
 * SdkManager.MiGuStatistical calls. A single shared instance holds string tables indexed by the
 * numeric enums, so callers pass enum values or raw ints and array lookups turn them into readable
 * labels. Each report clears one shared dictionary before filling and sending it, and the MiGu
 * calls use a second dictionary of their own. Some state carries between calls: curSource set by
 * ReportEnter, POP_PLACE used and reset by the buy and close reports, orderId written when an RMB
 * offer is shown and read when it is bought, and m_levelId kept across level reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class DataReportManager
{

    private int m_starCount;
    /// <summary>
    /// Numeric level id kept by levelRecord: the first run of digits in its levelId. It is updated
    /// on success and on most failures, but not on entry, direct entry or battle-scene entry.
    /// </summary>
    private string m_levelId;

    /// <summary>
    /// The constructor is private, so the static instance below is the only object and every caller
    /// shares its tables and scratch dictionaries.
    /// </summary>
    private DataReportManager()
    {
    }

    /// <summary>
    /// Created when the class is first used, and its field initializers, including GameBeginTime,
    /// run at that moment.
    /// </summary>
    public static readonly DataReportManager instance = new DataReportManager();

    /// <summary>
    /// Unity's Time.time, read once when the singleton is created. BaseLevel, levelRecord,
    /// levelRecordGolden and levelRecordInfinite report Time.time minus this value, so their
    /// durations are measured from this point unless a caller writes to this public field.
    /// </summary>
    public float GameBeginTime = Time.time;

    /// <summary>
    /// Currency kinds. Each value indexes m_moneyType, so MONEY_DIAMOND (1) reads "钻石" and
    /// MONEY_HONOR (4) reads "基地货币". Lost and Gain also check for MONEY_DIAMOND to make extra TDGA
    /// calls.
    /// </summary>
    public enum EN_MONEYTYPE
    {
        MONEY_DIAMOND = 1,
        MONEY_RMB,
        MONEY_GOLD,
        MONEY_HONOR
    }

    /// <summary>
    /// Label table for EN_MONEYTYPE. Slot 0 is blank because the enum starts at 1.
    /// </summary>
    private String[] m_moneyType = { "", "钻石", "RMB", "金币", "基地货币" };

    /// <summary>
    /// Level outcomes and entry kinds, numbered 1 to 14 so that each value is also its index in
    /// m_failReason. FAIL_GAVEUP and FAIL_HOME are aliases for FAIL_EXIT (2) and BACK_LEVEL (10).
    /// Several methods compare against raw ints: 6 is ENTER, 7 is NEXTENTER and 8 is ENTER_BATTLE.
    /// </summary>
    public enum EN_LEVELFAIL
    {
        FAIL_DEAD = 1,
        FAIL_EXIT,
        FAIL_RESET,
        FAIL_TIMEOVER,
        SUCESS,
        ENTER,
        NEXTENTER,
        ENTER_BATTLE,
        SUCCESS_BACK,
        BACK_LEVEL,
        PUBG_ENTER,
        PUBG_SUCCESS,
        PUBG_DIE,
        PUBG_EXIT,
        FAIL_GAVEUP = FAIL_EXIT,
        FAIL_HOME = BACK_LEVEL,
    }

    // 关卡统计的结果（m_failReason 的下标）
    public enum EN_LEVELDATA
    {
        /// <summary>
        /// These values are EN_LEVELFAIL numbers: DATA_REDEFINE is 3, DATA_FINALRESULTS is 9 and
        /// DATA_END is 12. DATA_BACK and DATA_HOME are both 14, so both look up the same
        /// m_failReason text.
        /// </summary>
        DATA_REDEFINE = EN_LEVELFAIL.FAIL_RESET,
        DATA_FINALRESULTS = EN_LEVELFAIL.SUCCESS_BACK,
        DATA_END = EN_LEVELFAIL.PUBG_SUCCESS,
        DATA_BACK = EN_LEVELFAIL.PUBG_EXIT,
        DATA_HOME = EN_LEVELFAIL.PUBG_EXIT,
    }

    public enum EenLevelReport
    {
        /// <summary>
        /// Equal to EN_LEVELFAIL.ENTER, that is 6, the value for which levelRecord calls
        /// TDGAMission.OnBegin.
        /// </summary>
        EStartGame = EN_LEVELFAIL.ENTER,
    }


    /// <summary>
    /// Armour part kinds start at 1, so each value indexes m_partLevelUp past its blank first slot.
    /// </summary>
    public enum EN_PART_TYPE
    {
        EYE = 1,
        BDU,
        SHOES,
        GLOVE,
        ARMOR
    }

    /// <summary>
    /// Part labels in EN_PART_TYPE order: EYE (1) reads "防具-眼镜" and ARMOR (5) reads "防具-防弹衣".
    /// </summary>
    private String[] m_partLevelUp = { "", "防具-眼镜", "防具-作战服", "防具-靴子", "防具-手套", "防具-防弹衣" };



    /// <summary>
    /// Outcome labels indexed by EN_LEVELFAIL. For example, FAIL_TIMEOVER (4) reads "超时失败" and
    /// PUBG_EXIT (14) reads "吃鸡退出". A failReason outside 0 to 14 makes every lookup here throw
    /// IndexOutOfRangeException.
    /// </summary>
    private String[] m_failReason = {
                                        "",
                                        "玩家死亡",		
                                        "主动退出",		
                                        "主动重玩",		
                                        "超时失败",		
                                        "成功",
                                        "关卡进入",
                                        "直接进入",
                                        "进入战斗场景",
                                        "成功结算退出",
                                        "退出到选关界面",
                                        "吃鸡进入",
                                        "吃鸡成功",
                                        "吃鸡死亡",
                                        "吃鸡退出"
                                    };
    /// <summary>
    /// Purchase and consumption points numbered 1 to 170, plus ITEM_UNKNOW, which takes 171.
    /// buyItem, Lost, useDiamond and the item reports use the value as an index into m_itemBuy, and
    /// GetIdType maps store kinds onto it.
    /// </summary>
    public enum EN_ITEMBUY
    {
        ITEM_WEAPONGOLDAK = 1, //黄金AK
        ITEM_WEAPONFRF2 = 2, //老兵FRF2
        ITEM_WEAPONGOLDM82A1 = 3, //黄金巴雷特M82A1
        ITEM_WEAPONAWP = 4, //AWP
        ITEM_WEAPONMG3 = 5, //MG3
        ITEM_WEAPONXingHong = 6, //猩红
        ITEM_BUFF = 7, //祝福
        ITEM_GRENADEX5 = 8, //手雷X5
        ITEM_HEALTHBAGX5 = 9, //医疗包X5
        ITEM_RPGX5 = 10, //火箭筒X5
        ITEM_FINALGUN = 11, //枪神礼包
        ITEM_ITEMBAG = 12, //道具补给礼包
        ITEM_JUJIGUN = 13, //狙击枪神礼包
        ITEM_TUJIGUN = 14, //突击枪神礼包
        ITEM_GRENADEBUJI = 15, //手雷补给礼包
        ITEM_RPGBUJI = 16, //火箭筒补给礼包
        ITEM_GRENADEPROFESSER = 17, //手雷专家礼包
        ITEM_RPGPROFESSER = 18, //火箭筒专家礼包
        ITEM_NEWBIRDBAG = 19, //新兵礼包
        ITEM_REVIVE = 20, //复活礼包
        ITEM_VIP = 21, //VIP大礼包
        ITEM_SMALLGOLD = 22, //小额金币
        ITEM_BIGGOLD = 23, //大额金币
        ITEM_BIGBigGOLD = 24, //大大额金币
        ITEM_VERYBIGGOLD = 25, //超大额金币
        ITEM_SMALLDIAMOND = 26, //小额钻石
        ITEM_BIGDIAMOND = 27, //大额钻石
        ITEM_BIGBigDIAMOND = 28,//大大额钻石
        ITEM_VERYBIGDIAMOND = 29, //超大额钻石
        ITEM_GRENADE = 30, //手雷
        ITEM_HEALTH = 31, //医疗
        ITEM_RPG = 32, //火箭
        ITEM_DIAMOND = 33, //钻石
        ITEM_GOLD = 34, //金币
        ITEM_PAGM4A1 = 35, //领取武器：PAGM4A1
        ITEM_PAGMG4 = 36, //领取武器：PAGMG4
        ITEM_SPECIALBULLET = 37, //高爆子弹
        ITEM_MAXLEVEL = 38, //一键升级
        ITEM_CHEAPREBORN = 39, //1元续命
        ITEM_CHEAPGIFT = 40, //1元成长礼包
        ITEM_CUREBAG4 = 41,//PVP专用医疗包
        ITEM_XUNZHANG = 42,//勋章
        ITEM_ZHIZUNXUNZHANG = 43,//至尊勋章
        ITEM_WEAPONUP = 44,//武器升级消耗物
        ITEM_EQUIPUP = 45,//装备升级消耗物
        ITEM_WEAPONSKILLUP = 46,//武器技能升级消耗物
        ITEM_AVARTBOMB = 47,//火神炮（界面战斗中角色技能提升消耗道具）
        ITEM_PAGSCAR = 48,//领取 领取SCAR16步枪
        ITEM_PAGDRAGON = 49,//领取 领取11-3m龙图腾步枪
        ITEM_PAGJTL = 50,//领取 领取M4A1加特林
        ITEM_WEAPONFAL = 51,//商店 商店购买_FAL
        ITEM_WEAPONKAC = 52,//商店 商店购买_KAC
        ITEM_WEAPONSVD = 53,//商店 商店购买_SVD
        ITEM_WEAPONQBU = 54,//商店 商店购买_QBU
        ITEM_WEAPONRPK = 55,//商店 商店购买_RPK
        ITEM_SMALLXUNZHANG = 56,//体力不足 体力不足_勋章补给_X1
        ITEM_ELITE = 57,//关卡红包
        ITEM_NEWSPRINGGIFT = 58,//新春礼包
        ITEM_SUPERDIAMOND = 59,//7700钻石
        ITEM_SUPERGOLD = 60,//770000金币
        ITEM_DRAGONGIFT = 61,//龙枪礼包
        ITEM_MARSGIFT = 62,//战神礼包
        ITEM_FIREGIFT = 63,//火神礼包
        ITEM_WHITEENERGYBAG = 64,//白色能量卡包
        ITEM_GREENENERGYBAG = 65,//绿色能量卡包
        ITEM_BLUEENERGYBAG = 66,//蓝色能量卡包
        ITEM_PURPLEENERGYBAG = 67,//紫色能量卡包
        ITEM_GAOSI = 68,//高斯障碍
        ITEM_PHOENIX = 69,//击杀敌人掉落红包
        ITEM_GAOSIGIFT = 70,//高斯狙神礼包
        ITEM_DRAGONPHOENIXGIFT = 71,//龙凤呈祥礼包
        ITEM_WEAPONALLMAX = 72,//整枪所有部件满级
        ITEM_EQUIPALLMAX = 73,//装备所有部件满级
        ITEM_LUCKBAG = 74,//（金币、钻石）单次抽奖、十次
        ITEM_GOLDONCE = 75,//金币单次抽奖
        ITEM_GOLDTEN = 76,//金币十次抽奖
        ITEM_DIAMONDONCE = 77,//钻石单次抽奖
        ITEM_DIAMONDTEN = 78,//钻石十次抽奖
        ITEM_GOLDEN_1_BUY = 79,//金币工厂-金币第一次购买
        ITEM_GOLDEN_2_BUY = 80,//金币工厂-金币第二次购买
        ITEM_GOLDSTARADVANCE = 81,//金币升星
        ITEM_DIAMONSTARADVANCE = 82,//钻石升星
        ITEM_PLASMA = 83,//禁卫电浆枪
        ITEM_CRYSTALGIFT = 84,//晶体包
        ITEM_TJCARD = 85,//突击枪卡包
        ITEM_JJCARD = 86,//狙击枪卡包
        ITEM_JGCARD = 87,//机关枪卡包
        ITEM_LQGIFT = 88,//非大额龙礼包
        ITEM_FQGIFT = 89,//非大额凤枪礼包
        ITEM_GREENEXPBAG = 90,//绿色经验卡包
        ITEM_BLUEEXPBAG = 91,//蓝色经验卡包
        ITEM_PURPLEEXPBAG = 92,//紫色经验卡包
        ITEM_GSGIFT = 93,//高斯狙击枪礼包
        ITEM_JIATELINGIFT = 94,//加特林礼包
        ITEM_LEASEAK47 = 95,//黄金AK47租赁
        ITEM_HONOR = 96,//荣誉商店道具-荣誉币礼包-RMB
        ITEM_BASEMATER = 97,//荣誉商店道具-基地升级材料-RMB
        ITEM_PVPCUREBAG = 98,//荣誉商店道具-PVP医疗包-RMB
        ITEM_HONORDRAGON = 99,//荣誉商店枪械-龙枪
        ITEM_HONORPHOENIX = 100,//荣誉商店枪械-凤枪
        ITEM_HONORGAOSI = 101,//荣誉商店枪械-高斯狙击枪
        ITEM_HONORJIATELIN = 102,//荣誉商店枪械-加特林
        ITEM_HONORDIANJIANG = 103,//荣誉商店枪械-电浆枪
        ITEM_HONORFAL = 104,//荣誉商店枪械-FAL
        ITEM_HONORAK47 = 105,//荣誉商店枪械-AK47
        ITEM_HONORSVD = 106,//荣誉商店枪械-SVD
        ITEM_HONORFRF2 = 107,//荣誉商店枪械-FRF2
        ITEM_HONORDSR = 108,//荣誉商店枪械-DSR
        ITEM_HONORQBU88 = 109,//荣誉商店枪械-QUB88
        ITEM_HONORM82A1 = 110,//荣誉商店枪械-黄金巴雷特M82A1
        ITEM_HONORMG3 = 111,//荣誉商店枪械-MG3 
        ITEM_HONORKAC = 112,//荣誉商店枪械-KAC
        ITEM_HONORRPD = 113,//荣誉商店枪械-RPD
        ITEM_HONORXINGHONG95 = 114,//荣誉商店枪械-猩红95
        ITEM_HONORHELLCROSSBOW = 115,//荣誉商店枪械-地狱烈弩
        ITEM_NINESTARGIFT = 116,//9星礼包
        ITEM_SKILLMAXGIFT = 117,//技能满星礼包
        ITEM_PVPHELTH = 118,//道具-PVP医疗包
        ITEM_BASESTONE = 119,//道具-基地能量石
        ITEM_HONOR_BASEMATER = 120,//基地升级材料-荣誉币
        ITEM_HONOR_PVPCUREBAG = 121,//PVP医疗包-荣誉币
        ITEM_HONORBIG = 122,//大额荣誉币
        ITEM_PVPREBORN = 123,//2元复活 PVP专用
        ITEM_BASEMATERBIG = 124,//25元基地成长石
        ITEM_GROWUPGIFT = 125,//1元成长礼包
        ITEM_FIGHTGIFT = 126,//25元对战礼包
        ITEM_FIGHTDRAGON = 127,//战龙
        ITEM_BIOGUN = 128,//生物枪
        ITEM_DEFENSESTONE = 129,//防御成长石X5
        ITEM_TRHEESTAREXCHANGE = 130,//三星换购
        ITEM_FOURSTAREXCHANGE = 131,//四星换购
        ITEM_FIVESTAREXCHANGE = 132,//五星换购
        ITEM_SIXSTAREXCHANGE = 133,//六星换购
        ITEM_LQEXCHANGE = 134,//龙枪换购
        ITEM_GSEXCHANGE = 135,//高斯换购
        ITEM_FQEXCHANGE = 136,//凤枪换购
        ITEM_GUNEXCHANGE = 137,//换购
        ITEM_ELECTROMAGNETIC = 138, //脉冲狙击枪
        ITEM_DRONEGOLD = 139,//无人机金币养成
        ITEM_DRONEDIAMOND = 140,//无人机钻石养成
        ITEM_DRONEREFRESHPERK = 141,//无人机洗练
        ITEM_ENERGYKEY = 142,//能量钥匙
        ITEM_TENSTARGIFT = 143,//十星枪礼包
        ITEM_TERMINATOR = 144,//终结者
        ITEM_XUANWUGIFT = 145,//玄武礼包
        ITEM_BAIHU = 146,//白虎枪
        ITEM_QINGLONG = 147, //青龙枪
        ITEM_XUANWU = 148, //玄武枪
        ITEM_ROSEFINCHGIFT = 149, //朱雀枪礼包
        ITEM_GoldNun1 = 150, //赏金次数购买一
        ITEM_GoldNun2 = 151, //赏金次数购买二
        ITEM_GoldNun3 = 152, //赏金次数购买三
        ITEM_Drone4 = 153,//赤炎无人机
        ITEM_QINGLONGGIFT = 154,//青龙枪礼包
        ITEM_DRAGONLEASE = 155,//限时购买枪械_龙枪限时体验
        ITEM_THUNDERLEASE = 156,//限时购买枪械_巴雷特-雷电限时体验
        ITEM_CHICKENLEASE = 157,//限时购买枪械_凤枪限时体验
        ITEM_INVESTMENTBANKING = 158,//投入理财活动 
        ITEM_DRONE5=159,
        ITEM_WIZARDSWHO = 160,//碎颅者
        ITEM_QUEENBEE = 161,//蜂王角色
        ITEM_GREEDYWOLF=162,//贪狼
        ITEM_CMCC_COMMON=163,//移动普通月卡
        ITEM_CMCC_SUPREME=164,//移动至尊月卡
        ITEM_CUCC=165,//联通月卡
        ITEM_CTCC=166,//电信月卡
        ITEM_SORCEFORNEWYEARS=167,//2017元旦积分兑换
        ITEM_CHRISTMAS=168,//2017圣诞活动
        ITEM_NEWYEARS=169,//2017元旦活动
        ITEM_REDENVELOP=170,//全民抢红包活动
        ITEM_UNKNOW,
    }

    /// <summary>
    /// Display names read by index, using EN_ITEMBUY values or the first element from GetIdType.
    /// Slot 0 is blank, so ITEM_WEAPONGOLDAK (1) reads "武器商店-黄金AK" and ITEM_SMALLGOLD (22) reads
    /// "20000黄金￥2". Raw int reasons passed to Lost and useGold must stay within the array length.
    /// </summary>
    private String[] m_itemBuy = {
                                    "",
                                    "武器商店-黄金AK",		
                                    "武器商店-老兵FRF2",		
                                    "武器商店-黄金巴雷特M82A1",		
                                    "武器商店-AWP",		
                                    "武器商店-MG3",		
                                    "武器商店-猩红",
                                    "上阵祝福",
                                    "上阵手雷X5",
                                    "上阵医疗包X5",
                                    "上阵火箭筒X5",
                                    "极品枪神礼包￥25",
                                    "道具补给礼包￥4",
                                    "狙击枪神礼包￥8",
                                    "突击枪神礼包￥8",
                                    "手雷补给礼包￥2",
                                    "火箭筒补给礼包￥2",
                                    "手雷专家礼包￥6",
                                    "火箭筒专家礼包￥6",
                                    "新兵礼包￥2",
                                    "复活礼包￥2",
                                    "VIP大礼包￥6",
                                    "20000黄金￥2",
                                    "110000黄金￥10",
                                    "230000黄金￥20",
                                    "420000黄金￥29",
                                    "200钻石￥2",
                                    "600钻石￥6",
                                    "1500钻石￥15",
                                    "4200钻石￥29",
                                    "手雷",
                                    "医疗包",
                                    "火箭筒",
                                    "钻石",
                                    "金币",
                                    "领取武器-M4A1",
                                    "领取武器-MG4",
                                    "特殊弹夹",
                                    "部件满级",
                                    "首次复活￥0.1",
                                    "超值礼包￥0.1",
                                    "医疗包补给￥4",
                                    "勋章礼包",
                                    "至尊勋章礼包",
                                    "武器升级",
                                    "装备升级",
                                    "武器技能升级",
                                    "火神炮",
                                    "领取武器-SCAR",
                                    "领取武器-DRAGON",
                                    "领取武器-JTL",
                                    "武器商店-FAL",
                                    "武器商店-KAC",
                                    "武器商店-SVD",
                                    "武器商店-QUB",
                                    "武器商店-RPK",
                                    "勋章补给￥0.1",
                                    "限时1折礼包",
                                    "新春礼包￥29",
                                    "7700钻石￥50",
                                    "770000黄金￥50",
                                    "龙枪礼包￥60",
                                    "战神礼包￥120",
                                    "火神战斗礼包",
                                    "白色能量包",
                                    "绿色能量包",
                                    "蓝色能量包",
                                    "紫色能量包",
                                    "武器商店-高斯狙击枪",
                                    "武器商店-龙凤呈祥.凤",
                                    "高斯狙神",
                                    "龙凤呈祥套装",
                                    "整枪所有部件满级",
                                    "装备所有部件满级",
                                    "红包",
                                    "金币单次抽奖",
                                    "金币十次抽奖",
                                    "钻石单次抽奖",
                                    "钻石十次抽奖",
                                    "金钱工厂购买1次机会",
                                    "百发百中购买1次机会",
                                    "金币升星",
                                    "钻石升星",
                                    "电浆枪",
                                    "晶体包",
                                    "突击枪卡包",
                                    "狙击枪卡包",
                                    "机关枪卡包",
                                    "非大额龙枪礼包",
                                    "非大额凤枪礼包",
                                    "绿色经验卡包",
                                    "蓝色经验卡包",
                                    "紫色经验卡包",
                                    "高斯狙击枪礼包",
                                    "加特林礼包",
                                    "黄金AK47租赁",
                                    "荣誉商店道具-荣誉币礼包-RMB",
                                    "荣誉商店道具-基地升级材料-RMB",
                                    "荣誉商店道具-PVP医疗包-RMB",
                                    "荣誉商店枪械-龙枪",
                                    "荣誉商店枪械-凤枪",
                                    "荣誉商店枪械-高斯狙击枪",
                                    "荣誉商店枪械-加特林",
                                    "荣誉商店枪械-电浆枪",
                                    "荣誉商店枪械-FAL",
                                    "荣誉商店枪械-AK47",
                                    "荣誉商店枪械-SVD",
                                    "荣誉商店枪械-FRF2",
                                    "荣誉商店枪械-DSR",
                                    "荣誉商店枪械-QBU88",
                                    "荣誉商店枪械-黄金巴雷特M82A1",
                                    "荣誉商店枪械-MG3",
                                    "荣誉商店枪械-KAC",
                                    "荣誉商店枪械-RPD",
                                    "荣誉商店枪械-猩红95",
                                    "荣誉商店枪械-地狱烈弩",
                                    "9星礼包",
                                    "技能满星礼包",
                                    "道具-PVP医疗包",
                                    "道具-基地能量石",
                                    "基地升级材料-荣誉币",
                                    "PVP医疗包-荣誉币",
                                    "大额荣誉币",
                                    "2元复活 PVP专用",
                                    "25元基地成长石",
                                    "1元成长礼包",
                                    "25元对战礼包",
                                    "战龙",
                                    "生物枪",
                                    "防御成长石X5",
                                    "三星换购",
                                    "四星换购",
                                    "五星换购",
                                    "六星换购",
                                    "龙枪换购",
                                    "高斯换购",
                                    "凤枪换购",
                                    "换购",
                                    "脉冲狙击枪",
                                    "无人机金币养成",
                                    "无人机钻石养成",
                                    "无人机洗练",
                                    "能量钥匙",
                                    "十星枪礼包",
                                    "终结者",
                                    "玄武礼包",
                                    "白虎枪",
                                    "青龙枪",
                                    "玄武枪",
                                    "朱雀枪礼包",
                                    "赏金次数购买一",
                                    "赏金次数购买二",
                                    "赏金次数购买三",
                                    "赤炎无人机",
                                    "青龙枪礼包",
                                    "限时购买枪械_龙枪限时体验",
                                    "限时购买枪械_巴雷特-雷电限时体验",
                                    "限时购买枪械_凤枪限时体验",
                                    "投入理财活动",
                                    "湛蓝无人机",
                                    "碎颅者",
                                    "蜂王角色",
                                    "贪狼",
                                    "移动普通月卡",
                                    "移动至尊月卡",
                                    "联通月卡",
                                    "电信月卡",
                                    "2017元旦积分卷",
                                    "2017圣诞活动",
                                    "2017圣诞活动",
                                    "2017元旦活动",
                                    "全民抢红包",
                                    "未知物品"

                                  };









    /// <summary>
    /// Item categories 1 to 13, each used as an index into m_itemType. GetIdType returns one of
    /// these as its second element, and its default case returns ITEM_UNKNOW (13).
    /// </summary>
    public enum EN_ITEMTYPE
    {
        ITEM_WEAPON = 1, //武器
        ITEM_BAG, //礼包
        ITEM_MONEY, //虚拟币
        ITEM_ITEM, //关卡道具
        ITEM_WEAPONPART,//枪械部件
        ITEM_EQUIP,//装备部件
        ITEM_MEDAL,//勋章
        ITEM_SPECIALCLIP,//特种弹夹
        ITEM_OTHER, //其他提升
        ITEM_SKILL, //技能
        ITEM_CHEAP, //特惠
        ITEM_LEASE, //租赁
        ITEM_UNKNOW,
    }

    /// <summary>
    /// Category labels in EN_ITEMTYPE order, so ITEM_MONEY (3) reads "虚拟币" and ITEM_UNKNOW (13)
    /// reads "未知".
    /// </summary>
    private String[] m_itemType = {
                                    "",
                                    "武器",
                                    "礼包",
                                    "虚拟币",
                                    "关卡道具",
                                    "枪械部件",
                                    "装备部件",
                                    "勋章",
                                    "特种弹夹",
                                    "其他提升",
                                    "技能",
                                    "特惠",
                                    "租赁",
                                    "未知"
                                };

    // 本地统计道具来源
    public enum EN_ITEMSOURCE
    {
        /// <summary>
        /// The values run without gaps from ITEM_SHOP (1) to ITEM_TEST (98), and each one indexes
        /// m_itemSource. ITEM_STARS is 17, and ITEM_WHERE (96) is the starting value of curSource.
        /// </summary>
        ITEM_SHOP = 1, //商店购买
        ITEM_BAG, //礼包开出
        ITEM_BUFF, //上阵购买
        ITEM_COSUME, //消耗
        ITEM_DIALOGOPEN, //弹窗
        ITEM_SELL, //出售
        ITEM_LEVELUP, //升级消耗
        ITEM_GIVE, //系统赠送
        ITEM_ENEMYFALL, //战斗掉落
        ITEM_SIGN, //签到获得
        ITEM_ACTIVITY, //首次登陆
        ITEM_ENDLESSSORCE, //无尽模式积分
        ITEM_ENDLESSRANK, //无尽模式排名
        ITEM_MISSION, //每日任务
        ITEM_EXCHANGE, //兑换获得
        ITEM_FIGHT, //战斗中购买
        ITEM_STARS, //关卡星级
        ITEM_WEAPON, //武器
        ITEM_successPush, // 胜利结算前弹出
        ITEM_failPush, // 失败复活框消失后弹出
        ITEM_shopPush, // 进入商城页面弹出
        ITEM_returnPush, // 返回主界面弹出
        ITEM_enterPush, // 非新用户第一次进入主界面弹出
        ITEM_endnessPush, // 进入无尽排行榜界面弹出
        ITEM_golden_1Push, // 黄金工厂结算弹出
        ITEM_golden_2Push, // 百发百中结算弹出
        ITEM_golden_3Push, // 僵尸结算弹出
        ITEM_GUID, //新手引导
        ITEM_NOSTRENGTH, //体力不足
        ITEM_EQUIPUPGRADE, //装备部件升级
        ITEM_WEAPONUPGRADE, //武器部件升级
        ITEM_WEAPONUPSTAR, //武器升星
        ITEM_WEAPONBREAK, //武器突破
        ITEM_WEAPONSKILL, //武器技能
        ITEM_MAINDIAMOND, //主界面钻石
        ITEM_MAINGOLD, //主界面金币
        ITEM_MAINGIFT, //主界面左侧礼包
        ITEM_7DAYSIGNIN, //7天连续签到
        ITEM_GOLDENFIGHT, //赏金奖励获得
        ITEM_GOLDLOTTERYONCE, //金币靶场单次抽奖
        ITEM_GOLDLOTTERYTEN, //金币靶场十次抽奖
        ITEM_DIAMONDLOTTERYONCE, //钻石靶场单次抽奖
        ITEM_DIAMONDLOTTERYTEN, //钻石靶场十次抽奖
        ITEM_GOLDLUCKY, //金币靶场幸运宝箱
        ITEM_DIAMONDLUCKY, //钻石靶场幸运宝箱
        ITEM_SUPPLY, //漏单补给
        ITEM_WEALTHACTIVITY, //理财活动
        ITEM_SERVERGET, //服务器连接
        ITEM_HONORSHOP, //荣誉商店
        ITEM_BASE, //基地
        ITEM_HONORRANKDAY, //荣誉奖励-天排名
        ITEM_HONORRANKWEEK, //荣誉奖励-周排名
        ITEM_HONORSCORE, //荣誉奖励-段位
        ITEM_PVPAYSN_SUCCESS_PUSH, // PVP胜利结算弹出
        ITEM_PVPAYSN_FAILE_PUSH, // PVP失败结算弹出
        ITEM_PVPFIGHT, //PVP关卡内购买
        ITEM_PVPFIGHTFALL, //PVP关卡掉落
        ITEM_FRAGSELL,//碎片出售
        ITEM_FRAGCOMPOSITION,//碎片合成
        ITEM_MAININTERFACE,//主界面
        ITEM_BASEINTERFACE,//基地界面
        ITEM_PVPINTERFACE,//PVP界面        
        ITEM_CARDBOARD,//翻牌
        ITEM_PLUNDER,//碎片掠夺
        ITEM_BASEROB,//基地掠夺
        ITEM_COLLECTION_ACTIVITY,//收集活动
        ITEM_ENERYKEY,//能量钥匙
        ITEM_DRONEUI, //无人机界面内购买
        ITEM_PVECOMPOUND,//PVE界面
        ITEM_GRATUITYUI,//赏金界面
        ITEM_ADVENTURE_FAIL,//闯关失败界面
        ITEM_NEXLUCKY,//次日宝箱抽奖
        ITEM_COMBATFAILUREPAGE,//战斗失败界面非弹框
        ITEM_LEVELBOX,//关卡宝箱
        ITEM_RECRUIT,//新兵特训弹框界面
        ITEM_NETWORKDEBRISLOCAL,//网络碎片转本地碎片
        ITEM_NETHONORLOCAL,//网络荣誉币转本地荣誉币  
        ITEM_ACTACCUMULATIVE,//累计充值活动
        ITEM_FIREARMSLOTTERY,//限时买枪抽奖活动
        ITEM_SEVENTHCOLLECT,//七夕收集活动
        ITEM_CMCCMONTHCARD,//移动月卡活动
        ITEM_CUCCMONTHCARD,//联通月卡活动
        ITEM_CTCCMONTHCARD,//电信月卡活动
        ITEM_MIDAUTUMN,//中秋兑换
        ITEM_PASSTHROUGH,//新闯关抽奖
        ITEM_NEWYEARSDAY,//2017元旦积分
        ITEM_CHRISTMASDAY,//圣诞节活动
        ITEM_SECONDEANNIVERSARY,//二周年庆活动
        ITEM_PUBGINTERFACE,//PUBG界面
        ITEM_PUBG_SUCCESS_PUSH, // PUBG胜利结算弹出
        ITEM_REDENVELOP,//全民抢红包
        ITEM_MIGUrEWARD,//咪咕视频
        ITEM_VERSIONUPDATE,//版本更新自动出售
        ITEM_CREDITGET,//声望商店购买
        ITEM_BossChallengeDrop,//Boss挑战掉落
        ITEM_WHERE, //未知
        ITEM_PVPVICTORY, //PVP胜利结算
        ITEM_TEST, //测试
    }



    /// <summary>
    /// Pay points numbered from SHOP_PAY_NULL at 0, then upward from 1 in the order listed. No
    /// label table in this class is keyed by them.
    /// </summary>
    public enum EN_PAY_WAY
    {
        SHOP_PAY_NULL = 0, // 没有支付点

        SHOP_DIAMOND_200 = 1, // 商店 钻石200块
        SHOP_DIAMOND_1000, // 商店 钻石700块
        SHOP_DIAMOND_2000, // 商店 钻石1500块
        SHOP_DIAMOND_3000, // 商店 钻石4200块

        SHOP_GOLD_20000, // 商店 金币64元
        SHOP_GOLD_100000, // 商店 金币325元
        SHOP_GOLD_200000, // 商店 金币648元
        SHOP_GOLD_300000, // 商店 金币9933元

        SHOP_TUJI, // 商店 突击枪礼包
        SHOP_JUJI, // 商店 狙击枪礼包
        SHOP_ZHONGJI, // 商店 枪神礼包
        SHOP_ITEM, // 商店 道具补给礼包
        SHOP_BOMB, // 商店 手雷补给礼包
        SHOP_BAZOOKA, // 商店 火箭筒补给礼包
        SHOP_VIP, // 商店 VIP大礼包

        POPUP_RESURGENCE,// 弹窗 复活
        POPUP_TUJI, // 弹窗 突击枪
        POPUP_JUJI,   // 弹窗 狙击枪
        POPUP_ZHONGJI, // 弹窗 枪神
        POPUP_ITEM, // 弹窗 道具
        POPUP_BOMB, // 弹窗 手雷
        POPUP_BAZOOKA, // 弹窗 火箭筒
        POPUP_GOLD_GIB, // 弹窗 换金币
        POPUP_DIAMOND_BIG, // 弹窗 大额钻石
        POPUP_VIP,  // 弹窗 VIP大礼包

        POP_UP_NEWBIE, //弹出新兵礼包
        POP_UP_BOMB_PROFESSER,  //手雷专家礼包
        POP_UP_BAZOOKE_PROFESSER, //火箭筒专家礼包
        POP_UP_EQUIP_MAXLEVEL, //武器部件升级
        POP_UP_WEAPON_MAXLEVEL, //装备部件升级
        POP_UP_CHEAPGIFT, //一元超值礼包
        POP_UP_CHEAPREBORN, //1元续命购买界面
        POP_UP_CUREBAG, //PVP专用医疗包（PVE里面使用）
        POP_UP_EQUIP_ALLMAX, //装备部件一键满级
        POP_UP_WEAPON_ALLMAX, //武器部件一键满级
    }

    // 金币消耗点（EN_ITEMBUY 的值）
    public static class EN_IGoldUser
    {
        /// <summary>
        /// Int copy of EN_ITEMBUY.ITEM_GOLDSTARADVANCE (81). It can be passed where the reporting
        /// methods take an int reason that indexes m_itemBuy, where it reads "金币升星".
        /// </summary>
        public const int e_GOLD_UPGRADED_EQUIPMENT = (int)EN_ITEMBUY.ITEM_GOLDSTARADVANCE;
    }

    public static class dataType
    {
        /// <summary>
        /// Int form of ITEM_WEAPONUP (44), which m_itemBuy labels "武器升级".
        /// </summary>
        public const int UPGRADEWEAPONPART = (int)EN_ITEMBUY.ITEM_WEAPONUP;
    }

    public static class EN_WHERE_CONSUME
    {
        /// <summary>
        /// Int form of ITEM_SPECIALBULLET (37), which m_itemBuy labels "特殊弹夹".
        /// </summary>
        public const int E_BULLETSHOP = (int)EN_ITEMBUY.ITEM_SPECIALBULLET;
    }

    // 打点类型（DotRecord 表 type 列）
    public enum E_DotPoint
    {
        /// <summary>
        /// Passed as an int to DotPointRecord, this value selects the DotRecord rows whose type
        /// column is 6.
        /// </summary>
        EntMain = 6, //进入主界面
    }

    public enum EN_DOTPOINT
    {
        /// <summary>
        /// Dot points numbered 1 to 5 in the order listed.
        /// </summary>
        LevelSelect = 1, //选择关卡 
        EnterBattle,     //进入战斗  
        BattleSuccess,   //战斗成功
        ExitBattle,      //退出战斗
        BattleSelect,    //选关界面 
    }


    /// <summary>
    /// Activity kinds start at 0, unlike the other enums here, because m_financialType has no blank
    /// first slot and Financial indexes it directly.
    /// </summary>
    public enum EN_FINANCIALTYPE
    {
        GROWTH = 0,     //成长基金
        FINANCIAL,      //理财基金
        ACCUMULATIVE,   //累计充值
        SEVENTHEVENING,//七夕兑换
    }

    /// <summary>
    /// Labels in EN_FINANCIALTYPE order, so FINANCIAL (1) reads "理财基金" and SEVENTHEVENING (3) reads
    /// "七夕兑换".
    /// </summary>
    private String[] m_financialType = {
        "成长基金",
        "理财基金",
        "累计充值",
        "七夕兑换",
    };

    /// <summary>
    /// Difficulty labels at indices 0 to 2, chosen by the mode number at the start of a PVE level
    /// id. Any other number throws IndexOutOfRangeException.
    /// </summary>
    private String[] m_modeDifficulty = {
        "容易",
        "普通",
        "困难",
    };

    /// <summary>
    /// Map labels at indices 0 and 1, chosen by the second part of a PVE level id.
    /// </summary>
    private String[] m_PVELevel = {
        "城市",
        "丛林",
    };

    /// <summary>
    /// Charge order id shared between the display reports and buyItem. ViewItem and PushView write
    /// a new id each time an RMB offer is shown, and buyItem sends whatever value is stored when an
    /// RMB purchase is reported. The request and success events therefore pair up only if a display
    /// came first.
    /// </summary>
    private string orderId = string.Empty;

    /// <summary>
    /// Reports a base battle. data1 is the outcome label and data2 joins the two powers, so 1200
    /// and 900 give "1200_900". data3 joins the seconds since GameBeginTime, the furthest level
    /// name and the battle kind.
    /// </summary>
    public void BaseLevel(EN_LEVELFAIL reason, int myPower, int enemyPower, int type)
    {
        m_dic.Clear();
        string eventId = "基地对战";
        m_dic.Add("data1", m_failReason[(int)reason]);
        m_dic.Add("data2", myPower.ToString() + "_" + enemyPower.ToString());
        // Only 0 counts as a normal battle. Any other type, not just 1, is labelled as a plunder
        // battle.
        if (type == 0)
        {
            m_dic.Add("data3", Time.time - GameBeginTime + "_" + GlobalLevelData.Instance.GetMaxLevelName() + "_普通战斗");
        }
        else
        {
            m_dic.Add("data3", Time.time - GameBeginTime + "_" + GlobalLevelData.Instance.GetMaxLevelName() + "_掠夺战斗");
        }

        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Reports one card-flip result. The numbers become strings by concatenation with an empty
    /// string.
    /// </summary>
    public void CardBoard(int costHonor, string itemName, int itemNum)
    {
        m_dic.Clear();
        string eventId = "翻牌";
        m_dic.Add("data1", costHonor + "");//消耗荣誉币数量
        m_dic.Add("data2", itemName); //翻牌获得
        m_dic.Add("data3", itemNum + ""); //获得物品数量
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Shares the "碎片消耗" event with FragCostComposition. The two differ only in data3, which here
    /// is the honor gained from selling. data2 reads like "name_5".
    /// </summary>
    public void FragCostSell(EN_ITEMSOURCE source, string itemName, int costNum, int getHonor)
    {
        m_dic.Clear();
        string eventId = "碎片消耗";
        m_dic.Add("data1", m_itemSource[(int)source]);
        m_dic.Add("data2", itemName + "_" + costNum + "");
        m_dic.Add("data3", getHonor + "");
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Same event as FragCostSell, but data3 names the weapon the fragments were combined into.
    /// </summary>
    public void FragCostComposition(EN_ITEMSOURCE source, string itemName, int costNum, string weaponName)
    {
        m_dic.Clear();
        string eventId = "碎片消耗";
        m_dic.Add("data1", m_itemSource[(int)source]);
        m_dic.Add("data2", itemName + "_" + costNum + "");
        m_dic.Add("data3", weaponName);
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Reports a fragment gain. The source enum value indexes m_itemSource, so ITEM_PLUNDER (64) is
    /// reported as "碎片掠夺".
    /// </summary>
    public void FragGet(string fragName, int getNum, EN_ITEMSOURCE source)
    {
        m_dic.Clear();
        string eventId = "碎片获取";
        m_dic.Add("data1", fragName);
        m_dic.Add("data2", getNum + "");
        m_dic.Add("data3", m_itemSource[(int)source]);
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Reports the base level and stone level as two plain numbers, with no data3.
    /// </summary>
    public void BaseDevelopment(int level, int stoneLevel)
    {
        m_dic.Clear();
        string eventId = "基地养成";
        m_dic.Add("data1", level + "");
        m_dic.Add("data2", stoneLevel + "");
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Reports a star rise for a weapon. data3 joins the total part level and the skill level, so
    /// 30 and 4 give "30_4".
    /// </summary>
    public void GunStarUp(string name, int star, int levelall, int skillLevel)
    {
        m_dic.Clear();
        string eventId = "枪械升星";
        m_dic.Add("data1", name);
        m_dic.Add("data2", star + "");
        m_dic.Add("data3", levelall + "_" + skillLevel);
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Reports a combat power change. data3 holds the values before and after, so 3500 then 3720
    /// gives "3500_3720".
    /// </summary>
    public void CEChange(string weaponName, int weaponStar, EN_ITEMSOURCE source, int lastCE, int curCE)
    {
        m_dic.Clear();
        string eventId = "枪械强化";
        m_dic.Add("data1", weaponName + "_" + weaponStar);
        m_dic.Add("data2", m_itemSource[(int)source]);// 来源（战斗返回时按顺序记录的升级之前的总战斗力和现在的总战斗力）
        m_dic.Add("data3", string.Format("{0}_{1}", lastCE, curCE));
        DREvent.onEvent(eventId, m_dic);
    }


    /// <summary>
    /// Records one use of a rented gun in the currently selected level. data3 is always "1", one
    /// use per call.
    /// </summary>
    public void UseLeaseGun(string wpnName)
    {
        m_dic.Clear();
        string eventId = "租赁枪械使用";
        m_dic.Add("data1", GlobalLevelData.Instance.GetCurrentSelectLevelName());//关卡ID
        m_dic.Add("data2", wpnName); //租赁使用枪械名及
        m_dic.Add("data3", "1"); //关卡内使用数量
        DREvent.onEvent(eventId, m_dic);
    }


    /// <summary>
    /// Reports a weapon purchase. from is a raw EN_ITEMSOURCE value used directly as an index into
    /// m_itemSource, so it must lie between 0 and 98.
    /// </summary>
    public void BuyGun(string weaponName, int from)
    {
        m_dic.Clear();
        string eventId = "枪械购买";
        m_dic.Add("data1", weaponName);
        m_dic.Add("data2", GlobalLevelData.Instance.GetMaxLevelName());
        m_dic.Add("data3", m_itemSource[from]);
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Sends the weapon name and star joined with "_", plus the level. This event has no data3.
    /// </summary>
    public void IntensifyCardPoint(string weaponName, int weaponStar, int level)
    {
        m_dic.Clear();
        string eventId = "强化卡点";
        m_dic.Add("data1", weaponName + "_" + weaponStar);
        m_dic.Add("data2", level.ToString());
        DREvent.onEvent(eventId, m_dic);
    }


    /// <summary>
    /// Reports a rented gun gain. reason is a raw EN_ITEMSOURCE index, and data3 is the furthest
    /// level name at the time of the call, not the selected one.
    /// </summary>
    public void GetLeaseGun(string itemName, int reason)
    {
        m_dic.Clear();
        string eventId = "租赁枪械获取";
        m_dic.Add("data1", itemName);
        m_dic.Add("data2", m_itemSource[reason]);
        m_dic.Add("data3", GlobalLevelData.Instance.GetMaxLevelName());
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Scratch dictionary reused by every DREvent report. Each method clears it before adding keys,
    /// and Dictionary.Add throws on a repeated key. A report that skipped the Clear, or a second
    /// report started between another's Clear and send, would throw or mix fields.
    /// </summary>
    private Dictionary<string, string> m_dic = new Dictionary<string, string>();

    public void EquipLevelUp(int type, int level, EN_MONEYTYPE pay, int moneyCount)
    {
    }

    /// <summary>
    /// Reports the equipped weapons for a level. TDGAMission gets the result first: SUCESS (5)
    /// marks completion, and every other value, including ENTER, is sent as a failure with its
    /// m_failReason label.
    /// </summary>
    public void levelGunRecord(string levelId, int failReason)
    {
        if (failReason == (int)EN_LEVELFAIL.SUCESS)
            TDGAMission.OnCompleted(levelId);
        else
            TDGAMission.OnFailed(levelId, m_failReason[failReason]);

        // Builds the loadout text from the first three slots of P_weaponData. A slot whose unique
        // id is 0 or less is skipped, and each kept slot adds "(kind:name_CE)".
        StringBuilder sb = new StringBuilder();
        ST_WEAPON record;
        //0
        if ((int)PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID > 0)
        {
            record = WeaponDataManager.instance.GetWeaponDataByUniqueID((int)PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID);
            sb.Append("(突击步枪:" + record.Name + "_" + record.CE + ")");
        }
        //1
        if ((int)PlayerDataManager.GetInstance().P_weaponData[1].m_UniqueID > 0)
        {
            // The second and third slots always start with "_". With slots 0 and 1 filled the text
            // is "(突击步枪:AK_3500)_(狙击枪:AWP_4200)", and with slot 0 empty it begins with "_".
            record = WeaponDataManager.instance.GetWeaponDataByUniqueID((int)PlayerDataManager.GetInstance().P_weaponData[1].m_UniqueID);
            sb.Append("_(狙击枪:" + record.Name + "_" + record.CE + ")");
        }
        //2
        if ((int)PlayerDataManager.GetInstance().P_weaponData[2].m_UniqueID > 0)
        {
            record = WeaponDataManager.instance.GetWeaponDataByUniqueID((int)PlayerDataManager.GetInstance().P_weaponData[2].m_UniqueID);
            sb.Append("_(机关枪:" + record.Name + "_" + record.CE + ")");
        }
        // data1 depends on the mode: story levels use the levelId argument, and other modes use
        // the name of the currently selected level.
        m_dic.Clear();
        string eventId = "枪械使用";
        if (GlobalLevelData.Instance.IsStory())
        {
            m_dic.Add("data1", levelId);
            // data2 joins the player level and hero_Equip_combat_add, for example "25_1800".
            m_dic.Add("data2", PlayerDataManager.GetInstance().GetPlayerLevel() + "_" + PlayerDataManager.GetInstance().m_playerData.hero_Equip_combat_add);
            // 6 is EN_LEVELFAIL.ENTER, so the loadout is left out of the entry report only.
            if (failReason != 6)
            {
                m_dic.Add("data3", sb.ToString());//除战斗开始的钱商其余都带
            }
            DREvent.onEvent(eventId, m_dic);
        }
        else
        {
            m_dic.Add("data1", GlobalLevelData.Instance.GetCurrentSelectLevelName());
            // When m_playerData is null, data2 is left out here and the event still goes out with
            // data1 and possibly data3.
            if (PlayerDataManager.GetInstance().m_playerData != null)
            {
                m_dic.Add("data2", PlayerDataManager.GetInstance().GetPlayerLevel() + "_" + PlayerDataManager.GetInstance().m_playerData.hero_Equip_combat_add);
            }
            if (failReason != 6)
            {
                m_dic.Add("data3", sb.ToString());//除战斗开始的钱商其余都带
            }
            DREvent.onEvent(eventId, m_dic);
        }

    }

    /// <summary>
    /// Maps a store kind to a pair. Element 0 is the EN_ITEMBUY value that indexes m_itemBuy, and
    /// element 1 is the EN_ITEMTYPE value that indexes m_itemType. e_SmallGold gives [22, 3], which
    /// reads "20000黄金￥2" and "虚拟币". A kind without a case gives [171, 13].
    /// </summary>
    public int[] GetIdType(BuyManager.EN_KindType kindId)
    {
        // A new two-element array is created on each call, so a caller can keep or change it
        // without affecting other calls.
        int[] temp = new int[2];
        EN_ITEMBUY idBuy;
        EN_ITEMTYPE idType;
        switch (kindId)
        {
            case BuyManager.EN_KindType.e_SmallGold:
                idBuy = EN_ITEMBUY.ITEM_SMALLGOLD;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_BigGOld:
                idBuy = EN_ITEMBUY.ITEM_BIGGOLD;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_VeryBigGold:
                idBuy = EN_ITEMBUY.ITEM_VERYBIGGOLD;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_SmallDiamond:
                idBuy = EN_ITEMBUY.ITEM_SMALLDIAMOND;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_BigDiamond:
                idBuy = EN_ITEMBUY.ITEM_BIGDIAMOND;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_VeryBigDiamond:
                idBuy = EN_ITEMBUY.ITEM_VERYBIGDIAMOND;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_AWP:
                idBuy = EN_ITEMBUY.ITEM_WEAPONAWP;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_M4A1:
                idBuy = EN_ITEMBUY.ITEM_PAGM4A1;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_YellowAK47:
                idBuy = EN_ITEMBUY.ITEM_WEAPONGOLDAK;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_FRF2:
                idBuy = EN_ITEMBUY.ITEM_WEAPONFRF2;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_YellowM82A1:
                idBuy = EN_ITEMBUY.ITEM_WEAPONGOLDM82A1;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_NewBiePre:
                idBuy = EN_ITEMBUY.ITEM_NEWBIRDBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_BestPre:
                idBuy = EN_ITEMBUY.ITEM_FINALGUN;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_VIPPre:
                idBuy = EN_ITEMBUY.ITEM_VIP;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_ItemPre:
                idBuy = EN_ITEMBUY.ITEM_ITEMBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_JJPre:
                idBuy = EN_ITEMBUY.ITEM_JUJIGUN;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_TJPre:
                idBuy = EN_ITEMBUY.ITEM_TUJIGUN;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            // Revive, one-key max level and the cheap rebirth are the only three kinds typed
            // ITEM_OTHER.
            case BuyManager.EN_KindType.e_ReBornPre:
                idBuy = EN_ITEMBUY.ITEM_REVIVE;
                idType = EN_ITEMTYPE.ITEM_OTHER;
                break;
            case BuyManager.EN_KindType.e_AntitankPre:
                idBuy = EN_ITEMBUY.ITEM_GRENADEBUJI;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_rocketPre:
                idBuy = EN_ITEMBUY.ITEM_RPGBUJI;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_DSR1:
                idBuy = EN_ITEMBUY.ITEM_PAGMG4;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_MG3:
                idBuy = EN_ITEMBUY.ITEM_WEAPONMG3;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_XingHang95:
                idBuy = EN_ITEMBUY.ITEM_WEAPONXingHong;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_BigBigGold:
                idBuy = EN_ITEMBUY.ITEM_BIGBigGOLD;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_BigBigDiamond:
                idBuy = EN_ITEMBUY.ITEM_BIGBigDIAMOND;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_AntitankeProfesser:
                idBuy = EN_ITEMBUY.ITEM_GRENADEPROFESSER;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_RocketProfesser:
                idBuy = EN_ITEMBUY.ITEM_RPGPROFESSER;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_XunZhang:
                idBuy = EN_ITEMBUY.ITEM_XUNZHANG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_ZhiZunXunZhang:
                idBuy = EN_ITEMBUY.ITEM_ZHIZUNXUNZHANG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_OnceMaxLevel:
                idBuy = EN_ITEMBUY.ITEM_MAXLEVEL;
                idType = EN_ITEMTYPE.ITEM_OTHER;
                break;
            case BuyManager.EN_KindType.e_KAC:
                idBuy = EN_ITEMBUY.ITEM_WEAPONKAC;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_CheapGift:
                idBuy = EN_ITEMBUY.ITEM_CHEAPGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_CheapReborn:
                idBuy = EN_ITEMBUY.ITEM_CHEAPREBORN;
                idType = EN_ITEMTYPE.ITEM_OTHER;
                break;
            case BuyManager.EN_KindType.e_CureBag:
                idBuy = EN_ITEMBUY.ITEM_CUREBAG4;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_SCAR:
                idBuy = EN_ITEMBUY.ITEM_PAGSCAR;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_DRAGON:
                idBuy = EN_ITEMBUY.ITEM_PAGDRAGON;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_SVD:
                idBuy = EN_ITEMBUY.ITEM_WEAPONSVD;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_QBU:
                idBuy = EN_ITEMBUY.ITEM_WEAPONQBU;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_JTL:
                idBuy = EN_ITEMBUY.ITEM_PAGJTL;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_RPK:
                idBuy = EN_ITEMBUY.ITEM_WEAPONRPK;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_SmallXunZhang:
                idBuy = EN_ITEMBUY.ITEM_SMALLXUNZHANG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_FAL:
                idBuy = EN_ITEMBUY.ITEM_WEAPONFAL;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_ELITE:
                idBuy = EN_ITEMBUY.ITEM_ELITE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_szBUFF:
                idBuy = EN_ITEMBUY.ITEM_BUFF;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_szCure:
                idBuy = EN_ITEMBUY.ITEM_HEALTHBAGX5;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_szRPG:
                idBuy = EN_ITEMBUY.ITEM_RPGX5;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_szGrenda:
                idBuy = EN_ITEMBUY.ITEM_GRENADEX5;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_EQUIPPART:
                idBuy = EN_ITEMBUY.ITEM_EQUIPUP;
                idType = EN_ITEMTYPE.ITEM_EQUIP;
                break;
            case BuyManager.EN_KindType.e_WEAPONPARTUP:
                idBuy = EN_ITEMBUY.ITEM_WEAPONUP;
                idType = EN_ITEMTYPE.ITEM_WEAPONPART;
                break;
            case BuyManager.EN_KindType.e_WEAPONSKILLUP:
                idBuy = EN_ITEMBUY.ITEM_WEAPONSKILLUP;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_AvarBomb:
                idBuy = EN_ITEMBUY.ITEM_AVARTBOMB;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_EQUIPALLMAX:
                idBuy = EN_ITEMBUY.ITEM_EQUIPALLMAX;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_WEAPONALLMAX:
                idBuy = EN_ITEMBUY.ITEM_WEAPONALLMAX;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_NewSpringGift:
                idBuy = EN_ITEMBUY.ITEM_NEWSPRINGGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_SuperDiamond:
                idBuy = EN_ITEMBUY.ITEM_SUPERDIAMOND;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_SuperGold:
                idBuy = EN_ITEMBUY.ITEM_SUPERGOLD;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            // Eight kinds are typed ITEM_CHEAP: the dragon, Mars, Gauss, dragon-phoenix, Gatling,
            // nine-star, skill-max and ten-star gifts.
            case BuyManager.EN_KindType.e_DragonGift:
                idBuy = EN_ITEMBUY.ITEM_DRAGONGIFT;
                idType = EN_ITEMTYPE.ITEM_CHEAP;
                break;
            case BuyManager.EN_KindType.e_MarsGift:
                idBuy = EN_ITEMBUY.ITEM_MARSGIFT;
                idType = EN_ITEMTYPE.ITEM_CHEAP;
                break;
            case BuyManager.EN_KindType.e_FireGift:
                idBuy = EN_ITEMBUY.ITEM_FIREGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_WhiteEnergyBag:
                idBuy = EN_ITEMBUY.ITEM_WHITEENERGYBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_GreenEnergyBag:
                idBuy = EN_ITEMBUY.ITEM_GREENENERGYBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_BlueEnergyBag:
                idBuy = EN_ITEMBUY.ITEM_BLUEENERGYBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_PurpleEnergyBag:
                idBuy = EN_ITEMBUY.ITEM_PURPLEENERGYBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_Gaosi:
                idBuy = EN_ITEMBUY.ITEM_GAOSI;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_Phoenix:
                idBuy = EN_ITEMBUY.ITEM_PHOENIX;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_GaosiGift:
                idBuy = EN_ITEMBUY.ITEM_GAOSIGIFT;
                idType = EN_ITEMTYPE.ITEM_CHEAP;
                break;
            case BuyManager.EN_KindType.e_DragonPhoenixGift:
                idBuy = EN_ITEMBUY.ITEM_DRAGONPHOENIXGIFT;
                idType = EN_ITEMTYPE.ITEM_CHEAP;
                break;
            case BuyManager.EN_KindType.e_GoldLotteryOnce:
                idBuy = EN_ITEMBUY.ITEM_GOLDONCE;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_GoldLotteryTen:
                idBuy = EN_ITEMBUY.ITEM_GOLDTEN;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_DiamondLotteryOnce:
                idBuy = EN_ITEMBUY.ITEM_DIAMONDONCE;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_DiamondLotteryTen:
                idBuy = EN_ITEMBUY.ITEM_DIAMONDTEN;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_Golden_1_Buy:
                idBuy = EN_ITEMBUY.ITEM_GOLDEN_1_BUY;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_Golden_2_Buy:
                idBuy = EN_ITEMBUY.ITEM_GOLDEN_2_BUY;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_DiamondStarAdvance:
                idBuy = EN_ITEMBUY.ITEM_DIAMONSTARADVANCE;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_Plasma:
                idBuy = EN_ITEMBUY.ITEM_PLASMA;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_CrystalGift:
                idBuy = EN_ITEMBUY.ITEM_CRYSTALGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_TJCard:
                idBuy = EN_ITEMBUY.ITEM_TJCARD;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_JJCard:
                idBuy = EN_ITEMBUY.ITEM_JJCARD;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_JGCard:
                idBuy = EN_ITEMBUY.ITEM_JGCARD;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_LQGift:
                idBuy = EN_ITEMBUY.ITEM_LQGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_FQGift:
                idBuy = EN_ITEMBUY.ITEM_FQGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_GreenExpBag:
                idBuy = EN_ITEMBUY.ITEM_GREENEXPBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_BlueExpBag:
                idBuy = EN_ITEMBUY.ITEM_BLUEEXPBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_PurpleExpBag:
                idBuy = EN_ITEMBUY.ITEM_PURPLEEXPBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_GSGift:
                idBuy = EN_ITEMBUY.ITEM_GSGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_JiaTeLinGift:
                idBuy = EN_ITEMBUY.ITEM_JIATELINGIFT;
                idType = EN_ITEMTYPE.ITEM_CHEAP;
                break;
            // e_LeaseAk47 is the only kind typed ITEM_LEASE. The timed weapon trials further down
            // are typed ITEM_ITEM instead.
            case BuyManager.EN_KindType.e_LeaseAk47:
                idBuy = EN_ITEMBUY.ITEM_LEASEAK47;
                idType = EN_ITEMTYPE.ITEM_LEASE;
                break;
            case BuyManager.EN_KindType.e_Honor:
                idBuy = EN_ITEMBUY.ITEM_HONOR;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_BaseMater:
                idBuy = EN_ITEMBUY.ITEM_BASEMATER;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_PVPCureBag:
                idBuy = EN_ITEMBUY.ITEM_PVPCUREBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_HonorDragon:
                idBuy = EN_ITEMBUY.ITEM_HONORDRAGON;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorPhoenix:
                idBuy = EN_ITEMBUY.ITEM_HONORPHOENIX;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorGaosi:
                idBuy = EN_ITEMBUY.ITEM_HONORGAOSI;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorJiatelin:
                idBuy = EN_ITEMBUY.ITEM_HONORJIATELIN;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorDianjiang:
                idBuy = EN_ITEMBUY.ITEM_HONORDIANJIANG;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorFAL:
                idBuy = EN_ITEMBUY.ITEM_HONORFAL;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorAK47:
                idBuy = EN_ITEMBUY.ITEM_HONORAK47;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorSVD:
                idBuy = EN_ITEMBUY.ITEM_HONORSVD;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorFRF2:
                idBuy = EN_ITEMBUY.ITEM_HONORFRF2;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorDSR:
                idBuy = EN_ITEMBUY.ITEM_HONORDSR;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorQUB88:
                idBuy = EN_ITEMBUY.ITEM_HONORQBU88;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorM82A1:
                idBuy = EN_ITEMBUY.ITEM_HONORM82A1;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorMG3:
                idBuy = EN_ITEMBUY.ITEM_HONORMG3;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorKAC:
                idBuy = EN_ITEMBUY.ITEM_HONORKAC;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorRPD:
                idBuy = EN_ITEMBUY.ITEM_HONORRPD;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorXinghong95:
                idBuy = EN_ITEMBUY.ITEM_HONORXINGHONG95;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_HonorHellCrossBow:
                idBuy = EN_ITEMBUY.ITEM_HONORHELLCROSSBOW;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_NineStarGift:
                idBuy = EN_ITEMBUY.ITEM_NINESTARGIFT;
                idType = EN_ITEMTYPE.ITEM_CHEAP;
                break;
            case BuyManager.EN_KindType.e_SkillMaxGift:
                idBuy = EN_ITEMBUY.ITEM_SKILLMAXGIFT;
                idType = EN_ITEMTYPE.ITEM_CHEAP;
                break;
            case BuyManager.EN_KindType.e_HonorBaseMaters:
                idBuy = EN_ITEMBUY.ITEM_HONOR_BASEMATER;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_HonorPVPCureBag:
                idBuy = EN_ITEMBUY.ITEM_HONOR_PVPCUREBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_HonorBig:
                idBuy = EN_ITEMBUY.ITEM_HONORBIG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_PVPReborn:
                idBuy = EN_ITEMBUY.ITEM_PVPREBORN;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_BaseMaterBig:
                idBuy = EN_ITEMBUY.ITEM_BASEMATERBIG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_GrowUpGift:
                idBuy = EN_ITEMBUY.ITEM_GROWUPGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_FightGift:
                idBuy = EN_ITEMBUY.ITEM_FIGHTGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_FightDragon:
                idBuy = EN_ITEMBUY.ITEM_FIGHTDRAGON;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_BioGun:
                idBuy = EN_ITEMBUY.ITEM_BIOGUN;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_DefenseStone:
                idBuy = EN_ITEMBUY.ITEM_DEFENSESTONE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_ThreeStarExchange:
                idBuy = EN_ITEMBUY.ITEM_TRHEESTAREXCHANGE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_FourStarExchange:
                idBuy = EN_ITEMBUY.ITEM_FOURSTAREXCHANGE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_FiveStarExchange:
                idBuy = EN_ITEMBUY.ITEM_FIVESTAREXCHANGE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_SixStarExchange:
                idBuy = EN_ITEMBUY.ITEM_SIXSTAREXCHANGE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_LQExchange:
                idBuy = EN_ITEMBUY.ITEM_LQEXCHANGE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_GSExchange:
                idBuy = EN_ITEMBUY.ITEM_GSEXCHANGE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_FQExchange:
                idBuy = EN_ITEMBUY.ITEM_FQEXCHANGE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_GunExchange:
                idBuy = EN_ITEMBUY.ITEM_GUNEXCHANGE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_Electromagnetic:
                idBuy = EN_ITEMBUY.ITEM_ELECTROMAGNETIC;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_DroneDiamondUp:
                idBuy = EN_ITEMBUY.ITEM_DRONEDIAMOND;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_DroneRefreshPerk:
                idBuy = EN_ITEMBUY.ITEM_DRONEREFRESHPERK;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_DiamondEnergy:
                idBuy = EN_ITEMBUY.ITEM_ENERGYKEY;
                idType = EN_ITEMTYPE.ITEM_MONEY;
                break;
            case BuyManager.EN_KindType.e_TenStarGift:
                idBuy = EN_ITEMBUY.ITEM_TENSTARGIFT;
                idType = EN_ITEMTYPE.ITEM_CHEAP;
                break;
            case BuyManager.EN_KindType.e_Terminator:
                idBuy = EN_ITEMBUY.ITEM_TERMINATOR;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_XuanWuGift:
                idBuy = EN_ITEMBUY.ITEM_XUANWUGIFT;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_BaiHu:
                idBuy = EN_ITEMBUY.ITEM_BAIHU;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_QingLong:
                idBuy = EN_ITEMBUY.ITEM_QINGLONG;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_XuanWu:
                idBuy = EN_ITEMBUY.ITEM_XUANWU;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_RosefinchGift:
                idBuy = EN_ITEMBUY.ITEM_ROSEFINCHGIFT;
                idType = EN_ITEMTYPE.ITEM_WEAPON;
                break;
            case BuyManager.EN_KindType.e_Drone4:
                idBuy = EN_ITEMBUY.ITEM_Drone4;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_GoldNun1:
                idBuy = EN_ITEMBUY.ITEM_GoldNun1;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_GoldNun2:
                idBuy = EN_ITEMBUY.ITEM_GoldNun2;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_GoldNun3:
                idBuy = EN_ITEMBUY.ITEM_GoldNun3;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_AzureDragonGift:
                idBuy = EN_ITEMBUY.ITEM_QINGLONGGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            // e_Rosefinch and e_RosefinchGift share ITEM_ROSEFINCHGIFT, but the gift is typed as a
            // weapon and this one as a bag. They show the same name in reports and differ only in
            // the category.
            case BuyManager.EN_KindType.e_Rosefinch:
                idBuy = EN_ITEMBUY.ITEM_ROSEFINCHGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            // e_MedalBag, e_supremeBag and the colour, card and experience bag kinds after them
            // reuse EN_ITEMBUY values already returned for other kinds. Reports cannot tell those
            // kinds apart.
            case BuyManager.EN_KindType.e_MedalBag:
                idBuy = EN_ITEMBUY.ITEM_XUNZHANG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_supremeBag:
                idBuy = EN_ITEMBUY.ITEM_ZHIZUNXUNZHANG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_WhiteBag:
                idBuy = EN_ITEMBUY.ITEM_WHITEENERGYBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_GreenBag:
                idBuy = EN_ITEMBUY.ITEM_GREENENERGYBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_blueBag:
                idBuy = EN_ITEMBUY.ITEM_BLUEENERGYBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_purpleBag:
                idBuy = EN_ITEMBUY.ITEM_PURPLEENERGYBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_PowerBag:
                idBuy = EN_ITEMBUY.ITEM_CRYSTALGIFT;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_AssaultGunBag:
                idBuy = EN_ITEMBUY.ITEM_TJCARD;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_SniperRifleBag:
                idBuy = EN_ITEMBUY.ITEM_JJCARD;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_MachineBag:
                idBuy = EN_ITEMBUY.ITEM_JGCARD;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_ExperienceGreenBag:
                idBuy = EN_ITEMBUY.ITEM_GREENEXPBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_ExperienceBlueBag:
                idBuy = EN_ITEMBUY.ITEM_BLUEEXPBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_ExperienceePurpleBag:
                idBuy = EN_ITEMBUY.ITEM_PURPLEEXPBAG;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_DragonLease:
                idBuy = EN_ITEMBUY.ITEM_DRAGONLEASE;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_ThunderLease:
                idBuy = EN_ITEMBUY.ITEM_THUNDERLEASE;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_ChickenLease:
                idBuy = EN_ITEMBUY.ITEM_CHICKENLEASE;
                idType = EN_ITEMTYPE.ITEM_ITEM;
                break;
            case BuyManager.EN_KindType.e_Drone5:
                idBuy = EN_ITEMBUY.ITEM_DRONE5;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_WizardsWho:
                idBuy = EN_ITEMBUY.ITEM_WIZARDSWHO;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_QueenBee:
                idBuy = EN_ITEMBUY.ITEM_QUEENBEE;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            case BuyManager.EN_KindType.e_GreedyWolf:
                idBuy = EN_ITEMBUY.ITEM_GREEDYWOLF;
                idType = EN_ITEMTYPE.ITEM_BAG;
                break;
            // Any kind not listed, including new BuyManager kinds, is reported as ITEM_UNKNOW in
            // both positions instead of causing an error.
            default:
                idBuy = EN_ITEMBUY.ITEM_UNKNOW;
                idType = EN_ITEMTYPE.ITEM_UNKNOW;
                break;
        }
        temp[0] = (int)idBuy;
        temp[1] = (int)idType;
        return temp;
    }

    // 各个入口点的记录类
    public void ReportEnter(EN_ITEMSOURCE source)
    {
        // Remembers where the player entered a shop screen. CostHonorBuy reads it, so ReportEnter
        // must run before the purchase report, or the label falls back to ITEM_WHERE's "未知展示".
        curSource = source;
    }

    public void ReportEnterReset()
    {
        // Resets to ITEM_WHERE (96), so a later CostHonorBuy without a fresh ReportEnter is
        // labelled as unknown instead of carrying a stale screen.
        curSource = EN_ITEMSOURCE.ITEM_WHERE;
    }


    // 兑换类（荣誉商店）
    public void CostHonorBuy(string itemName)
    {
        // data1 comes from curSource, not from an argument, so this report depends on the most
        // recent ReportEnter or ReportEnterReset.
        m_dic.Clear();
        string eventId = "荣誉商店";
        m_dic.Add("data1", m_itemSource[(int)curSource]);
        m_dic.Add("data2", itemName);
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Finds the DotRecord row for this type whose guide-point range covers the current guide step,
    /// and reports that row's number through guideRecord.
    /// </summary>
    public void DotPointRecord(int type)
    {
        // The row count is read from DotRecord on every pass, and rows are checked in table order.
        for (int i = 0; i < DotRecord.Instance().num(); i++)
        {
            int j = DotRecord.Instance().getInt(i, "type");
            if (type == j)
            {
                int k = DotRecord.Instance().getInt(i, "pre_guide_point_min");
                int l = DotRecord.Instance().getInt(i, "pre_guide_point_max");
                // The step is reduced by one. With getStep() at 5 the check uses 4, so a row with
                // min 3 and max 4 matches and a row with min 5 does not.
                int r = GuideSystem.Instance().getStep() - 1;
                if (k <= r && l >= r)
                {
                    guideRecord(DotRecord.Instance().getInt(i, "bianhao"));
                    // Stops at the first matching row, so each call sends at most one guide point
                    // even if ranges overlap.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sets up the analytics SDKs and seeds their diamond and gold balances from the player data.
    /// It does nothing when FunctionSwitch.DATAREPORTCLOSE is true.
    /// </summary>
    public void DataReportInit()
    {



        if (!FunctionSwitch.DATAREPORTCLOSE)
        {
            // getInstance is called only for its side effect; the result is not kept.
            TalkingDataAgent.getInstance();//大数据初始化
            DCAgent.setDebugMode(false);
            DCAgent.getInstance().initWithAppIdAndChannelId(FunctionSwitch.DATAEYEID, FunctionSwitch.CHANNEL);
            // The diamond and gold balances are cast to int before they are passed.
            DRCoin.setCoinNum((int)PlayerDataManager.GetInstance().Diamonds, "钻石");
            DRCoin.setCoinNum((int)PlayerDataManager.GetInstance().GoldMoney, "金币");
            string severName = FunctionSwitch.VERSION;
            // The game version string is reported as the server name.
            DRAccount.setGameServer(severName);

        }

    }

    #region 虚拟币

    /// <summary>
    /// Sends one currency spend. reason is an EN_ITEMBUY value that indexes m_itemBuy, while in
    /// Gain it indexes m_itemSource. The parameter has the same name in both, but the two use
    /// different number spaces.
    /// </summary>
    private void Lost(int mtype, int reason, double num, long left)
    {
        // Diamond spends are also reported to TDGAItem as a purchase of one unit of the item,
        // priced at num diamonds.
        if (mtype == (int)EN_MONEYTYPE.MONEY_DIAMOND)
        {
            GetItemByUseVirtu(m_itemBuy[reason], 1, num);
        }
        // The suffix is "_" plus the selected level name, so data3 reads like "金币升星_" followed by
        // that name.
        String mode = string.Empty;
        mode = "_" + GlobalLevelData.Instance.GetCurrentSelectLevelName();

        // num is a double but is cast to long here, which drops any fraction. 12.7 is sent as 12
        // here, while data2 below still shows "12.7".
        DRCoin.lost(m_itemBuy[reason], m_moneyType[mtype], (long)num, left);

        m_dic.Clear();
        String eventId = "虚拟币消耗";

        m_dic.Add("data1", m_moneyType[mtype]);
        m_dic.Add("data2", num + "");
        m_dic.Add("data3", m_itemBuy[reason] + mode);

        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// Sends one currency gain. reason indexes m_itemSource, so ITEM_SIGN (10) reads "签到获得".
    /// </summary>
    private void Gain(int mtype, int reason, long num, long left)
    {
        if (mtype == (int)EN_MONEYTYPE.MONEY_DIAMOND)
        {
            // Only diamond gains are passed to TDGAVirtualCurrency.OnReward. Gold and honor gains
            // skip it.
            TDGAVirtualCurrency.OnReward(num, m_itemSource[reason]);
        }
        DRCoin.gain(m_itemSource[reason], m_moneyType[mtype], num, left);

        m_dic.Clear();
        String eventId = "虚拟币获取";


        m_dic.Add("data1", m_moneyType[mtype]);
        m_dic.Add("data2", num + "");
        // Star rewards carry the chapter from GetLevelPage(STARS_TEMP), so STARS_TEMP must be set
        // before the call. Chapter 2 gives "通关星级奖励(第2章)".
        if (reason == (int)EN_ITEMSOURCE.ITEM_STARS)
        {
            m_dic.Add("data3", m_itemSource[reason] + "(第" + GlobalLevelData.Instance.GetLevelPage(STARS_TEMP) + "章)");
        }
        else
        {
            m_dic.Add("data3", m_itemSource[reason]);
        }

        DREvent.onEvent(eventId, m_dic);
    }

    #endregion

    #region 道具

    /// <summary>
    /// Source labels indexed by EN_ITEMSOURCE, with a blank slot 0. ITEM_SHOP (1) reads "商店购买",
    /// ITEM_STARS (17) reads "通关星级奖励" and ITEM_WHERE (96) reads "未知展示". A new enum member needs a
    /// label at the same position.
    /// </summary>
    private String[] m_itemSource = {
                                    "",
                                    "商店购买",	
                                    "礼包开出",		
                                    "上阵购买",		
                                    "游戏消耗",		
                                    "付费弹窗",		
                                    "出售",
                                    "升级消耗",
                                    "系统赠送",
                                    "关卡掉落",
                                    "签到获得",
                                    "运营活动",
                                    "波次奖励",
                                    "无尽排名",
                                    "任务奖励",
                                    "兑换获得",
                                    "关卡内购买",
                                    "通关星级奖励",
                                    "武器界面内购买",
                                    "胜利结算前弹出",
                                    "失败复活框消失后弹出",
                                    "进入商城页面弹出",
                                    "返回主界面弹出",
                                    "非新用户第一次进入主界面弹出",
                                    "进入无尽排行榜界面弹出",
                                    "黄金工厂结算弹出",
                                    "百发百中结算弹出",
                                    "僵尸结算弹出",
                                    "新手引导",
                                    "体力不足",
                                    "装备部件升级",
                                    "武器部件升级",
                                    "武器升星",
                                    "武器突破",
                                    "武器技能",
                                    "主界面钻石",
                                    "主界面金币",
                                    "主界面左侧礼包",
                                    "7天连续签到",
                                    "赏金奖励获得",
                                    "金币靶场单次抽奖",
                                    "金币靶场十次抽奖",
                                    "钻石靶场单次抽奖",
                                    "钻石靶场十次抽奖",
                                    "金币靶场幸运宝箱",
                                    "钻石靶场幸运宝箱",
                                    "漏单补给",
                                    "理财活动",
                                    "服务器连接",
                                    "荣誉商店",
                                    "基地",
                                    "荣誉奖励-天排名",
                                    "荣誉奖励-周排名",
                                    "荣誉奖励-段位",
                                    "PVP胜利结算弹出",
                                    "PVP失败结算弹出",
                                    "PVP关卡内购买",
                                    "PVP关卡掉落",
                                    "碎片出售",
                                    "碎片合成",
                                    "主界面",
                                    "基地界面",
                                    "PVP界面",
                                    "翻牌",
                                    "碎片掠夺",
                                    "基地掠夺",
                                    "收集活动",
                                    "能量钥匙",
                                    "无人机界面内购买",
                                    "PVE界面",
                                    "赏金界面",
                                    "闯关失败界面",
                                    "次日宝箱抽奖",
                                    "战斗失败界面非弹框",
                                    "关卡宝箱",
                                    "新兵特训弹框界面",
                                    "网络碎片转本地碎片",
                                    "网络荣誉币转本地荣誉币",
                                    "累计充值活动",
                                    "限时买枪抽奖活动",
                                    "七夕收集活动",
                                    "移动月卡活动",
                                    "联通月卡活动",
                                    "电信月卡活动",
                                    "中秋兑换",
                                    "新闯关抽奖",
                                    "2017元旦活动",
                                    "2017圣诞活动",
                                    "二周年",
                                    "PUBG界面",
                                    "PUBG胜利结算弹出",
                                    "全民抢红包",
                                    "咪咕视频",
                                    "版本更新自动出售",
                                    "声望商店购买",
                                    "Boss挑战掉落",
                                    "未知展示",
                                    "PVP胜利结算",
                                    "测试"
                                  };

    /// <summary>
    /// Entry point set by ReportEnter and read by CostHonorBuy. It starts as ITEM_WHERE.
    /// </summary>
    private EN_ITEMSOURCE curSource = EN_ITEMSOURCE.ITEM_WHERE;

    /// <summary>
    /// Default popup source used when a pay report passes -1. DataEyeForBuy and DataEyeForClose
    /// reset it to ITEM_SHOP after reporting, while DataEyeForView and PushView leave it unchanged.
    /// </summary>
    public EN_ITEMSOURCE POP_PLACE = EN_ITEMSOURCE.ITEM_SHOP;
    /// <summary>
    /// Level passed to GetLevelPage when Gain reports a star reward. Callers set it before
    /// reporting ITEM_STARS gains, and it starts at 1.
    /// </summary>
    public int STARS_TEMP = 1;


    /// <summary>
    /// Reports a generic item gain under an event name chosen by the caller. itemId indexes
    /// m_itemBuy and itemType indexes m_itemType, and the same name, count and reason go to both
    /// DRItem.get and the event fields.
    /// </summary>
    public void GetItemForGame(string eventId, int itemId, int itemType, int num, string reason)
    {
        DRItem.get(m_itemBuy[itemId], m_itemType[itemType], num, reason);
        m_dic.Clear();
        m_dic.Add("data1", m_itemBuy[itemId]);
        m_dic.Add("data2", num + "");
        m_dic.Add("data3", reason);
        DREvent.onEvent(eventId, m_dic);
    }


    /// <summary>
    /// Overload with an integer reason: turns an EN_ITEMSOURCE value into its label and reports it
    /// under "道具获得".
    /// </summary>
    public void GetItemForGame(int itemId, int itemType, int num, int reason)
    {
        string reasonName = m_itemSource[reason];
        GetItemForGame("道具获得", itemId, itemType, num, reasonName);
    }

    /// <summary>
    /// Reports an item use to DCItem.consume, to the "道具使用" event and to TDGAItem.OnUse, all with
    /// the m_itemBuy name.
    /// </summary>
    public void ConsumeItemForGame(int itemId, int itemType, int num, string reason)
    {
        DCItem.consume(m_itemBuy[itemId], m_itemType[itemType], num, reason);
        m_dic.Clear();
        String eventId = "道具使用";
        m_dic.Add("data1", m_itemBuy[itemId]);
        m_dic.Add("data2", num + "");
        m_dic.Add("data3", reason);
        DREvent.onEvent(eventId, m_dic);

        TDGAItem.OnUse(m_itemBuy[itemId], num);
    }

    /// <summary>
    /// Same as the string overload, but looks up the reason in m_itemSource first.
    /// </summary>
    public void ConsumeItemForGame(int itemId, int itemType, int num, int reason)
    {
        string resonName = m_itemSource[reason];
        ConsumeItemForGame(itemId, itemType, num, resonName);
    }

    #endregion

    #region PVE合作模式

    //合作奖励碎片变化
    public void PveDebrisChange(string name, string num, string instructions)
    {
        m_dic.Clear();
        String eventId = "合作奖励碎片变化";
        m_dic.Add("data1", name);
        m_dic.Add("data2", num);
        // instructions is split on "_" into a flag, a difficulty index, a map index and the rest.
        // "0_1_0_3" becomes "获取:普通_城市_3", a flag of 1 gives "消耗:合成消耗", and any other flag keeps
        // the raw text. A non-numeric part makes int.Parse throw, and fewer than four parts on the
        // 0 path throw IndexOutOfRangeException.
        String[] temp = instructions.Split('_');
        if (int.Parse(temp[0]) == 0)
        {
            instructions = string.Format("获取:{0}_{1}_{2}", m_modeDifficulty[int.Parse(temp[1])], m_PVELevel[int.Parse(temp[2])], temp[3]);
        }
        else if (int.Parse(temp[0]) == 1)
        {
            instructions = "消耗:合成消耗";
        }
        m_dic.Add("data3", instructions);
        DREvent.onEvent(eventId, m_dic);
    }

    #endregion

    // 支付SDK
    public void PaySdk(String id, String price, string result, string returnCode, string payMethod)
    {
        // Forwards the payment to two analytics calls and passes id in two argument positions of
        // DCVirtualCurrency. price must parse as a number, such as "6" or "6.00". Otherwise
        // double.Parse throws FormatException, after the first call has already run.
        ZennebexDataAnalyse.pay(id, price, result, returnCode, payMethod);
        DCVirtualCurrency.paymentSuccess(id, id, double.Parse(price), "RMB", payMethod);
    }

    #region 计费点转换

    /// <summary>
    /// Reports a completed purchase. DRItem.buy always gets it, and the rest depends on moneyType.
    /// RMB adds billing events and a charge success, diamonds add a TDGA item purchase, and other
    /// currencies add nothing more.
    /// </summary>
    private void buyItem(int itemId, int itemType, int num, double money, int moneyType, int r)
    {
        DRItem.buy(m_itemBuy[itemId], m_itemType[itemType], num, money, m_moneyType[moneyType], m_itemSource[r]);
        if (moneyType == (int)EN_MONEYTYPE.MONEY_RMB)
        {
            m_dic.Clear();
            String eventId = "计费点购买";
            m_dic.Add("data1", m_itemBuy[itemId]);
            m_dic.Add("data2", GlobalLevelData.Instance.GetMaxLevelName());
            DREvent.onEvent(eventId, m_dic);
            // A GetPayTime() of 1 marks the first paid purchase. The dictionary from the billing
            // event is then sent again, unchanged, under "首次购买" before it is cleared.
            if (SaveManager.Instance.GetPayTime() == 1)
            {
                eventId = "首次购买";
                DREvent.onEvent(eventId, m_dic);
            }

            // The dictionary is cleared before the conversion event, which carries the source
            // label, with "成功" as data3.
            m_dic.Clear();
            eventId = "计费点转换";
            m_dic.Add("data1", m_itemBuy[itemId]);
            m_dic.Add("data2", m_itemSource[r]);
            
            m_dic.Add("data3", "成功");
            DREvent.onEvent(eventId, m_dic);

            // Uses the orderId stored by the last RMB display report, matching the OnChargeRequest
            // sent at that time.
            TDGAVirtualCurrency.OnChargeSuccess(orderId);
        }
        else if (moneyType == (int)EN_MONEYTYPE.MONEY_DIAMOND)
        {
            // Diamond purchases go to TDGAItem as num units at the given diamond price.
            GetItemByUseVirtu(m_itemBuy[itemId], num, money);
        }
    }



    /// <summary>
    /// Thin wrapper over TDGAItem.OnPurchase, used for diamond spends in Lost and for diamond
    /// purchases in buyItem.
    /// </summary>
    private void GetItemByUseVirtu(string item, int num, double money)
    {
        TDGAItem.OnPurchase(item, num, money);
    }




    /// <summary>
    /// Reports an offer being shown or closed. Only RMB offers are reported and all others are
    /// ignored. A pay of 1 is labelled "取消" and any other value "展示".
    /// </summary>
    private void ViewItem(int itemId, int itemType, int num, double money, int moneyType, int reason, int pay)
    {
        if (moneyType == (int)EN_MONEYTYPE.MONEY_RMB)
        {
            m_dic.Clear();
            String eventId = "计费点转换";
            m_dic.Add("data1", m_itemBuy[itemId]);
            m_dic.Add("data2", m_itemSource[reason]);
            m_dic.Add("data3", (pay == 1) ? "取消" : "展示");
            DREvent.onEvent(eventId, m_dic);
            if (pay == 2)//是展示
            {
                // The order id is built by string concatenation of the device id, Time.time and a
                // random float from 1 to 10. "abc" + 12.5 + 3.7 gives "abc12.53.7", and the id is
                // kept for buyItem's charge success.
                orderId = SystemInfo.deviceUniqueIdentifier + Time.time + UnityEngine.Random.Range(1f, 10f);
                TDGAVirtualCurrency.OnChargeRequest(orderId, m_itemBuy[itemId], money, "CNY", 1, "短信");
            }

        }
    }

    /// <summary>
    /// Reports an offer being shown (pay code 2). A reason of -1 means POP_PLACE, which stays set
    /// for the buy or close report that follows.
    /// </summary>
    public void DataEyeForView(BuyManager.EN_KindType kindId, int reason)
    {
        if (reason == -1)
        {
            reason = (int)POP_PLACE;
        }
        DataEyeForPay(kindId, 2, reason);
    }

    /// <summary>
    /// Reports a purchase (pay code 0). Afterwards POP_PLACE goes back to ITEM_SHOP, so the next -1
    /// reason defaults to the shop.
    /// </summary>
    public void DataEyeForBuy(BuyManager.EN_KindType kindId, int reason)
    {
        if (reason == -1)
        {
            reason = (int)POP_PLACE;
        }
        DataEyeForPay(kindId, 0, reason);
        POP_PLACE = EN_ITEMSOURCE.ITEM_SHOP;
    }

    /// <summary>
    /// Reports a close (pay code 1), with the same default and the same POP_PLACE reset as
    /// DataEyeForBuy.
    /// </summary>
    public void DataEyeForClose(BuyManager.EN_KindType kindId, int reason)
    {
        if (reason == -1)
        {
            reason = (int)POP_PLACE;
        }
        DataEyeForPay(kindId, 1, reason);
        POP_PLACE = EN_ITEMSOURCE.ITEM_SHOP;
    }

    // 计费点上报：pay 0购买 1取消 2展示
    private void DataEyeForPay(BuyManager.EN_KindType kindId, int pay, int reason)
    {

        // The price and currency unit come from BuyManager's record for this kind.
        BuyManager.KindsInfo kindsInfo = BuyManager.GetInstance().GetKindsById(kindId);


        // Only UnitRMB counts as real money; every other unit is reported as diamonds.
        int moneyType = kindsInfo.goodUnit == GameDefine.EN_UnitType.UnitRMB ? (int)EN_MONEYTYPE.MONEY_RMB : (int)EN_MONEYTYPE.MONEY_DIAMOND;

        // The price is cast to float and then widened to double.
        double money = (float)kindsInfo.goodPrice;

        int[] temp = GetIdType(kindId);

        // Each report is for a single unit.
        int num = 1;
        // A pay of 0 is a purchase. Values 1 and 2 go to ViewItem, which tells them apart.
        if (pay == 0/*BUY*/)
        {
            buyItem(temp[0], temp[1], num, money, moneyType, reason);
        }
        else
        {
            ViewItem(temp[0], temp[1], num, money, moneyType, reason, pay);

        }
    }
    #endregion

    #region 报点推送

    // 推送：是否展示推荐付费点
    public void PushView(BuyManager.EN_KindType kindId, int reason, string pos_level)
    {
        // Works like DataEyeForView, but for push offers: data2 also carries "_" plus pos_level,
        // and POP_PLACE is left unchanged. For non-RMB kinds nothing is sent, though the price and
        // ids are still looked up. A reason of -1 falls back to POP_PLACE.
        if (reason == -1)
        {
            reason = (int)POP_PLACE;
        }


        BuyManager.KindsInfo kindsInfo = BuyManager.GetInstance().GetKindsById(kindId);

        int moneyType = kindsInfo.goodUnit == GameDefine.EN_UnitType.UnitRMB ? (int)EN_MONEYTYPE.MONEY_RMB : (int)EN_MONEYTYPE.MONEY_DIAMOND;

        double money = (float)kindsInfo.goodPrice;

        int[] temp = GetIdType(kindId);
        if (moneyType == (int)EN_MONEYTYPE.MONEY_RMB)
        {
            m_dic.Clear();
            String eventId = "计费点转换";
            m_dic.Add("data1", m_itemBuy[temp[0]]);
            m_dic.Add("data2", m_itemSource[reason]+"_"+ pos_level);
            m_dic.Add("data3", "展示");
            DREvent.onEvent(eventId, m_dic);

            // Uses the same order id scheme as ViewItem and replaces any id stored by an earlier
            // display.
            orderId = SystemInfo.deviceUniqueIdentifier + Time.time + UnityEngine.Random.Range(1f, 10f);
            TDGAVirtualCurrency.OnChargeRequest(orderId, m_itemBuy[temp[0]], money, "CNY", 1, "短信");
        }
    }

    /// <summary>
    /// 上报选中状态
    /// </summary>
    /// <param name="id">推送ID</param>
    /// <param name="isok">是否选中</param>
    public void BouncedState(string id, bool isok, string pos, string level)
    {
        // data2 is "确认" when isok is true and "取消" otherwise. data3 joins pos and level with "_".
        m_dic.Clear();
        String eventId = "ui_exchange";
        m_dic.Add("data1", id);
        m_dic.Add("data2", isok == false ? "取消" : "确认");
        m_dic.Add("data3", pos + "_" + level);
        DREvent.onEvent(eventId, m_dic);
    }

    /// <summary>
    /// 推送表操作
    /// </summary>
    public void InterfaceChecking()
    {
        // Sends a fixed event with data1 set to "autoclick" and no other fields.
        m_dic.Clear();
        String eventId = "JieKou";
        m_dic.Add("data1", "autoclick");
        DREvent.onEvent(eventId, m_dic);
    }
    #endregion



    //金币使用
    public void useGold(int reason, double use, long left)
    {
        // reason is an EN_ITEMBUY value. It labels the spend in Lost and is passed as itemId to
        // UseCurrency, which marks gold with type 1.
        Lost((int)EN_MONEYTYPE.MONEY_GOLD, reason, use, left);

        UseCurrency(use, left, 1, reason, m_itemBuy[reason]);

    }

    //金币获得
    public void getGoldNew(int reason, long num, long left)
    {
        // reason is an EN_ITEMSOURCE value. AddCurrency gets reason code 2, type 1 for gold and
        // the source label as other.
        Gain((int)EN_MONEYTYPE.MONEY_GOLD, reason, num, left);

        AddCurrency(2, 1, num, left, m_itemSource[reason]);
    }

    //钻石使用
    public void useDiamond(BuyManager.EN_KindType kindid, long use, long left)
    {
        // Diamond spend by store kind. The first element from GetIdType becomes the reason in Lost
        // and the item id for UseCurrency, which marks diamonds with type 0. An unmapped kind is
        // reported as ITEM_UNKNOW.
        int[] temp = GetIdType(kindid);
        Lost((int)EN_MONEYTYPE.MONEY_DIAMOND, temp[0], use, left);

        UseCurrency(use, left, 0, temp[0], m_itemBuy[temp[0]]);

    }

    //钻石使用
    public void useDiamond(EN_ITEMBUY itemBuy, long use, long left)
    {
        // Same as the kind overload, but with the EN_ITEMBUY value given directly, so GetIdType is
        // skipped.
        Lost((int)EN_MONEYTYPE.MONEY_DIAMOND, (int)itemBuy, use, left);

        UseCurrency(use, left, 0, (int)itemBuy, m_itemBuy[(int)itemBuy]);
    }

    //钻石获得
    public void getDiamondNew(int reason, long num, long left)
    {
        // Reports a diamond gain like getGoldNew does, but with type 0.
        Gain((int)EN_MONEYTYPE.MONEY_DIAMOND, reason, num, left);

        AddCurrency(2, 0, num, left, m_itemSource[reason]);
    }

    //荣誉币获得
    public void GetHonor(int reason, long num, long left)
    {
        // Honor gains and spends go only through Gain and Lost, labelled with MONEY_HONOR's text.
        // No MiGuStatistical report is made for them.
        Gain((int)EN_MONEYTYPE.MONEY_HONOR, reason, num, left);
    }

    //荣誉币使用
    public void UseHonor(int reason, double use, long left)
    {
        // Honor spends use an EN_ITEMBUY reason, the same as useGold.
        Lost((int)EN_MONEYTYPE.MONEY_HONOR, reason, use, left);
    }

 

    //获取关卡星级个数
    public void GetStars(int a, int b, int c)
    {
        // Counts how many of the three star values are positive. (3, 0, 5) gives "2星" in data2 and
        // "3_0_5" in data3, and zero or negative values count as no star.
        int temp = 0;
        if (a > 0)
        {
            temp += 1;
        }
        if (b > 0)
        {
            temp += 1;
        }
        if (c > 0)
        {
            temp += 1;
        }


        m_dic.Clear();
        String eventId = "关卡星级";

        m_dic.Add("data1", GlobalLevelData.Instance.GetCurrentSelectLevelName());
        m_dic.Add("data2", temp + "星");
        m_dic.Add("data3", a + "_" + b + "_" + c);

        DREvent.onEvent(eventId, m_dic);
    }

    //关卡类
    /// <param name="levelId">关卡名字带分类(关卡ID)</param>
    public void levelRecord(string levelId, int failReason, int starsNum = 0)
    {

        // Pulls every number, with an optional decimal part, out of levelId. "1-5" gives ["1",
        // "5"], and "2.5" stays as one item. ids[0] is read on success and on most failures, so a
        // levelId with no digits throws ArgumentOutOfRangeException there.
        var match = Regex.Matches(levelId, @"\d+(\.\d+)?").OfType<Match>();
        List<string> ids = match.Select(t => t.Value).ToList();


        // 6 is ENTER: TDGA starts the mission, and m_levelId keeps its previous value.
        if (failReason == 6)
            TDGAMission.OnBegin(levelId);
        else if (failReason == (int)EN_LEVELFAIL.SUCESS)
        {
            TDGAMission.OnCompleted(levelId);
            m_levelId = ids[0];
        }
        else
        {
            TDGAMission.OnFailed(levelId, m_failReason[failReason]);
            // NEXTENTER (7) and ENTER_BATTLE (8) are sent to TDGA as failures, but they do not
            // change m_levelId.
            if (failReason != 8 && failReason != 7) m_levelId = ids[0];
        }

        // The MiGu start or end report is made before the DREvent report. miguLevel decides which
        // outcomes count as a start or an end.
        miguLevel(m_levelId, failReason, starsNum);

        m_dic.Clear();
        String eventId = "关卡使用";

        m_dic.Add("data1", levelId);
        m_dic.Add("data2", m_failReason[failReason]);
        // The seconds since GameBeginTime are added as data3 for every outcome except ENTER (6),
        // NEXTENTER (7) and ENTER_BATTLE (8).
        switch (failReason)
        {
            case 6: break;
            case 8: break;
            default:
                if (failReason != 7)
                {
                    m_dic.Add("data3", (Time.time - GameBeginTime) + "");
                }
                break;
        }



        DREvent.onEvent(eventId, m_dic);

    }

    // TDGA关卡战斗统计
    private void TDGAM(string levelId, int failReason)
    {
        // Maps an outcome to TDGAMission: ENTER starts the mission and SUCESS completes it. Every
        // other value, including NEXTENTER, ENTER_BATTLE and the PUBG values, is sent as a failure
        // with its label.
        if (failReason == (int)EN_LEVELFAIL.ENTER)
            TDGAMission.OnBegin(levelId);
        else if (failReason == (int)EN_LEVELFAIL.SUCESS)
            TDGAMission.OnCompleted(levelId);
        else
            TDGAMission.OnFailed(levelId, m_failReason[failReason]);
    }

    //PVE合作模式关卡记录
    public void levelRecordPve(string levelId, int failReason)
    {
        TDGAM(levelId, failReason);
        m_dic.Clear();
        String eventId = "cooperation_mode";
        // levelId must take the form "mode_map_rest", with numeric first two parts, so "2_1_7"
        // becomes "困难_丛林_7". TDGA still receives the raw id.
        String[] temp = levelId.Split('_');
        int mode = int.Parse(temp[0]);
        int pveLevel = int.Parse(temp[1]);
        levelId = string.Format("{0}_{1}_{2}", m_modeDifficulty[mode], m_PVELevel[pveLevel], temp[2]);
        m_dic.Add("data1", levelId);
        m_dic.Add("data2", m_failReason[failReason]);
        DREvent.onEvent(eventId, m_dic);
    }

    //PUBG关卡
    public void levelRecordPUBG(string levelId, int failReason)
    {
        TDGAM(levelId, failReason);
        m_dic.Clear();
        String eventId = "关卡使用";
        // data1 is always "Chiji"; levelId is only passed to TDGA.
        m_dic.Add("data1", "Chiji");
        m_dic.Add("data2", m_failReason[failReason]);
        DREvent.onEvent(eventId, m_dic);
    }

    //BOSS挑战关卡
    public void levelRecordBCLG(string levelId, int failReason)
    {
        // A boss level sends the TDGA mission plus the outcome label, with no duration.
        TDGAM(levelId, failReason);
        m_dic.Clear();
        String eventId = "bosschallenge_mode";
        m_dic.Add("data1", levelId);
        m_dic.Add("data2", m_failReason[failReason]);
        DREvent.onEvent(eventId, m_dic);
    }

    //赏金关卡
    public void levelRecordGolden(string levelId, int failReason)
    {
        TDGAM(levelId, failReason);
        m_dic.Clear();
        String eventId = "bounty_mode";
        m_dic.Add("data1", levelId);
        m_dic.Add("data2", m_failReason[failReason]);
        // Follows the same data3 rule as levelRecord: a duration for every outcome except 6, 7 and
        // 8.
        switch (failReason)
        {
            case 6: break;
            case 8: break;
            default:
                if (failReason != 7)
                {
                    m_dic.Add("data3", (Time.time - GameBeginTime) + "");
                }
                break;
        }
        DREvent.onEvent(eventId, m_dic);
    }

    //无尽关卡
    public void levelRecordInfinite(string levelId, int failReason)
    {
        TDGAM(levelId, failReason);
        m_dic.Clear();
        String eventId = "endness_mode";
        // Entry sends only data1 "进入". Every other outcome sends the id, the label and the seconds
        // since GameBeginTime.
        if (failReason != (int)EN_LEVELFAIL.ENTER)
        {
            m_dic.Add("data1", levelId);
            m_dic.Add("data2", m_failReason[failReason]);
            m_dic.Add("data3", (Time.time - GameBeginTime) + "");
        }
        else
        {
            m_dic.Add("data1", "进入");
        }
        DREvent.onEvent(eventId, m_dic);
    }

    //查看是否重复退出关卡
    public void LevelAction(int levelId, int state)
    {
        m_dic.Clear();
        String eventId = "关卡行为";


        // data1 puts a prefix on the numeric id, so 12 gives "关卡_12", and state is sent as its
        // number.
        m_dic.Add("data1", "关卡_" + levelId);
        m_dic.Add("data2", state.ToString());

        DREvent.onEvent(eventId, m_dic);
    }


    //关卡细节关卡ID、进度属性
    public void LevelWaveHp(int levelId, int level, int levelWave, int RoleHp)
    {
        m_dic.Clear();
        String eventId = "关卡细节";

        // The parts of data2 run together with no separator: round 2, wave 3 and 80 hp give
        // "关卡内轮次__2关卡波次__3主角血量__80".
        m_dic.Add("data1", "关卡编号__" + levelId);
        m_dic.Add("data2", "关卡内轮次__" + level + "关卡波次__" + levelWave + "主角血量__" + RoleHp);
        DREvent.onEvent(eventId, m_dic);
    }


    //能量
    public void useEnergy(string reason, int use)
    {

    }

    public void getEnergy(int reason, int num)
    {
    }

    //上阵道具获得
    public void GetItemForUp(string itemname, int num, int reason)
    {
    }

    public void GetItemForUp(string itemname, int num, string reason)
    {
    }

    //上阵道具消耗
    public void ConsumItemForUp(string itemname, int num, int reason)
    {
    }

    // 抽奖消耗点记录
    public void LotteryGet(string itemName, int num, int reason)
    {
        // Only the seven lottery and energy-key sources are reported, and any other reason is
        // dropped without an event. data2 reads like "name*10".
        switch (reason)
        { 
            case (int)EN_ITEMSOURCE.ITEM_GOLDLOTTERYONCE:
            case (int)EN_ITEMSOURCE.ITEM_GOLDLOTTERYTEN:
            case (int)EN_ITEMSOURCE.ITEM_DIAMONDLOTTERYONCE:
            case (int)EN_ITEMSOURCE.ITEM_DIAMONDLOTTERYTEN:
            case (int)EN_ITEMSOURCE.ITEM_GOLDLUCKY:
            case (int)EN_ITEMSOURCE.ITEM_DIAMONDLUCKY:
            case (int)EN_ITEMSOURCE.ITEM_ENERYKEY:
            string tempReason = m_itemSource[reason];
            m_dic.Clear();
            String eventId = "抽奖产出";
            m_dic.Add("data1", tempReason);
            m_dic.Add("data2", itemName + "*" + num);
            DREvent.onEvent(eventId, m_dic);
                break;
        }
    }

    /// <summary>
    /// 活动记录函数
    /// </summary>
    /// <param name="item">活动类型</param>
    /// <param name="phase">活动阶段</param>
    /// <param name="num">活动购买所阶段在所有数据中的位置</param>
    public void Financial(EN_FINANCIALTYPE item, int phase, int num)
    {
        // item indexes m_financialType from 0, so GROWTH reads "成长基金". phase and num are sent as
        // plain numbers.
        m_dic.Clear();
        String eventId = "activity_join";
        m_dic.Add("data1", m_financialType[(int)item]);
        m_dic.Add("data2", phase.ToString());
        m_dic.Add("data3", num.ToString());
        DREvent.onEvent(eventId, m_dic);
    }

    //按钮点击记录（新手引导文件引用）
    public void RecordButton(string name)
    {
        // Reports every click with the selected level, unlike RecordFightButton, which filters by
        // progress.
        m_dic.Clear();
        String eventId = "按钮点击2";
        m_dic.Add("data1", name);
        m_dic.Add("data2", GlobalLevelData.Instance.GetCurrentSelectLevelName());
        DREvent.onEvent(eventId, m_dic);
    }

    //PVP按钮统计
    public void RecordPvpButton(string name)
    {
        // data2 is always sent as an empty string.
        m_dic.Clear();
        String eventId = "pvp_mode";
        m_dic.Add("data1", name);
        m_dic.Add("data2", "");
        DREvent.onEvent(eventId, m_dic);
    }

    //按钮点击记录（新手引导文件引用）
    public void RecordFightButton(string name, bool is10 = true)
    {
        // Nothing is sent before ModeGroup exists.
        if (SaveManager.Instance.ModeGroup == null)
        {
            return;
        }
        // With is10 left at true, clicks are reported only while ModeGroup[1] has an unlock level
        // of 10 or less, so an unlock level of 11 sends nothing. Passing false reports them
        // regardless of progress.
        if (is10)
        {
            if (SaveManager.Instance.ModeGroup[1].GetUnlockLevel() > 10)
            {
                return;
            }
        }
        m_dic.Clear();
        String eventId = "按钮点击";
        m_dic.Add("data1", name);
        m_dic.Add("data2", GlobalLevelData.Instance.GetCurrentSelectLevelName());
        DREvent.onEvent(eventId, m_dic);
    }

    //引导点记录
    public void guideRecord(int guideId)
    {
        // data1 is the id as text. DotPointRecord calls this with the matching row's number.
        String eventId = "新手引导";
        m_dic.Clear();
        m_dic.Add("data1", "" + guideId);
        DREvent.onEvent(eventId, m_dic);
    }

    //任务
    public void MissionComplete(MissionDataManager.EN_MissionType missionType, string mission)
    {
        // TDGA records every mission as completed before its type is checked.
        TDGAMission.OnCompleted(mission);

        String eventId = "任务";
        m_dic.Clear();

        // A mission type without a case leaves the dictionary empty, and the event is still sent
        // with no fields.
        switch (missionType)
        {

            case MissionDataManager.EN_MissionType.e_mainLine:
                m_dic.Add("data1", "主线");
                m_dic.Add("data2", mission);


                break;
            case MissionDataManager.EN_MissionType.e_daily:
                m_dic.Add("data1", "日常");
                m_dic.Add("data2", mission);

                break;
            case MissionDataManager.EN_MissionType.e_attMonthDay:
                m_dic.Add("data1", "签到");
                m_dic.Add("data2", mission);

                break;
            case MissionDataManager.EN_MissionType.e_attMonthAll:
                m_dic.Add("data1", "累计签到");
                m_dic.Add("data2", mission);

                break;
            case MissionDataManager.EN_MissionType.e_continueSignIn:
                m_dic.Add("data1", "7天连续签到");
                m_dic.Add("data2", mission);

                break;
            case MissionDataManager.EN_MissionType.e_activeSignIn:
                m_dic.Add("data1", "活动7天连续签到");
                m_dic.Add("data2", mission);

                break;
        }


        DREvent.onEvent(eventId, m_dic);

    }

    #region 咪咕接口

    /// <summary>
    /// Separate scratch dictionary for the MiGuStatistical calls, kept apart from m_dic so that
    /// both kinds of report can be made in one public call. Each MiGu method clears it first.
    /// </summary>
    private Dictionary<String, String> m_mgDic = new Dictionary<string, string>();

    /// <summary>
    /// 关卡开始时间切换的时候算一次
    /// </summary>
    /// <param name="levelId"></param>
    private void miguLevel(string levelId, int failReason, int _starCount)
    {

        // MiGu reports are made only when GlobalLevelData.levelNum is positive, and the level sent
        // is that number as text.
        if (GlobalLevelData.Instance.levelNum > 0)
        {
            // ENTER, NEXTENTER and FAIL_RESET (6, 7 and 3) start a level, so a retry is reported
            // as a new start rather than an end.
            if (failReason == (int)EN_LEVELFAIL.ENTER || failReason == (int)EN_LEVELFAIL.NEXTENTER || failReason == (int)EN_LEVELFAIL.FAIL_RESET)
            {
                StartLevel(GlobalLevelData.Instance.levelNum.ToString());
            }
            else if (failReason != (int)EN_LEVELFAIL.ENTER_BATTLE && failReason != (int)EN_LEVELFAIL.SUCCESS_BACK && failReason != (int)EN_LEVELFAIL.BACK_LEVEL)
            {
                // Every other outcome except ENTER_BATTLE, SUCCESS_BACK and BACK_LEVEL ends the
                // level with the star count and the outcome label. For example, FAIL_DEAD sends
                // the result "玩家死亡".
                OverLevel(GlobalLevelData.Instance.levelNum.ToString(), _starCount, m_failReason[failReason]);
            }
        }
    }

    /// <summary>
    /// 关卡开始时间
    /// </summary>
    /// <param name="levelId"></param>
    public void StartLevel(String levelId)
    {
        // Sends "StartLevel" with the level as its only field.
        String _id = "StartLevel";
        m_mgDic.Clear();
        m_mgDic.Add("level", levelId);
        SdkManager.GetInstance().MiGuStatistical(_id, m_mgDic);
    }

    /// <summary>
    /// 关卡结束
    /// </summary>
    /// <param name="_levelId"> 进入关卡(章节关卡)</param>
    /// <param name="_starCount">获取的总星级 数字</param>
    /// <param name="_failReason">"成功","主动退出","主动重玩","超时失败","玩家死亡";</param>
    public void OverLevel(String _levelId, int _starCount, String _failReason)
    {
        // Sends the level, the star count as text and the result label under "OverLevel".
        String _id = "OverLevel";
        m_mgDic.Clear();
        m_mgDic.Add("level", _levelId);
        m_mgDic.Add("star", _starCount.ToString());
        m_mgDic.Add("result", _failReason);
        SdkManager.GetInstance().MiGuStatistical(_id, m_mgDic);
    }

    /// <summary>
    /// 消耗货币
    /// </summary>
    /// <param name="use"></param>
    /// <param name="left"></param>
    public void UseCurrency(double use, long left, int type, int itemId, string itemName)
    {
        // type is 0 for diamonds and 1 for gold, as passed by useGold and useDiamond. The item
        // type, count and price are always sent as "1".
        String _id = "UseCurrency";
        m_mgDic.Clear();
        m_mgDic.Add("num", use.ToString());
        m_mgDic.Add("restNum", left.ToString());
        m_mgDic.Add("type ", type.ToString());//货币类型

        m_mgDic.Add("reason", "2");//消耗原因   2购买
        m_mgDic.Add("itemId", itemId.ToString());//根据剧情埋点文档
        m_mgDic.Add("itemName", itemName);
        m_mgDic.Add("itemType", "1");
        m_mgDic.Add("itemNum", "1");
        m_mgDic.Add("itemPrice", "1");
        // DateTime.MaxValue in this format is "9999-12-31 23:59:59", so every report carries the
        // largest representable date.
        m_mgDic.Add("invalidDate", DateTime.MaxValue.ToString("yyyy-MM-dd HH:mm:ss"));
        m_mgDic.Add("other", string.Empty);
        SdkManager.GetInstance().MiGuStatistical(_id, m_mgDic);
    }

    /// <summary>
    /// 获取货币
    /// </summary>
    /// <param name="reason"></param>
    /// <param name="type"></param>
    /// <param name="num"></param>
    /// <param name="left"></param>
    /// <param name="other"></param>
    public void AddCurrency(int reason, int type, long num, long left, string other)
    {
        String _id = "AddCurrency";
        m_mgDic.Clear();
        // All fields are passed through as text. getGoldNew and getDiamondNew pass reason 2 and
        // the source label as other.
        m_mgDic.Add("reason", reason.ToString());
        m_mgDic.Add("type", type.ToString());
        m_mgDic.Add("num", num.ToString());
        m_mgDic.Add("restNum", left.ToString());
        m_mgDic.Add("other", other);
        SdkManager.GetInstance().MiGuStatistical(_id, m_mgDic);
    }

    /// <summary>
    /// 根据公司需求自定义上报
    /// </summary>
    /// <param name="eventname"></param>
    /// <param name="num"></param>
    public void DefinitReport(string eventname, int num = 0)
    {
        // When num is above 0 the call becomes "onCalculate" and adds du. When num is 0 or
        // negative it sends "onCount" with only eventId.
        m_mgDic.Clear();
        String _id = "onCount";
        // Calling ToString on a null eventname throws NullReferenceException before anything is
        // sent.
        m_mgDic.Add("eventId", eventname.ToString());
        if (num > 0)
        {
            _id = "onCalculate";
            m_mgDic.Add("du", num.ToString());
        }

        SdkManager.GetInstance().MiGuStatistical(_id, m_mgDic);
    }
    #endregion
}
