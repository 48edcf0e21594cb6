/*
 * Gathers the keys, codes and object names that the guide code shares, as constants in one class
 * with no state or methods. The strings name guide events, states, Lua fields, UI screens, buttons
 * to click or lock, and scene objects. The integers code the special logic, the skip and open
 * logic, the dialog directions and the 1 and 0 flag values. GuideStateManager stores state_true in
 * its saved flags and passes wpn_snipe_type when it asks whether a sniper gun is owned. Renaming a
 * constant is harmless, but editing a value changes the key itself.
 */
using UnityEngine;
//引导系统中的常量
public class GuideConst
{
    //事件
    public const string GuideSystemEventName = "GuideSystemEventName";
    //状态
    public const string GuideSystemStateName = "GuideSystemStateName";
    //开关
    public const string GuideButtonUnblock = "GuideButtonUnblock";

    //检查状态是否从1变到0，防止回到前一状态后状态会重置引起不正常
    public const string GuideCheck = "GuideCheck";

    //lua中的变量
    public const string ID="ID";        //事件或状态的ID
    /// <summary>
    /// Every key in this group except saveStep is spelled exactly like its constant name, so a
    /// literal written elsewhere must match that spelling character for character.
    /// </summary>
    public const string EventID = "EventID";    //事件ID
    public const string StateID = "StateID";    //状态ID
    /// <summary>
    /// StateID1 is a separate string from StateID, so the two read different fields even though
    /// their comments say the same thing.
    /// </summary>
    public const string StateID1 = "StateID1";    //状态ID
    public const string GoID = "GoID";  //点击对象的名字
    public const string ShowType = "ShowType";    //显示类型
    public const string dialog = "dialog";        //引导对话
    /// <summary>
    /// dialog_X and dialog_Y form one position pair, as finger_X and finger_Y do for the finger.
    /// </summary>
    public const string dialog_X = "dialog_X";    //对话框的位置
    public const string dialog_Y = "dialog_Y";    //对话框的位置
    public const string BtnName = "BtnName";    //头顶按钮
    public const string finger_ctrl = "finger_ctrl";    //手指
    public const string finger_X = "finger_X";    //手指的位置
    public const string finger_Y = "finger_Y";    //手指的位置
    public const string EventIDArg1 = "EventIDArg1";  //事件的参数1 
    public const string EventIDArg2 = "EventIDArg2";  //事件的参数2  
    public const string EventIDArg3 = "EventIDArg3";  //事件的参数3  
    public const string closeUIEvent = "closeUIEvent";  //关闭界面
    public const string closeUIEventArg1 = "closeUIEventArg1";    //关闭界面参数1
    public const string musicName = "musicName";        //音乐名字
    public const string guide_word = "guide_word";      //引导文字
    public const string IsPause = "IsPause";        //游戏暂停
    public const string tipsType = "tipsType";      //tips类型
    public const string GiveType = "GiveType";  //奖励类型
    public const string GiveNumber = "GiveNumber";  //奖励数值
    /// <summary>
    /// The integer values described for this key are the LogicTypy_skip and LogicTypy_open codes
    /// further down.
    /// </summary>
    public const string LogicType = "LogicType";    //跳过时的逻辑类型
    public const string StepID = "StepID";      //引导步骤
    /// <summary>
    /// The values for this key are the specialType_ integers declared below.
    /// </summary>
    public const string specialType = "specialType";  //特殊的类型 
    public const string actionCloseName = "actionCloseName";      //操作关闭的按钮名
    public const string Operator = "Operator";    //操作类型
    public const string saveState = "saveState";  //需要保存的状态
    public const string level = "level";  //所属关卡
    /// <summary>
    /// Unlike its neighbours, the value here is "save" and not "saveStep", so a lookup that spells
    /// out the constant's name instead of using the constant will not find it.
    /// </summary>
    public const string saveStep = "save";    //保存引导步骤，直接读取，不占步骤
    
    //特殊逻辑
    public const int specialType_bossRun = 1;           //boss跑到中间
    /// <summary>
    /// Codes 1 to 21 run without gaps. Codes 4, 5 and 6 keep their numbers even though their
    /// comments mark them as no longer used. The item-use codes then jump to the 400s.
    /// </summary>
    public const int specialType_god = 2;            //使用神佑
    public const int specialType_wish = 3;          //愿望道具
    public const int specialType_Bomb = 4;          //炸弹，被废弃了
    public const int specialType_Medikit = 5;          //医疗包，被废弃了
    public const int specialType_Bazooka = 6;          //火箭筒，被废弃了
    public const int specialType_EquipWeapon = 7;       //装备武器
    public const int specialType_openAimPointEff = 8;   //显示准心特效
    public const int specialType_closeAimPointEff = 9;   //关闭准心特效
    public const int specialType_showFree = 10;         //显示免费
    public const int specialType_showFreeWpnStar = 11;  //显示免费一次
    public const int specialType_openPause = 12;        //打开暂停窗口
    public const int specialType_showHand = 13;         //显示伸手动画
    public const int specialType_startSnipe = 14;       //开始狙击
    public const int specialType_repetition = 15;       //让所有剩余的对话复位
    public const int specialType_noMoveing = 16;        //解锁角色移动
    public const int specialType_noHide = 17;           //解锁角色隐蔽
    public const int specialType_guideCheck1 = 18;           //反复检测弹出
    public const int specialType_guideCheck = 19;         //反复检测且步骤不推进，一般用于武器转盘，与步骤bUseGuideCheck_1结合使用
    public const int specialType_wpnStar = 20;          //更改检测武器星级状态
    public const int specialType_hideHand = 21;         //隐藏手指引导
    /// <summary>
    /// The item-use codes are declared out of numeric order: bomb is 401, bazooka is 402 and
    /// medikit is 403, so go by the values and not by the line order.
    /// </summary>
    public const int specialType_useBomb = 401;         //使用炸弹
    public const int specialType_useMedikit = 403;      //使用医疗包
    public const int specialType_useBazooka = 402;      //使用火箭筒
    
	//occur的逻辑类型
    public const int LogicTypy_skip = 1;        //跳过当前步骤
    /// <summary>
    /// There are only two logic codes, so a LogicType of anything other than 1 or 2 has no constant
    /// here.
    /// </summary>
    public const int LogicTypy_open = 2;        //开启新的步骤
    
    //表示可达性解锁数据表的锁的类型
    public const string lock_name = "name"; 
    /// <summary>
    /// The lock_ values are column keys of the unlock table, and they do not carry the lock_ prefix
    /// that the constant names have.
    /// </summary>
    public const string lock_tempCondition1 = "tempCondition1"; 
    public const string lock_alwaysCondition1 = "alwaysCondition1"; 
    

    //可能发生的事件
    public const string NoAction = "NoAction";  //没有动作的头顶提示
    public const string NPCTalkUI = "NPCTalkUI";  //对话
    public const string ButtonGuide = "ButtonGuide";  //引导点击屏幕任意处
    public const string TipsGuide = "TipsGuide";  //提示类对话
    public const string CloseUp = "CloseUp";  //关闭UI
    public const string NullEvent = "";  //空事件
    

    //没有任何动作的状态
    public const string EnterUI = "EnterUI";    //没有任何动作的状态
    public const string NowGuideFinish = "NowGuideFinish";  //引导结束时需要操作的状态

    //需要动作的状态
    public const string ClickButton = "ClickButton";    //无动作过后，必须点击某个按钮后发生的状态
    public const string EnterLevel = "EnterLevel";      //进入关卡
    public const string EnemyArrive = "EnemyArrive";    //敌人到达预定位置
    public const string AimBlush = "AimBlush";          //准星到目标
    public const string EnemyDie = "EnemyDie";          //敌人到死亡
    public const string ShieldBossAxe = "ShieldBossAxe";          //护盾boss被电动斧砍
    public const string BloodZonePrecent = "BloodZonePrecent";          //boss的指定血量区间
    public const string JerricanBomb = "JerricanBomb";          //jerican刷新并爆炸
    public const string BillboardDropped = "BillboardDropped";          //广告牌掉落
    public const string ClickGuide = "ClickGuide";          //指定按钮被点击
    public const string NoActionClose = "NoActionClose";    //无动作关闭
    public const string CloseUpOver = "CloseUpOver";          //镜头切换完毕
    public const string RpgRight = "RpgRight";          //远程正确
    public const string RpgLeft = "RpgLeft";        //远程错误
    public const string EnemyBornTime = "EnemyBornTime";        //敌人出现了指定时间
    public const string FireContinue = "FireContinue";        //持续在开枪
    public const string GunSkillOk = "GunSkillOk";        //枪的技能满足条件
    public const string OutSnipe = "OutSnipe";        //退出狙击
    public const string SniperCheck = "SniperCheck";            //检查转到了哪个武器
    public const string NowGuideFinish_check1 = "NowGuideFinish_check1";        //无动作的提示，有timerUI


    //往lua传参需要的常量
    public const string All = "all";
    public const string Player = "Player";
    public const string mainUI = "mainUI";
    public const string LevelChoose = "LevelChoose";
    public const string ItemChoose = "ItemChoose";
    public const string ItemChooseBuy = "ItemChooseBuy";
    public const string levelEnd = "levelEnd";
    public const string RoleUI="RoleUI";        //角色界面
    
    /// <summary>
    /// wpnUI holds "wpn", the same string as send_type_wpn, so a string comparison cannot tell the
    /// two apart.
    /// </summary>
    public const string wpnUI = "wpn";        //转盘界面
    public const string wpnLevelUpUI = "wpnLevelUpUI";        //武器升级界面
    public const string ShopUI = "ShopUI";    //商店界面
    public const string EquipWpnUI = "EquipWpnUI";    //商店界面
    public const string ShopWpnUI = "ShopWpnUI";    //武器界面的商店按钮
    public const string LevelUpEquip = "LevelUpEquip";    //武器界面的商店按钮
    public const string WpnStarUI = "WpnStarUI";    //武器界面的商店按钮
    
    //需要的目标地点
    //=====开始
    //对话框的方向
    public const int dialogDown = 6;
    /// <summary>
    /// The direction codes are Up 5, Down 6, Left 7 and Right 8, declared in a different order from
    /// their values.
    /// </summary>
    public const int dialogUp = 5;
    public const int dialogLeft = 7;
    public const int dialogRight = 8;
    
    //需要点击的按钮
    public const string BtnSceneButton = "SceneButton";
    /// <summary>
    /// Most values are single object names. Some, such as the upgrade buttons and the buy buttons,
    /// are slash-separated paths that name an object below its parents.
    /// </summary>
    public const string BtnLevel_1 = "level_1";
    public const string BtnBattleStart = "battleStart";
    public const string BtnItemBattleButton = "itemBattleButton";
    public const string BtnPauseButton = "pauseButton";
    public const string BtnAimSwitch = "aimSwitch";
    public const string BtnResumeGame = "resumeGame";
    public const string BtnExitButtonFirst = "exitButtonFirst";
    public const string BtnNextButton = "nextButton";
    public const string BtnBackBtn = "BackBtn";
    public const string BtnImagefuc2 = "Imagefuc2";
    /// <summary>
    /// BtnFreeButton and Btn_wpn_freeButton both hold "freeButton", so a lookup by either constant
    /// finds the same objects.
    /// </summary>
    public const string BtnFreeButton = "freeButton";
    /// <summary>
    /// BtnBigSkill has the same value as LockBtn_BigSkill, so the button the guide asks the player
    /// to click and the button it locks share one name.
    /// </summary>
    public const string BtnBigSkill = "BigSkill";
    public const string BtnImagefuc1 = "Imagefuc1";
    public const string BtnUpgrade = "weaponInfoPanel/upgrade";
    public const string BtnWpnLevelUp = "info/buttonGrid/goldUpgrade";
    public const string BtnImagefuc6 = "Imagefuc6";
    public const string BtnIcon3 = "Icon3";
    public const string BtnComfrim = "Comfrim";
    public const string Btn_AWP_Buy_Icon = "AWP_Buy_Icon";
    public const string Btn_wp_change_button_1 = "wp_change_button_1";
    public const string Btn_select_equip = "equipSingleNormal_0";
    public const string Btn_gotoStarButton = "gotoStarButton";
    public const string Btn_wpn_freeButton = "freeButton";
    public const string Btn_GunSkill = "GunSkill";
    /// <summary>
    /// Each buy path is the matching LockBtn_buy board name with "/buy" added. Board 4 is the wish,
    /// 2 the bomb, 3 the medikit and 1 the bazooka.
    /// </summary>
    public const string Btn_buyWishBuy = "itemChooseBoard_4/buy";
    public const string Btn_buyBombBuy = "itemChooseBoard_2/buy";
    public const string Btn_buyMedikitBuy = "itemChooseBoard_3/buy";
    public const string Btn_buyBazookaBuy = "itemChooseBoard_1/buy";
    public const string Btn_pvp = "PVPButton";
    public const string Btn_drone = "DroneButton";
    
    
    //需要锁定的按钮
    public const string LockBtn_joystickImage = "joystickImage";
    public const string LockBtn_fireButton = "fireButton";
    public const string LockBtn_crouchButton = "crouchButton";
    public const string LockBtn_addBulletButton = "addBulletButton";
    public const string LockBtn_rightDirection = "rightDirection";
    public const string LockBtn_leftDirection = "leftDirection";
    /// <summary>
    /// These four values name whole item boards, which are the parents of the Btn_buy...Buy paths
    /// above.
    /// </summary>
    public const string LockBtn_buyWish = "itemChooseBoard_4";
    public const string LockBtn_buyBomb = "itemChooseBoard_2";
    public const string LockBtn_buyMedikit = "itemChooseBoard_3";
    public const string LockBtn_buyBazooka = "itemChooseBoard_1";
    public const string LockBtn_item_2 = "item_2";
    public const string LockBtn_item_3 = "item_3";
    public const string LockBtn_item_1 = "item_1";
    public const string LockBtn_BigSkill = "BigSkill";

    //光原来就有的引导对象名字
    public const string JerricanName1 = "Pf_Crate01_Guide";    //jerrican的名字
    public const string BillboardCanDrop = "mesh_ite_bui_chinatown_lupai_15";    //广告牌的引导名字

    public const string State_JerricanBomb = "State_JerricanBomb";    //jerrican爆炸引导的状态名字
    public const string State_BillboardCanDrop = "State_BillboardCanDrop";    //广告牌掉落引导的状态名字
    public const string State_enemyDie = "State_enemyDie";    //敌人死亡引导的状态名字
    public const string State_LevelUpWpn = "State_LevelUpWpn";    //武器升级的状态的名字
    /// <summary>
    /// Not every state value keeps the State_ prefix. This one, State_SelectModeOver,
    /// State_maxLevel and State_yet_send_TimedWpn hold unprefixed strings, while state_skillCD
    /// holds "State_skill_is_CD". Always match on the value, not on the constant name.
    /// </summary>
    public const string State_yet_send_diamond = "yet_send_diamond";    //奖励钻石状态的名字
    public const string State_is_have_snipe = "State_is_have_snipe";    //狙击状态的名字
    public const string State_is_wpn_star = "State_is_wpn_star";    //武器星级状态的名字
    public const string State_is_levelUp_equip = "State_is_levelUp_equip";    //装备升级状态的名字
    public const string State_SelectModeOver = "SelectModeOver";    //选完折扣的一个判断
    public const string State_haveGoldAK = "State_haveGoldAK";    //是否拥有gold_ak
    public const string State_haveTerminator = "State_haveTerminator";    //是否拥有终结者
    public const string State_haveGoldBLT = "State_haveGoldBLT"; //是否拥有gold_349213_att
    public const string State_haveFeng = "State_haveFeng";    //是否拥有股狂
    public const string State_haveLong = "State_haveLong";    //是否拥有跋扈
    public const string State_IsAssistAaim = "State_IsAssistAaim";  //是否开启官方瞄准
    public const string State_maxLevel = "max_level";  //最大等级
    public const string state_skillCD = "State_skill_is_CD";  //是否处于cd中
    public const string State_yet_send_TimedWpn = "yet_send_TimedWpn";  //发过折扣
    public const string State_notCrouch = "State_notCrouch";  //非蹲伏状态


    //记录发送到客户端的东西类型
    public const string send_type_wpn = "wpn";
    public const string send_type_bigSkill = "bigSkill";
    public const string send_type_diamond = "diamond";
    public const string send_type_item = "item";

    /// <summary>
    /// GuideStateManager writes state_true into its int flags, and GuideSaveManager stores them in
    /// PlayerPrefs. A key that was never saved reads back as 0, which equals state_false.
    /// </summary>
    public const int state_true = 1;    
    public const int state_false = 0;    

    /// <summary>
    /// GuideStateManager.getIsHaveSnipe passes this value to GunDataManager.IsHaveGunByType.
    /// </summary>
    public const int wpn_snipe_type = 2;                //狙击武器type为2

}
