/// <summary>
/// Defines the string keys that name game events, covering input, weapons, enemies, UI panels, the
/// shop, activities, PVE and PVP modes. Each key is a public static string rather than const or
/// readonly, so it can be reassigned at runtime and cannot be used as a switch case label. The
/// value, not the field name, is the key. Casing follows no single convention, and several values
/// differ from their names, such as PLAYERHITENEMY holding "EnemyHurt" and PVP_OVER holding
/// "pvp_success". The fields are assigned in textual order when the class first initializes.
/// </summary>
public static class EventName
{
    /// <summary>
    /// Default .NET string equality is ordinal and case-sensitive, so a listener registered under
    /// "quitgame" would not receive this key. Reading the field rather than retyping the literal
    /// keeps sender and listener in step.
    /// </summary>
    public static string QUITGAME = "QuitGame";//退出游戏

    /// <summary>
    /// Because the field is writable, assigning it at runtime changes the key that every later read
    /// sees. Any code that has already copied the old string, such as a stored dictionary key,
    /// keeps the old value, and the two then no longer match.
    /// </summary>
    public static string JOYSTICKMOVE = "JoystickMove";

    
    //射击
    public static string FIRE = "Fire";
    //松开射击
    public static string FIREUP = "FireUp";

    /// <summary>
    /// "Idle" is a separate key from the movement keys around it ("JoystickMove", "Crouch",
    /// "RunBack", "LeftMove", "RightMove"). Each holds a different string, so a listener on one of
    /// them does not receive the others.
    /// </summary>
    public static string IDLE = "Idle";

    //蹲下
    public static string CROUCH = "Crouch";
    //换弹夹
    public static string RELOADCLIP = "ReloadClip";
    //换弹夹（霰弹枪）
    public static string RELOADSPECIALCLIP = "ReloadSpecialClip";
    //跑步
    public static string RUNBACK = "RunBack";
    //左移
    public static string LEFTMOVE = "LeftMove";
    //右移
    public static string RIGHTMOVE = "RightMove";
	//敌人创建
	public static string ENEMYCREATE = "EnemyCreate";
    //敌人创建
    public static string ENEMY_NAME_CREATE = "EnemyNameCreate";
    //敌人创建, 带切换界面扫描
    public static string ENEMY_SCAN_CREATE = "EnemyScanCreate";
    //敌人创建, 带切换界面扫描 且不能带掉落物  且无箭头
    public static string ENEMY_DROP_CREATE = "EnemyDropCreate";
    //敌人类型扫描
    public static string SCANENEMYTYPE = "ScanEnemyType";
    //子弹命中相关事件
    public static string CREATE_BULLET = "EnemyBullet";
    //发射新子弹（玩家要使用）
    public static string CREATE_REALBULLET = "RealBullet";
    //子弹穿透
    public static string BULLET_LINE = "BulletLine";
    //玩家2d动作
    public static string PLAYERSTATE = "playerstate";
    //玩家动作（有的动作不是常帧！）
    public static string ACTIONEVENT = "ActEvent";
    //玩家动作刷新差值（滤除无意值，刷新其他资源，添加震动时机等）
    public static string UPACTIONEVENT = "UpActEvent";
    //玩家执行指定动作
    public static string ACTIONBYID = "ActByID";
    //指定执行动作刷新值
    public static string UPACTIONBYID = "UpActByID";
    //结束动作刷新差值
    public static string ENDACTIONBYID = "EndActByID";
    //玩家动作 移动方向(玩家第一天，状态机测试用，后期去掉 )
    public static string ROLEACTIONDIR = "RoleActionDir";
    //游戏开始发送，初始化游戏
    public static string GAME_START = "GameStart";
    //手雷瞄准
    public static string GRENADE_AIM = "GrenadeAim";
    //手雷开火
    public static string GRENADE_FIRE = "GrenadeFire";
    //扔手雷
    public static string GRENADE_THROWOUT = "GrenadeThrowOut";
    //放弃开火
    public static string GRENADE_GIVEUP = "GrenadeGiveUp";
    //播放相关事件
    //播放背景音乐
    public static string MUSIC = "Music";
    //停止播放
    public static string MUSICSTOP = "MusicStop";
    //播放效果音
    public static string EFFECT = "Effect";
    //开声音事件
    public static string VOLUME = "volume";
	//敌人死亡
    public static string ENEMYDEAD = "EnemyDead";
    //敌人死亡表演用
    public static string ENEMYDEAD_SHOW = "EnemyDeadShow";
    //敌人死亡表演用 2 掉落
    public static string ENEMYDEAD_SHOW2 = "EnemyDeadShow2";
    //分数ui表演用
    public static string SCORE_SHOW = "ScoreShow";
    //视野转向敌人
    public static string SIGHTENEMY = "SightEnemy";
    //敌人血量发生变化(传回血量变化值和当前血量 )
	public static string CHANGEENEMYHP = "ChangeEnemyHP";
	//玩家视野变化值（不同角度给不同值就行，目前暂时给0,1，正数是向左 ，负数向右）
	public static string ROTATE = "Rotate";
    //根据敌人类型设置掉落物
    public static string SET_DROP_ITEM = "SetDropItem";
    //通知掉落
    public static string NOTIFY_DROP = "NotifyDrop";


    //RPG瞄准
    public static string RPG_AIM = "RPGAim";
    //RPG开火
    public static string RPG_FIRE = "RPGFire";
    //RPG骑乘开火
    public static string RPG_FIRE_RIDE = "RPG_Fire_Ride";
    //RPG放弃开火，取消事件
    public static string RPG_GIVEUP = "RPGGiveUp";
    //运行冷却时间的接受
    public static string RPG_COOLDOWNRESET = "RPG_CoolDownReset";
    //切换武器UI
    public static string SWAPWEAPON = "SwapWeapon";
    //选择武器
    public static string WEAPONTYPE = "WeaponType";
    //控制玩家运动左右移动状态（也控制动作和镜头，停，左，右对应值：0，1，2当有子弹飞来的时候向左或者向右移动0.5秒）
    public static string RUNSTATE = "RunState";
    //控制玩家视野旋转方向( 前面0,后面1)
    public static string RUNSIDE = "RunSide";
    //玩家与指定位置距离判定
    public static string PLAYERDIS = "PlayerDis";
    //打开狙击枪的瞄准 laser用的事件，
    public static string SNIPERAIM = "SniperAim";
    //准备开始
    public static string READY = "Ready";
    //玩家到达
    public static string PLAYARRIVE = "PlayArrive";
    //敌人命中玩家
    public static string ENEMYHITPLAYER = "EnemyHitPlayer";
    //玩家命中敌人
    public static string PLAYERHITENEMY = "EnemyHurt";
    //玩家对敌造成伤害_手雷
    public static string PLAYER_GUN_ENEMY = "PlayerGunEnemy";
	//界面销毁
	public static string POOLMANAGERDESTROY = "vp_PoolManager Destroy";
    /// <summary>
    /// Pairs with POOLMANAGERDESTROY above. Both values start with "vp_PoolManager" followed by a
    /// space and differ only in the last word, "Instantiate" against "Destroy". The space is part
    /// of the key, so a value trimmed or joined without it would not match.
    /// </summary>
    public static string POOLMANAGERADD = "vp_PoolManager Instantiate";
    //游戏结束
    public static string GAMEOVER = "GameOver";
    //得到经验
    public static string ADDEXP = "AddExp";

    /// <summary>
    /// "GetDamage" is a separate key from DAMAGE ("DAMAGE") and DAMAGE_LIGHT ("DAMAGE_LIGHT")
    /// further down. It also differs from PLAYERHITENEMY, whose value is "EnemyHurt" rather than
    /// anything matching its field name.
    /// </summary>
    public static string GETDAMAGE = "GetDamage";
    //得到玩家数据
    public static string GETPLAYERDATA = "GetPlayerData";
    //玩家数据改变
    public static string PLAYERDATACHANGE = "PlayerDataChange";
    /// <summary>
    /// The value is "Projected", not a form of the field name PROJECTEND, so searching for
    /// "ProjectEnd" would not find places that use this key as a literal.
    /// </summary>
    public static string PROJECTEND = "Projected";
    //子弹打中物体
    public static string FIREOBJ = "FireObj";
    //得到摄像机
    public static string GETCAMARE = "GetCamera";
    //移动方向
    public static string MOVEDIR = "MoveDir";
    //放弃开火
    public static string GIVEUPFIRE = "GiveupFire";
    //松开射击
    public static string BUTTONFIREUP = "ButtonFireUp";
    //手指滑动屏幕控制订标瞄准敌人事件
    public static string UPDATEPROGRESS = "UpdateProgress";
    //更改武器
    public static string CHANGEWEAPON = "ChangeWeapon";
    //摄像机驱动事件
    public static string CAMERAMOVE = "CameraMove";
    //使用技能回血
    public static string SKILLADDHP = "SkillAddHP";
    //技能回血飞向技能条
    public static string SKILLADDHPEFFECT = "AddHPEffect";

    //玩家血量改变
    public static string CHANGEHP = "ChangeHP";
    //改变角色血量
    public static string SETPLAYERHP = "SetPlayerHp";
    //增加角色血量
    public static string ADDENEMYHP = "AddEnemyHp";
    //补满pve血量
    public static string FULL_PVE_HP = "FullPveHp";
    //关闭奖励面板
    public static string CLOSEAWARDUI = "CLOSEAWARDUI";
    //点击按钮切换武器
    public static string CHANGEWEAPONTYPE = "ChangeWeaponType";
    //打开瞄准镜
    public static string OPENSNIPEGLASS = "OpenSnipeGlass";
    //得到十字瞄准的距离
    public static string GETCROSSHAIRDISTANCE = "GetCrossHairDistance";
    //得到寒袭计算去取飞行数据场
    public static string GETSIGHTPOINT = "GetSightPoint";
    //瞄准地板 掩体 产生特效
    public static string ISFLOOR = "IsFloor";
    //得到当前弹夹
    public static string GETCURRENTBULLET = "GetCurrentBullet";
    //刷新武器ui
    public static string WEAPONUIREFRESH = "WeaponUiRefresh";
    //隐藏整个主菜单界面
    public static string MAINMENUBACK = "MAINMENUBACK";
    //隐藏整个主菜单界面, 返回主界面
    public static string MAINMENUBACKFROMMAIN = "MAINMENUBACKFROMMAIN";
    //武器装载改变
    public static string WEAPONEQUIPCHANGE = "WEAPONEQUIPCHANGE";
    //武器类别改变
    public static string WEAPONTYPECHANGE = "WEAPONTYPECHANGE";
    //武器切换完成
    public static string CHANGEWEAPONFINISH = "CHANGEWEAPONFINISH";
    //切换返回按键
    public static string CHANGEBUTTONTOBACK = "CHANGEBUTTONTOBACK";
    //弹出获得界面
    public static string ITEMSHOWGET = "ITEMSHOWGET";
    //弹出出售界面
    public static string ITEMSHOWSELL = "ITEMSHOWSELL";
    //更新物品购买ui
    public static string ITEMUPDATEUI = "ITEMUPDATEUI";
    //更新物品出售ui
    public static string ITEMSELLUPDATE = "ITEMSELLUPDATE";
    //进入装备模型
    public static string GOTOEQUIPUIMODEL = "GOTOEQUIPUIMODEL";
    //退出装备界面
    public static string EXITEQUIPMODEL = "EXITEQUIPMODEL";
    //跳转到主菜单的设置界面
    public static string GOTOSETTINGPANEL = "GOTOSettingPanel";
    //武器切换
    public static string WEAPONLEFTRIGHT = "WEAPONLEFTRIGHT";

    //选择关卡
    public static string CURCHAPTER = "CurChapter";
    //显示角色
    public static string SHOWPLAYER = "ShowPlayer";
    //权力面板角色状态刷新
    public static string RANKUI_POWERSTAGE = "RANKUI_POWERSTAGE";
    //ui角色状态各个模块分别调用
    public static string CHANGEUIPLAYERSTATEBYID = "ChangeUIPlayerStateByID";
    //跳转到角色页
    public static string GOTOROLE = "GotoRole";
    //跳转到角色选择界面
    public static string GOTOROLESELECT = "Gotoroleselect";
    //商店界面点击详情界面返回按钮
    public static string DETAILPANELBACK = "DetailPanelBack";
    //关卡界面刷新
    public static string REFRESH_LEVELUI = "Refresh_LevelUI";
    //角色战力更新
    public static string FIGHTNUMCHANGE = "FightNumChange";
    //武器装备商品模型创建
    public static string GOODMODELCREATE = "GOODMODELCREATE";
    //滑动暂存
    public static string SCOLLCLICK = "SHOPSCOLLCLICK";
    //购买事件
    public static string SHOPBUY = "SHOPBUY";
    //自动获取当前购买的内容去发消息
    public static string CURRENTSHOPCONTENT = "CURRENTSHOPCONTENT";
    //购买所派发的消息
    public static string SHOPBUYITEM = "SHOPBUYITEM";
    //购买武器
    public static string SHOPBUYWEAPEN = "SHOPBUYITEM";
    //刷新购买的物品
    public static string REFESHGOODS = "REFESHGOODS";
    //记录在哪一个界面获取单个物品
    public static string ITEMSOURCEOFGETOPEN = "ITEMSOURCEOFGETOPEN";

    //伤害事件
    public static string DAMAGE = "DAMAGE";
    //伤害(轻)
    public static string DAMAGE_LIGHT = "DAMAGE_LIGHT";
    //滑动开始
    public static string SLIDEBEGIN = "SlideBegin";
    //滑动结束
    public static string SLIDEEND = "SilideEnd";
    //agent移动设定目标点
    public static string AGENTMOVE = "AgentMove";
    //爆炸效果
    public static string EXPLOSION_CREATE = "EXPLOSION_CREATE";
    //手雷特效产生
    public static string GRENADERBOOM = "GrenaderBoom";
    //角色切换技能
    public static string RIGHTHAND = "Righrhand";
    //角色换装特效
    public static string ROLEEFFECT = "RoleEffect";
    //角色换装特效销毁事件
    public static string ROLEEFFECTCLOSE = "RoleEffectClose";
    //游戏成功
    public static string GAMESUCESS = "GameSucess";
    //游戏成功
    public static string GAME_END = "GameEnd";
    //激发成功面板
    public static string POPSUCESSBOARD = "PopSucessBoard";
    //角死亡游戏结束（战斗暂停，游戏角色停止走动，倒地）
    public static string GAMEFAIL_ROLEDEAD = "GameFail_RoleDead";
    //游戏物死亡但没有结束
    public static string GAMEFAIL_NODEAD = "GameFail_NoDead";
    //游戏模式成功
    public static string GAMESUCESS_MODE = "GameSucess_Mode";
    //游戏模式结束
    public static string GAMEFAIL_MODE = "GameFail_Mode";
    //弹出失败面板
    public static string POPFAILBOARD = "PopFailBoard";
    //重生
    public static string RESURGENCE = "Resurgence";
    //判断是否是最后一个敌人
    public static string ISLASTENMEY = "ISLastEnemy";
    //获取贝塞尔曲线事件
    public static string GETBEZIER = "GetBezier";
    //拿回僵尸炸弹
    public static string ZOMBIEBOME = "ZOMBIEBOME";
    //僵尸手
    public static string ZOMBIEHAND = "ZOMBIEHAND";
    //重炮轰炸预警
    public static string RPGALERT = "RpgAlert";
    //投弹预警
    public static string GRENDALERT = "GrendAlert";
    //重炮轰炸和投弹一起
    public static string RPGANDGRENDALERT = "RpgAlertAndGrendAlert";
	//改变武器
	public static string CHANGE_WEAPON = "ChangeGun";
	/// <summary>
	/// Declared right after CHANGE_WEAPON, whose value is "ChangeGun". That key is distinct from
	/// CHANGEWEAPON ("ChangeWeapon"), CHANGEWEAPONTYPE and UICHANGEWEAPON, so choosing among these
	/// fields by name alone selects different events.
	/// </summary>
	public static string UPDATE_ROLE_BUTTON = "UpdateRoleButton";

    //升级官衔
    public static string LEVELUPMESSAGE = "LEVELUPMESSAGE";
    //更新子弹和手雷数量
    public static string REFRESHBULLETNUM = "RfreshBulletNum";
    //领取新手引导礼物
    public static string SENDGUIDEAWARD = "SendGuideAward";
    //子弹射击的时候相机抖动
    public static string SHAKECAMERA = "ShakeCamera";
    //最后子弹
    public static string LASTBULLET = "LastBullet";
    //最后子弹结束
    public static string LASTBULLETEND = "LastBulletEnd";
    //给子弹的瞄准目标
    public static string BULLETTARGET = "BulletTarget";
    //给子弹的瞄准目标的距离
    public static string BULLETTARGETDIS = "BulletTargetDis";
    //子弹
    public static string GETBULLET = "Bullet";
    //敌人目标
    public static string ENEMYTARGET = "EnemyTarget";
    //子弹离大boss近，限制移动方向
    public static string BULLETCLOSE = "BulletClose";
    //丢弃物
    public static string DROPITEM = "DROPITEM";
    //人物到达地点
    public static string REACHTARGET = "ReachTarget";
    //刷新商城状态
    public static string BUYSTATE = "BUYSTATE";
    //刷新任务数量
    public static string REFRESHMISSION = "REFRESHMISSION";
    //显示任务奖励
    public static string SHOWMISSIONAWARD = "SHOWMISSIONAWARD";
    //领取任务奖励
    public static string MISSIONRECEIVEAWARD = "MISSIONRECEIVEAWARD";
    //获得网络时间
    public static string GETNETTIME = "GETNETTIME";
    //获得网络时间结果
    public static string GETNETTIMERESULT = "GETNETTIMERESULT";
    //购买特殊子弹
    public static string BUYSPECIALBULLET = "BuySpecialBullet";
    //取消使用特殊子弹
    public static string UNUSESPECIALBULLET = "UnUseSpecialBullet";
    //刷新特殊子弹的数量
    public static string UPDATESPECIALBULLET = "UPDATESPECIALBULLET";
    //购买哪些物品
    public static string BUYITEMS = "BuyItems";
    //刷新技能
    public static string UPDATESKILL = "UPDATESKILL";
    //玩家自动释放技能
    public static string PLAYSKILLUPDATE = "updatePlayerSkill";
    //大技能释放
    public static string SHOW_BIG_SKILL = "showBigSkill";
    //得到UI滑动的值
    public static string GETUISLIP = "GETUISLIP";
    //UI滑动按钮左滑动控制人物左移动
    public static string UILEFTSLIP = "UILEFTSLIP";
    //UI滑动按钮右滑动控制人物右移动
    public static string UIRIGHTSLIP = "UIRIGHTSLIP";
    //UI滑动按钮左移控制人物左移动
    public static string UILEFTMOVE = "UILEFTMOVE";
    //UI滑动按钮右移控制人物右移动
    public static string UIRIGHTMOVE = "UIRIGHTMOVE";
    //UI界面切换武器
    public static string UICHANGEWEAPON = "UICHANGEWEAPON";
    //ui界面增加子弹
    public static string UIADDBULLET = "UIADDBULLET";
    //ui界面蹲下控制
    public static string UICROUCH = "UICROUCH";
    //ui界面rpg型号获取控制
    public static string UITAKERPG = "UITAKERPG";
    //ui界面扔下rpg控制
    public static string UITHROWRPG = "UITHROWRPG";
    //ui界面拿手雷控制
    public static string UITAKEGRENADE = "UITAKEGRENADE";
    //ui界面扔下手雷控制
    public static string UITHROWGRENADE = "UITHROWGRENADE";
    //ui界面加血
    public static string UIADDHP = "UIADDHP";
    //ui界面子弹UI的血的变化效果
    public static string UIHPEFEECT = "UIHPEFEECT";
    //无复活
    public static string NO_REBORN = "NOREBORN";
    //预加载场景完毕
    public static string NEWLEVEL = "NEWLEVEL";
    //谁绑架人质
    public static string WHOKIDNAP = "WHOKIDNAP";
    //人质到达
    public static string PEOPLE_ARRIVED = "PEOPLE_ARRIVED";
    //pvp玩家玩家血量低于60告诉对手
    public static string PVP_LOWBLOOD = "PVP_LOWBLOOD";

    //体力回复时间
    public static string ENERGYRECOVERTIME = "ENERGYRECOVERTIME";

    //体力领取按钮时间
    public static string ENERGYNETTIME = "ENERGYNETTIME";

    //体力回复时间到
    public static string RETURNENERGYTIME = "RETURNENERGYTIME";

    //禁用战斗UI
    public static string DISABLE_BATTLEUI = "DISABLE_BATTLEUI";
    //敌人类型统计
    public static string ENEMY_TYPE_COUNT = "ENEMY_TYPE_COUNT";
    //得到剩余体力时间
    public static string GET_ENERGY_TIME = "GET_ENERGY_TIME";
    //满体力可领取
    public static string CAN_GET_ENERGY = "CAN_GET_ENERGY";
    //敌人无敌状态
    public static string ENEMY_EFFECT_INVICCIBLE = "ENEMY_EFFECT_INVICCIBLE";
    //结束敌人无敌
    public static string ENEMY_EFFECT_INVICCIBLE_END = "ENEMY_EFFECT_INVICCIBLE_END";
    //镜头掠过开始事件
    public static string CAMERA_FEATURE_BEGIN = "CAMERA_FEATURE_BEGIN";
    //镜头掠过结束事件
    public static string CAMERA_FEATURE_END = "CAMERA_FEATURE_END";
    //游戏失败面板
    public static string ENDLESS_BOARD = "ENDLESS_BOARD";
    //游戏黄金面板
    public static string GOLDEN_BOARD = "GOLDEN_BORAD";
    //结束PVP
    public static string END_PVP_BOARD = "ENDPVP_BOARD";
    //主界面数字动画开始
    public static string MAINUI_ANIM = "MAINUI_ANIM";
    //初始化战略中心
    public static string BATTLEGROUNDCENTER = "BattleGroundCenter";

    /// <summary>
    /// "RotateToCenter" shares no string with BATTLEGROUNDCENTER ("BattleGroundCenter") just above,
    /// so raising one does not reach listeners of the other.
    /// </summary>
    public static string ROTATETOCENTER = "RotateToCenter";

    //结算回调函数
    public static string SAVE_END = "SaveEnd";

    //开局玩家落地
    public static string PLAYER_FIRST_ARRIVED = "PlayerFirstArrived";
    //产生敌人受击效果
    public static string ENEMY_HIT_EFFECT = "EnemyHitEffect";
    //选择了哪一种特效
    public static string SHOW_BULLETEFFECT = "ShowBulletEffect";
    //生成rpg的函数
    public static string CREATE_RPG = "CreateRpg";
    //用警笛还是炸弹
    public static string RELEASSKILL = "ReleasSkill";
    //生成AVATAR炸弹
    public static string CREATE_AVATARBOMB = "CreateAvatarBomb";
    //设置分数
    public static string SETSCORE = "SetScore";
    //弹出框
    public static string SENDPOP = "SendPop";
    
    //引导使用技能
    public static string GUIDSKILL = "GuidSkill";
    //僵尸伤害玩家
    public static string PLAYER_HURT = "PlayerHurt";
    //产生僵尸爆炸
    public static string ZOMBIEEXPLOSION_CREATE = "ZOMBIEEXPLOSION_CREATE";
    //产生debuff
    public static string DEBUFF_CREATE = "DEBUFF_CREATE";
    //产生僵尸扑来警示
    public static string SHOW_ZOMBIE_ATTACK = "ShowZombieAttack";
    //寻路处理
    public static string DOPATHHANDLE = "DOPATHHANDLE";
    //人物状态
    public static string ROLESTATE = "ROLESTATE";
    //产生手抓
    public static string HAND_ATTACK = "HandAttack";
    
    //sdk中的支付消息
    public static string SDKPAYHANDLE = "SDKPAYHANDLE";
    //地图上是否包含该物品坐标
    public static string LOCATIONGOODS = "LOCATIONGOODS";
    //单机死亡
    public static string PLAYER_ONLYDEAD = "PLAYER_ONLYDEAD";

    //level1 GuideOver
    public static string LEVEL1_GUID_OVER = "level1GuideOver";
    //下一关
    public static string NEXT_LEVEL = "next_level";
    //引导人物倒地动作
    public static string PLAYER_DOWN_ACTION = "player_down_action";
    //玩家解封.
    public static string PLAYER_UN_LOCK = "player_un_lock";
    //换手枪
    public static string SET_CHANGE_WPN = "set_change_wpn"; 
    //瞄准
    public static string SET_ZHUNXIN = "set_zhunxin";
    //最后一发子弹
    public static string LASTBULLETSECOND = "LASTBULLETSECOND";
    //产生金币特效
    public static string GOLDEFFECTCREATE = "GOLDEFFECTCREATE";
    //增加金币
    public static string GOLDEFFECTADD = "GOLDEFFECTADD";
    //设置数据
    public static string SETDATA = "SetData";
    //设置ui奖励
    public static string REFRESH_ENDLESS_AWARD = "REFRESH_ENDLESS_AWARD";
    //设置主角的武器模型
    public static string SET_HAND = "set_hand";
    //上传服务器分数
    public static string COMMIT_SCORE = "COMMIT_SCORE";

    //更新签到的引导提示小图标
    public static string CHANGE_SIGN_TIPS = "change_sign_tips";
    //更新签到的Ui
    public static string CHANGE_SIGN_UI = "change_sign_ui";
    //修改出生发射前奏特效
    public static string START_BORN = "start_born";
    /// <summary>
    /// The value uses "signin", while CHANGE_SIGN_TIPS and CHANGE_SIGN_UI above use "sign". The
    /// three are separate keys, and a prefix match on "change_sign" would not include this one.
    /// </summary>
    public static string UPDATE_SIGNIN_IMG = "update_signin_img";
    //刷新钻石活动界面的ui
    public static string MONEY_ACTIVITY_UPDATE_UI = "MONEY_ACTIVITY_UPDATE_UI";
    //刷新钻石活动的引导界面
    public static string CHANGE_MONEY_ACTIVITY_TIPS = "change_money_activity_tips";
    //打开大钻石界面
    public static string OPEN_BIG_DIAMOND = "open_big_diamond";

    //花费钻石立即升级
    public static string CHANGE_DIAMOND = "change_diamond";
    //打开钻石剩余次数界面
    public static string OPEN_MONEY_ACTIVITY = "open_money_activity";

    //直升机闪光动画
    public static string PLAY_HELICOPTER_FLASH = "play_helicopter_flash";
    //跟新掌上的主角模型
    public static string UPDATE_BACK_HAND = "update_back_hand";
    //设置掌上角色的数据(用于在休闲小场景和PVP通用，其他地方勿用)
    public static string SET_ENEMY_OTHER_DATA = "set_enemy_other_data";
    //更新右上角荣誉值
    public static string UPDATE_PVP_SUECCESS_HONOR = "update_pvp_success_honor";
    /// <summary>
    /// The value is the field name in lowercase, as for many keys in this part. Elsewhere values
    /// are PascalCase or all caps, so the field name alone does not tell the value.
    /// </summary>
    public static string DIVISION_UPDATE = "division_update";
    //炸弹摧毁防御宝箱子弹统计
    public static string PVP_SHOW_TREASURYDESTROY = "pvp_show_treasurydestroy";
    /// <summary>
    /// The value puts an underscore between "post" and "ballistic" that the field name lacks, so
    /// the key is "post_ballistic_id".
    /// </summary>
    public static string POSTBALLISTIC_ID = "post_ballistic_id";

    /// <summary>
    /// "update_cardboard" is distinct from the other "update_" keys nearby, such as "update_notice"
    /// and "update_pvp_success_honor". Each is matched as a whole string.
    /// </summary>
    public static string UPDATE_CARDBOARD = "update_cardboard";
    //有新系统
    public static string UPDATE_NOTICE = "update_notice";
    //基地被抢
    public static string BASE_ROBBED_NOTICE = "base_robbed_notice";
    //发送show提示消息
    public static string SHOW_UPDATE = "show_update";
    //检查更新
    public static string CHECK_VERSION_UPDATE = "check_version_update";
    /// <summary>
    /// Shares the "_notice" suffix with UPDATE_NOTICE and BASE_ROBBED_NOTICE just above, but each
    /// of the three is a separate full-string key.
    /// </summary>
    public static string ACTIVATE_DEFENSE_NOTICE = "activate_defense_notice";
    //更新财务等级
    public static string REFRESH_FINANCE_LEVEL = "refresh_finance_level";
    //刷新收集红包活动
    public static string REFRESH_COLLECTION_ACT="refresh_collection_act";
    //转盘红包活动
    public static string REFRESH_TURN_ACT="refresh_turn_act";
    /// <summary>
    /// First of six keys sharing the "phone_upload_" prefix. The part after the prefix is lowercase
    /// here but mixes casing in the next entries ("catDog", "adventureDraw", "xuanWu", "ActiveM").
    /// With case-sensitive matching, each suffix has to be copied exactly.
    /// </summary>
    public static string PHONE_UPLOAD_COLLECTION="phone_upload_collection";
    /// <summary>
    /// "phone_upload_turn" differs from REFRESH_TURN_ACT ("refresh_turn_act") above; the shared
    /// word "turn" does not link the two keys.
    /// </summary>
    public static string PHONE_UPLOAD_TURN = "phone_upload_turn";
    /// <summary>
    /// The capital D in "catDog" is part of the key. CATDOG_SCORE and CREATE_CATDOG_SCORE further
    /// down spell the word all lowercase, as "catdog".
    /// </summary>
    public static string PHONE_UPLOAD_CATDOG = "phone_upload_catDog";
    /// <summary>
    /// The field name shortens the word to ADDRAW, but the value spells "adventureDraw", matching
    /// the suffix of REFRESH_ADDRAW below.
    /// </summary>
    public static string PHONE_UPLOAD_ADDRAW = "phone_upload_adventureDraw";
    /// <summary>
    /// The value ends in "xuanWu" with a capital W, the same casing CLOSE_XUANWU uses below.
    /// </summary>
    public static string PHONE_UPLOAD_XUANWU = "phone_upload_xuanWu";
    /// <summary>
    /// "ActiveM" begins with a capital A, unlike the lowercase start of the other five suffixes in
    /// this group.
    /// </summary>
    public static string PHONE_UPLOAD_ACTIVEM = "phone_upload_ActiveM";

    /// <summary>
    /// The value is the field name in lowercase, "close_huafei_tanchuang".
    /// </summary>
    public static string CLOSE_HUAFEI_TANCHUANG = "close_huafei_tanchuang";
    /// <summary>
    /// Shares the "adventureDraw" spelling with PHONE_UPLOAD_ADDRAW, so the two keys differ only in
    /// their "refresh_" and "phone_upload_" prefixes.
    /// </summary>
    public static string REFRESH_ADDRAW = "refresh_adventureDraw";

    /// <summary>
    /// Keeps the capital W of "xuanWu" as in PHONE_UPLOAD_XUANWU; a value typed as "close_xuanwu"
    /// would be a different key.
    /// </summary>
    public static string CLOSE_XUANWU = "close_xuanWu";
    //刷新技能按钮冷却
    public static string SKILL_CD = "skill_cd";
    //显示按钮高亮
    public static string SHOW_BUTTON_HIGHLIGHT = "show_button_highlight";
    //魔法阵切换角色
    public static string CHANG_CHARACTER = "change_character";
    //刷新QQ活动
    public static string REFRESH_QQ = "refresh_qq";
    //关闭QQ主界面
    public static string CLOSE_QQ = "close_qq";

    //获取主界面的ui无人机槽位
    public static string GET_UI_DRONE = "get_ui_drone";
    //加载无人机
    public static string LOAD_DRONE = "load_drone";
    //关闭无人机主界面
    public static string CLOSE_MAIN_DRONE = "close_main_drone";
    //定制确认
    public static string CUSTOM_CONFIRM = "custom_confirm";
    //刷新无人机主界面
    public static string REFRESH_DRONE = "refresh_drone";
    //创建无人机技能
    public static string CREATE_DRONE_SKILL = "create_drone_skill";
    //显示无人机特效
    public static string SHOW_DRONE_SKILL_EFFECT = "show_drone_skill_effect";
    //显示无人机名字界面
    public static string SHOW_DRONE_SKILL_TEXT = "show_drone_skill_text";
    //设置无期机页面最大血量
    public static string SET_MAX_HP = "set_max_hp";
    //做完无人机任务得到新的无人机
    public static string GET_DRONE = "get_drone";
    //武器合成出售消息
    public static string WEAPONCOMPOSITION_SELL = "WEAPONCOMPOSITION_SELL";
    //进场界面显示背景3D人物
    public static string SHOWBACKGROUND_3D = "SHOWBACKGROUND_3D";

    //进场界面隐藏背景3D人物
    public static string HIDEBACKGROUND_3D = "HIDEBACKGROUND_3D";
    //进场界面更换fps背景图片
    public static string CHANGEPUBGBG = "CHANGEPUBGBG";

    //进场界面还原背景图片
    public static string BACKOLDBG = "BACKOLDBG";
    /// <summary>
    /// "AttendMonthDay" is PascalCase, unlike the all-caps values just above it.
    /// </summary>
    public static string ATTENDMONTHDAY = "AttendMonthDay";
    //掉落物下落
    public static string DROPDOWN = "DropDown";
    //碰撞物被收集
    public static string COLLECTDROPITEM = "CollectDropItem";
    //左按钮
    public static string LEFTBUTTON = "LEFTBUTTON";
    //右按钮
    public static string RIGHTBUTTON = "RIGHTBUTTON";
    //掉落物收集后产生效果
    public static string COLLECTITEMEFFECTCREATE = "CollectItemEffectCreate";
    //给ui界面的收集信息
    public static string SETCOLLECTDATA = "SetCollectData";
    //场景道具产生
    public static string SCENEITEMCREATE = "SceneItemCreate";
    //场景道具销毁
    public static string SCENEITEMDESTROY = "SceneItemDestroy";
    //场景道具销毁-伙伴特殊
    public static string SCENEITEMDESTROYPARTNER = "SceneItemDestroy_Partner";
    //增加临时道具
    public static string ADDTEMPITEM = "AddTempItem";
    //增加临时道具
    public static string ADDTEMPCURE = "AddTempCure";
    //pve模式销毁
    public static string SCENEITEMDESTROY_PVE = "SceneItemDestroy_pve";
    //场景道具销毁
    public static string SCENEITEMDESTROY_PVE1 = "SceneItemDestroy_pve1";

    /// <summary>
    /// "ChooseActItem" is declared after the scene-item keys but holds its own distinct value,
    /// separate from any "SceneItem" key.
    /// </summary>
    public static string CHOOSEACTITEM = "ChooseActItem";

    //boss血量
    public static string BOSS_HURT = "boss_hurt";
    //玩家通过跳跃获得金币的消息
    public static string CATDOG_SCORE = "catdog_score";
    //玩家通过跳跃获得金币的消息
    public static string CREATE_CATDOG_SCORE = "create_catdog_score";

    /// <summary>
    /// The value is the field name in lowercase, "time_conflict".
    /// </summary>
    public static string TIME_CONFLICT = "time_conflict";
    /// <summary>
    /// The value is exactly the field name in capitals, "SWITCH_ROLE". CHANG_CHARACTER above holds
    /// "change_character" and is a different key.
    /// </summary>
    public static string SWITCH_ROLE = "SWITCH_ROLE";
    //开启关闭debug输出消息
    public static string REFRESH_PVE_DEBUG = "REFRESH_PVE_DEBUG";
    /// <summary>
    /// "CountDownStr" is separate from COUNTDOWNEND ("CountDownEnd") below and from PVP_COUNT_STR
    /// ("pvp_count_str") and PVP_COUNT_END ("pvp_count_end"). The PVE and PVP countdown keys share
    /// no strings.
    /// </summary>
    public static string COUNTDOWNSTR = "CountDownStr";



    //倒计时结束
    public static string COUNTDOWNEND = "CountDownEnd";
    //pve界面刷新
    public static string PVEREFRESH = "PVERefresh";
    //通知游戏管理器---上传自己的控制器
    public static string GET_GAME_CONTROLLER = "get_game_controller";
    //计数
    public static string PVE_START_SCENE_RUN = "pve_start_scene_run";
    //计数
    public static string PVE_SCENE_RUN = "pve_scene_run";
    //计数重生
    public static string PVE_SCENE_RUN_REBORN = "pve_scene_run_reborn";
    //计数
    public static string PVE_SUCCESS = "pve_success";
    //计数
    public static string PVE_BOSS_CROUCH = "pve_boss_crouch";

    //pve模式失败面板
    public static string END_PVE_BOARD = "end_pve_board";
    //pve下的面板显示
    public static string END_PVE_SHOW = "end_pve_show";

    //pve隐藏倒计时
    public static string PVE_HIDE_COUNTDOWN = "pve_hide_countdown";
    //pve刷分
    public static string PVE_REFRESH_SCORE = "pve_refresh_score";
    //robot爆炸点特效创建
    public static string ROBOT_EXPLOSION_CREATE = "robot_explosion_create";
    //pvp玩家出生
    public static string PVP_BORN = "pvp_born";
    //改变pvp倒计时
    public static string CHANGE_PVP_COUNT = "change_pvp_count";
    //显示pvp ui
    public static string PVP_COUNT_STR = "pvp_count_str";
    //pvp 倒计时结束
    public static string PVP_COUNT_END = "pvp_count_end";
    //刷新测试ui
    public static string REFRESH_PVP_DEBUG = "refresh_pvp_debug";
    //pvp游戏结束
    public static string PVP_OVER = "pvp_success";
    //pvp游戏结束
    public static string PVP_FIRST_BLOOD = "pvp_first_blood";
    //改变角色血量
    public static string FULL_ROBOT_HP = "FullRobotHp";
    //关卡改变
    public static string REFRESH_LEVEL = "refresh_level";
    //信息界面刷新
    public static string REFRESH_LEVEL_INFOBOARD = "refresh_level_infoBoard";
    //解锁按钮
    public static string UNLOCK_BUTTON = "unlock_button";
    //显示地图点击特效
    public static string SHOW_MAP_EFFECT = "show_map_effect";
    //制空说明
    public static string HIDE_MAP_EFFECT = "hide_map_effect";
    //打开公告
    public static string OPEN_ANNOUNCEMENT = "open_announcement";
    //打开签到
    public static string OPEN_SIGN_IN = "open_sign_in";

    //打开活动
    public static string OPEN_ACT_CENTER = "open_act_center";

    //创建治疗点
    public static string CREATE_HEAL_POINT = "create_heal_point";
    //治疗
    public static string HEALING = "healing";

    //随机伤害
    public static string RANDOM_EFFECT_ATTACK = "random_effect_attack";
    //伤害人物
    public static string RANDOM_EFFECT_ATTACK_ROLE = "random_effect_attack_role";

    //随机伤害
    public static string RANDOM_RESET_TIME = "random_reset_time";

    //随机治疗效果
    public static string RANDOM_HEALING = "random_healing";
    //治疗人物
    public static string RANDOM_HEALING_ROLE = "random_healing_role";

    //随机减伤
    public static string RANDOM_DEFENCE = "random_defence";
    // 减伤人物
    public static string RANDOM_DEFENCE_ROLE = "random_defence_role";

    //随机增伤
    public static string RANDOM_ATTACK = "random_attack";
    // 增伤人物
    public static string RANDOM_ATTACK_ROLE = "random_attack_role";

    //随机碧毒
    public static string RANDOM_TOXIC = "random_toxic";
    // 碧毒人物
    public static string RANDOM_TOXIC_ROLE = "random_toxic_role";

    //随机尖刺减伤
    public static string RANDOM_SPIKE_DIP = "random_spike_dip";
    //随机碧毒减防
    public static string RANDOM_TOXIC_DIP = "random_toxic_dip";
    //随机尖刺减血
    public static string RANDOM_SPIKE_BLOOD = "random_spike_blood";

    //随机护盾伤害
    public static string RANDOM_BLINDAGE_DAMAGE = "random_blindage_damage";
    //花费钻石购买
    public static string Buy_Draw_Phone = "buy_draw_phone";

    //转盘
    public static string SUMMERHAPPY_TURNLUCK = "summerhappy_turnluck";
    //签到
    public static string SUMMERHAPPY_SIGNIN = "summerhappy_signin"; 

    //签到界面
    public static string SUMMERHAPPY_SIGNIN_UI = "summerhappy_signin_ui";
    //抽奖界面
    public static string SUMMERHAPPY_TURNLUCK_Add = "summerhappy_turnluck_add";
    //主界面提示
    public static string SUMMERHAPPY_MAINUI_TIPIMG = "summerhappy_mainui_tipimg";
    //真实奖励
    public static string SUMMERHAPPY_TRUTHREWARD = "summerhappy_truthreward";
    //点了同意
    public static string MIGU_AGREE = "migu_agree";
    //点了拒绝
    public static string MIGU_REFUSE = "migu_refuse";
    //刷新大菠萝请求
    public static string MRESETSEVENTH = "mresetseventh";
    //领取jewel,cash奖励成功
    public static string AWARD_SUCCESS = "award_success";

    //钻石抽取协议
    public static string NEWYEARSDIAMONDDRAW = "newyears_diamonddraw";
    /// <summary>
    /// Like the next line, the value is lowercase with no separators. NEWYEARSDIAMONDDRAW above
    /// differs in form, since its value "newyears_diamonddraw" has an underscore.
    /// </summary>
    public static string REDENVELOPDIAMOND = "redenvelopdiamond";
    /// <summary>
    /// "redrefreshdiamond" differs from "redenvelopdiamond" on the line above only in its middle
    /// word.
    /// </summary>
    public static string REDREFRESHDIAMOND = "redrefreshdiamond";

    //头部爆炸
    public static string PUBG_HEADBOM = "pubg_headbom";
    //飞机爆炸
    public static string PUBG_PLANE_BOMB = "pubg_plane_bomb";
    //杀人
    public static string PUBG_KILL = "pubg_kill";
    //隐藏fps ui
    public static string PUBG_HIDEDAILY = "pubg_hidedaily";
    //输出场景敌人数量
    public static string PUBG_ENEMEYDIE = "pubg_enemydie";
    //统计收集
    public static string PUBG_COLLECTITEM = "pubg_collectitem";
    //战场掉落物获取
    public static string BATTLE_DROP_ITEM_GET = "BattleDropItemGet";
    //战场掉落飞机Ui效果
    public static string BATTLE_PARA_DROP_AAIRCRAFT = "BattleParaDropAaircraft";
    //战场掠夺时出现地缝
    public static string BATTLE_PUBG_DIAPPER = "BattlePubgDiapper";
    //cs模式输掉
    public static string PUBG_ROLE_FAIL = "pubg_role_fail";
    //人物死掉
    public static string SAVEPUBG_COUNTTIME_SCENEUI = "savepubg_counttime_sceneui";
    /// <summary>
    /// The value keeps the spelling "Chanllenge" from the field name, so a key typed as "Challenge"
    /// would not match. It shares the "BossChanllenge" prefix with the next line.
    /// </summary>
    public static string BOSSCHANLLENGE_CREDITCHANGE = "BossChanllengeCreditChange";
    /// <summary>
    /// "BossChanllengeBoard" shares its prefix with the line above and differs only in its final
    /// word.
    /// </summary>
    public static string BOSSCHANLLENGE_BOARD = "BossChanllengeBoard";
    /// <summary>
    /// The capital S in "ReSetIndex" is part of the key; "ResetIndex" would be a different string.
    /// </summary>
    public static string RESETINDEX = "ReSetIndex";
    //玩家进入普通关卡自动跑动
    public static string PLAYER_RANDOM_RUN = "PlayerRandomRun";

}
