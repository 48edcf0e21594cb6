/*
 * Declares the state of the main-menu MonoBehaviour: references to its buttons, images, texts and
 * panels, an HTTP request handle, and a few flags and timing values. Two static fields hold values
 * shared by every instance for as long as the app runs.
 */
using ProtoBuf;
using pvp;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class MainUiControl : MonoBehaviour
{
    #region 全局变量
    /// <summary>
    /// Static and starting true, so one value is shared by every MainUiControl and keeps whatever
    /// was last written to it when the menu object is destroyed and created again.
    /// </summary>
    public static bool m_isFirst = true;

    /// <summary>
    /// Holds a BestHTTP request so that it stays reachable after the method that starts it returns.
    /// </summary>
    HTTPRequest request;
    AnimationPosition m_animPos;

    /// <summary>
    /// SerializeField lets Unity fill this private array from the Inspector, so its contents come
    /// from the scene or prefab rather than from code.
    /// </summary>
    [SerializeField]
    Sprite[] m_sprite;
    Image m_honorShop;
    Image m_signInTipImg;
    Image m_characterIcon;
    //玩家信息按钮
    Button m_UIPlayerButton;
    //返回菜单按钮
    Button m_btnBack;
    //签到按钮
    Button m_signInButton;
    ///新春礼包按钮
    Button newYearButton;
    ///枪神礼包按钮
    Button gunGodButton;
    ///转盘活动按钮
    Button turnTableButton;
    Button cheapButton;
    //活动合集按钮
    Button m_collectionActButton;
    //闯关抽奖按钮
    Button m_AdvantureDrawButton;
    ///新签到中心按钮
    Button signInCenterButton;

    Button m_droneButton;

    //QQ按钮
    Button m_qqButton;

    Button m_btnValentine;

    Button m_turnActButton;

    Button m_tenStarButton;

    Button m_CatDogBigFight;
    //切换角色按钮
    Button m_characterSwitchButton;
    //新人送礼按钮
    Button m_newPlayerGiftButton;
    Button m_CheapGiftButton;

    Button m_ActivityManageButton;

    Button m_xuanWuButton;
	
	//版本号文本
    Text versionText;
    Text m_serverText;
    Text m_uidText;

    Text m_aboutText;
    /// <summary>
    /// 版本号文本
    /// </summary>
    Text m_versionText;
    ///版本更新文本
    Text m_updateInfoText;
    //判断玩家是否购买过礼包
    bool[] haveArr;
    GameObject[] m_handObj;
    //返回按钮手势引导
    GameObject m_backHand;
    //基地升级icon
    GameObject m_baseUpgradeIcon;
    //主菜单界面上的所有UI
    GameObject m_panelInfo;

    GameObject m_PanelBtm;
    //查看明细按钮
    GameObject DetailButtonObject;
    //设置面板
    GameObject m_settingObject;
    //帮助面板
    GameObject m_helpObject;
    //关于面板
    GameObject m_aboutObject;
    /// <summary>
    /// 版本更新面板
    /// </summary>
    GameObject m_updateInfoObject;

    //VIP按钮
    GameObject m_vipObject;

    GameObject m_vipEffect;
    //更多游戏
    GameObject m_moreGameObject;

    GameObject m_redPoint;
    GameObject m_vipGoldEffect;
    GameObject m_vipRedPoint;

    GameObject m_presentAttendPoint;

    GameObject m_actTipGo;

    GameObject m_equipRed;
    GameObject m_weaponRed;

    //角色购买面板
    CharacterBuyPanel m_characterBuyPanel;

    GameObject m_drone;
    //角色切换特效
    GameObject m_ef_wolf, m_ef_bladeGirl,m_ef_yueGirl;
    //新人送礼界面
    GameObject m_newPlayerGiftGo;
    //签到新中心
    GameObject signInGo;

    GameObject m_ActivityManage;

    GameObject m_onlineGo;
    Button m_onlineButton;
    GameObject m_onlineTipGo;
    Text m_onlineTimeText;
    //时间
    GameObject m_timeGo;
    /// <summary>
    /// Unassigned here, so it starts at 0 on each new instance.
    /// </summary>
    float m_timeValue;

    /// <summary>
    /// Static like m_isFirst, so it keeps its value across instances and scene reloads; it defaults
    /// to 0.
    /// </summary>
    public static float m_beginTime;
    float m_intervalTime = 0.99f;
    #endregion
}
