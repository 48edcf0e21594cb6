/*
 * Drives the main menu screen: it finds and caches its UI objects, wires buttons and game events
 * to handlers, and keeps red-dot tips, gift buttons, activity entries and the drone preview in
 * step with saved and purchased state. zAwake caches the scene objects and registers the events
 * that live for the whole object, and zOnDestroy releases them; zOnEnable adds click listeners and
 * enable-scoped events, and zOnDisable removes them again. zStart handles one-time routing, such
 * as returning to equipment, weapon or shop, first-login popups and version-change cleanup.
 * Several activity buttons send a server request and decide in the response callback whether to
 * open a popup, show a status dialog or change a GlobalData flag. The back button, the
 * player-detail view and the character-buy view share the m_animPos animations, m_btnBack sprite
 * swaps and UIReset, which restores the default layout.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

using BestHTTP;
using pvp;
using ProtoBuf;

using DG.Tweening;

public partial class MainUiControl : MonoBehaviour
{
    #region Awake
    private void zAwake()
    {
        // Saved currency and money-activity data are loaded before any UI work, so the events sent
        // below and the later refresh methods read current values.
        WealthChange.UpdateData();
        MoneyActivitySave.LoadActivityRmb();
        MoneyActivitySave.LoadAll();
        SaveManager.Instance.loadSignInDate();
        GlobalLevelData.Instance.m_curScene = "MenuScene";

        // Starts an asynchronous server-time request whose reply updates the sign-in state in
        // GetNetTime.
        getTime();

        // These four global events stay registered for the object's whole life and are removed
        // only in zOnDestroy, unlike the enable-scoped ones in zOnEnable.
        vp_GlobalEvent<bool>.Register(EventName.UPDATE_BACK_HAND, setBackHand);
        vp_GlobalEvent<int>.Register(EventName.CHANGEBUTTONTOBACK, changeButtonBack);
        vp_GlobalEvent<bool>.Register(EventName.SET_HAND, setShowHand);
        vp_GlobalEvent.Register(EventName.ATTENDMONTHDAY, AttendMonthHand);

        vp_GlobalEvent.Send(EventName.UPDATE_SIGNIN_IMG);

        vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);

        m_animPos = GetComponent<AnimationPosition>();

        // GameObject.Find searches the whole scene by name or path and transform.Find searches
        // only under this object; if any object is missing or renamed, the chained GetComponent or
        // gameObject access throws and the rest of zAwake does not run.
        m_btnBack = GameObject.Find("BackBtnImage").GetComponent<Button>();
        m_moreGameObject = GameObject.Find("moreGame").gameObject;
        m_vipObject = GameObject.Find("PanelPresent/PresentVip").gameObject;
        m_vipEffect = GameObject.Find("PanelPresent/PresentVip/uief_libaotubiao-liuguang").gameObject;
        m_vipGoldEffect = GameObject.Find("PanelPresent/PresentVip/ef_vip_tex").gameObject;
        m_redPoint = GameObject.Find("missionNewMess").gameObject;

        m_equipRed = transform.Find("PanelBtm/Imagefuc1/RedState").gameObject;
        m_backHand = GameObject.Find("TopCanvas/PanelTop/BackBtn/backHand").gameObject;
        m_vipRedPoint = transform.Find("PanelPresent/PresentVip/TipImg").gameObject;
        m_presentAttendPoint = transform.Find("PanelPresent/PresentAttendance/TipImg").gameObject;

        m_actTipGo = transform.Find("PanelPresent/PresentCenter/TipImg").gameObject;
        m_newPlayerGiftGo = transform.Find("NewPlayerGiftPanel").gameObject;
        m_ActivityManage = transform.Find("ActivityManage").gameObject;

        m_aboutObject = transform.Find("AboutPanel").gameObject;
        m_settingObject = transform.Find("SettingPanel").gameObject;
        m_helpObject = transform.Find("HelpPanel").gameObject;
        m_panelInfo = transform.Find("PanelInfo").gameObject;
        m_PanelBtm = transform.Find("PanelBtm").gameObject;

        m_updateInfoObject = transform.Find("UpdateInfoPanel").gameObject;

        m_baseUpgradeIcon = transform.Find("PanelBtm/Imagefuc5/BaseUpgrade").gameObject;
        GameObject playController = gameObject.transform.Find("PanelInfo/UIPlayerController").gameObject;
        DetailButtonObject = this.gameObject.transform.Find("PlayerDetailButton").gameObject;

        m_ef_wolf = transform.Find("CharacterSwitchButton/ef_ui_lang").gameObject;
        m_ef_bladeGirl = transform.Find("CharacterSwitchButton/ef_ui_long").gameObject;
        m_ef_yueGirl = transform.Find("CharacterSwitchButton/ef_ui_yue").gameObject;

        m_characterBuyPanel = transform.Find("CharacterBuy").GetComponent<CharacterBuyPanel>();
        m_CheapGiftButton = transform.Find("PanelPresent/CheapGift").GetComponent<Button>();

        versionText = transform.Find("VersionText").GetComponent<Text>();
        newYearButton = transform.Find("SBGift/NewYearGift").GetComponent<Button>();
        gunGodButton = transform.Find("SBGift/GunGodGift").GetComponent<Button>();
        cheapButton= transform.Find("PanelPresent/CheapButton").GetComponent<Button>();
        m_droneButton = transform.Find("DroneButton").GetComponent<Button>();
        m_tenStarButton = transform.Find("SBGift/TenStarButton").GetComponent<Button>();
        m_newPlayerGiftButton = transform.Find("PanelPresent/NewPlayerGift").GetComponent<Button>();

        m_qqButton = transform.Find("ActivityManage/ScrollRect/GridaLayout/QQItme").GetComponent<Button>();
        turnTableButton = transform.Find("ActivityManage/ScrollRect/GridaLayout/TurnTableItme").GetComponent<Button>();
        m_collectionActButton = transform.Find("ActivityManage/ScrollRect/GridaLayout/CollectionItme").GetComponent<Button>();
        m_AdvantureDrawButton = transform.Find("ActivityManage/ScrollRect/GridaLayout/AdvantureDrawItme").GetComponent<Button>();

        m_btnValentine = transform.Find("ActivityManage/ScrollRect/GridaLayout/ValentineItme").GetComponent<Button>();

        m_turnActButton = transform.Find("ActivityManage/ScrollRect/GridaLayout/TurnActItme").GetComponent<Button>();
        m_CatDogBigFight = transform.Find("ActivityManage/ScrollRect/GridaLayout/CatDogBigFightItme").GetComponent<Button>();

        m_ActivityManageButton = transform.Find("ActivityManageButton").GetComponent<Button>();

        m_UIPlayerButton = playController.GetComponent<Button>();
        m_characterSwitchButton = transform.Find("CharacterSwitchButton").GetComponent<Button>();
        signInCenterButton = transform.Find("PanelPresent/PresentAttendance").GetComponent<Button>();
        m_xuanWuButton = transform.Find("SBGift/XuanwuButton").GetComponent<Button>();

        m_aboutText = transform.Find("AboutPanel/bg/aboutInfo").GetComponent<Text>();

        // Fills the placeholder tokens in the about text with the version, channel name and UID;
        // each Replace swaps every occurrence of its token.
        m_aboutText.text = m_aboutText.text.Replace("gameversion", FunctionSwitch.VERSION);
        m_aboutText.text = m_aboutText.text.Replace("channelID", FunctionSwitch.CHANNEL_NAME);
        m_aboutText.text = m_aboutText.text.Replace("UID", FunctionSwitch.UID);

        m_updateInfoText = transform.Find("UpdateInfoPanel/bg/scrollrect/updateInfo").GetComponent<Text>();
        m_serverText = transform.Find("ServerText").GetComponent<Text>();
        m_uidText = transform.Find("UIDText").GetComponent<Text>();

        m_honorShop = transform.Find("PanelBtm/Imagefuc7").GetComponent<Image>();
        m_characterIcon = transform.Find("CharacterSwitchButton/Icon").GetComponent<Image>();

        m_honorShop.sprite = IconManager.Instance.GetSpriteByImgName("HonorShop_light");
        // Index 5 of m_sprite is the default back-button image; changeButtonBack, ShowPlayerDetail
        // and UIReset switch between indexes 4 and 5, so the array needs at least six entries.
        m_btnBack.image.sprite = m_sprite[5];
        m_btnBack.image.SetNativeSize();

        // Sub-panels, tips and effects start hidden and are only shown later by handlers and
        // refresh methods; the detail button starts visible.
        m_ActivityManage.SetActive(false);
        m_UIPlayerButton.interactable = false;

        m_equipRed.SetActive(false);

        m_backHand.SetActive(false);
        m_vipGoldEffect.SetActive(false);

        m_actTipGo.SetActive(false);
        m_newPlayerGiftGo.SetActive(false);

        m_qqButton.gameObject.SetActive(false);

        m_moreGameObject.SetActive(false);

        m_helpObject.SetActive(false);
        m_settingObject.SetActive(false);
        m_aboutObject.SetActive(false);
        m_panelInfo.SetActive(false);

        m_updateInfoObject.SetActive(false);
        DetailButtonObject.SetActive(true);

        m_characterBuyPanel.gameObject.SetActive(false);

        m_weaponRed = transform.Find("PanelBtm/Imagefuc2/weaponRedState").gameObject;

        versionText.text = FunctionSwitch.VERSION;

        // Holds a single hand-guide object; showHand001 and setShowHand only ever use index 0.
        m_handObj = new GameObject[1];
        m_handObj[0] = transform.Find("SelectMode/Mode/SceneButton/modeHand").gameObject;

        // In the Windows editor the money activity is forced on and saved, so it can be tested
        // without the usual switch.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            MoneyActivityChange.m_isOpenMoney = 1;
            MoneyActivitySave.SaveAll();
            BuyCallBackManager.m_isOpenMoneyActivity = true;
        }
    }
    #endregion

   #region Start
    void zStart()
    {
        // Owning the VIP purchase marks VIP as bought and hides its red dot before ChangeVipImage
        // swaps the VIP art.
        if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre))
        {
            VipManage.GetInstance().SetIsBuyVip(true);
            m_vipRedPoint.gameObject.SetActive(false);
        }

        if (SaveManager.Instance.IsAttToday())
        {
            m_presentAttendPoint.gameObject.SetActive(false);
        }
        else
        {
            m_presentAttendPoint.gameObject.SetActive(true);
        }

        ChangeVipImage();

        // The GlobalData exit flags choose which screen to open when the menu returns from
        // elsewhere; the weapon and shop flags are reset after use.
        if (GlobalData.m_exitToEquip)
        {
            MainFunc.gotoEquip();
        }

        if (GlobalData.m_exitToWeapon)
        {
            // Opens the weapon screen on the weapon held in the first P_weaponData slot.
            int weaponID = (int)PlayerDataManager.GetInstance().P_weaponData[0].m_weaponID;
            MainFunc.gotoWeapon(weaponID);
            GlobalData.m_exitToWeapon = false;
        }

        if (GlobalData.m_exitToShop)
        {
            MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
            // If either of the two yellow-weapon kinds is not owned, the gift popup at visible
            // slot 2 opens as well; ShowPresent needs haveArr already filled by
            // RefreshPresentButtons.
            if (!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowAK47)
            || !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowM82A1))
            {
                ShowPresent(2);
            }
            GlobalData.m_exitToShop = false;
        }

        CheckEquip();

        //设置第一次登录时弹出的面板
        if (GlobalData.FirstLogin)
        {
            // The sign-in center opens automatically only once level 16 of mode group 1 is
            // unlocked.
            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(16))
            {
                OpenNewSignInCenter();
            }
            GlobalData.FirstLogin = false;

            m_actTipGo.SetActive(true);

            if (!GlobalData.IsNewPlayer)
            {
                PushManager.Instance.PushPoint("enterPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());

                if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(16))
                {
                    // Convert.ToInt32 of DayOfWeek gives 0 for Sunday through 6 for Saturday, so
                    // activity 10 is offered on Mondays and activity 9 on Friday, Saturday and
                    // Sunday; on other days no activity opens.
                    int week = Convert.ToInt32(DateTime.Now.DayOfWeek);
                    switch (week)
                    {
                        case 1:
                            // The activity center opens and selects the item only when the
                            // activity's task check passes.
                            if (UDActMgr.CheckActTask(10, UDActMgr.GetActByMode(10)))
                            {
                                OpenActCenter();
                                vp_GlobalEvent<int>.Send(EventName.CHOOSEACTITEM, 10);
                            }
                            break;
                        case 0:
                        case 5:
                        case 6:
                            if (UDActMgr.CheckActTask(9, UDActMgr.GetActByMode(9)))
                            {
                                OpenActCenter();
                                vp_GlobalEvent<int>.Send(EventName.CHOOSEACTITEM, 9);
                            }
                            break;
                    }
                }
            }
        }

        // When the saved last version differs from the current one for a returning player, turn
        // data is cleared and the new version saved; CheckVersionUpdate uses the same test, so
        // whichever runs first stops the other from clearing twice.
        if (GlobalData.Lastversion != FunctionSwitch.VERSION && !GlobalData.IsNewPlayer)
        {
            TryClearTurnData();
            GlobalData.Lastversion = FunctionSwitch.VERSION;
        }

        CheckBaseUpgrade();

        SwitchRoleIcon();
    }
    #endregion


    #region OnEnable
    void zOnEnable()
    {
        // Each handler registered here is unregistered in zOnDisable, so enabling the menu again
        // does not register it twice.
        vp_GlobalEvent<int>.Send(EventName.CHANGEUIPLAYERSTATEBYID, 0);

        vp_GlobalEvent.Register(EventName.CHECK_VERSION_UPDATE, CheckVersionUpdate);
        vp_TargetEvent.Register(this.transform, EventName.CLOSE_QQ, CloseQQButton);
        vp_TargetEvent.Register(this.transform, EventName.LOAD_DRONE, LoadDroneModel);
        vp_TargetEvent.Register(this.transform, EventName.CLOSE_MAIN_DRONE, CloseDrone3Button);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);
        //监听菜单更改
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshPresentButtons);
        vp_GlobalEvent.Register(EventName.CLOSE_XUANWU, RefreshXuanWuButton);

        m_panelInfo.SetActive(false);
        m_btnValentine.gameObject.SetActive(false);
        // Each activity button is shown only when its open flag is set; the QQ entry also needs
        // the exchange to be unused, and the ten-star button shows only while fewer than one of
        // gun 1112 is owned.
        m_turnActButton.gameObject.SetActive(GlobalData.TurnActOpen);
        m_qqButton.gameObject.SetActive(GlobalData.QqActOpen && !SaveManager.Instance.IsQQExchanged());
        m_AdvantureDrawButton.gameObject.SetActive(GlobalData.ActTimeDic[GameDefine.PHONE_CHANNEL.P_AdDraw].m_isOpen);
        m_tenStarButton.gameObject.SetActive(GunDataManager.Instance.GetSameGun(1112) < 1);

        RefreshXuanWuButton();

        // AddListener adds another listener on every enable, and zOnDisable clears all of them
        // with RemoveAllListeners, including the anonymous new-player gift lambda, which cannot be
        // removed by reference.
        m_CheapGiftButton.onClick.AddListener(ShowCheapGift);
        newYearButton.onClick.AddListener(ShowFQGift);
        gunGodButton.onClick.AddListener(ShowLQGift);
        cheapButton.onClick.AddListener(GotoShopCheap);

        turnTableButton.onClick.AddListener(ShowTurnCanvas);
        m_droneButton.onClick.AddListener(ShowDroneCanvas);
        m_CatDogBigFight.onClick.AddListener(ShowCatDog);

        m_ActivityManageButton.onClick.AddListener(ShowActivityManage);
        m_AdvantureDrawButton.onClick.AddListener(ShowAdvantureDraw);

        m_turnActButton.onClick.AddListener(ShowTurnActCanvas);
        m_qqButton.onClick.AddListener(ShowQQ);

        m_tenStarButton.onClick.AddListener(BuyTenStar);

        signInCenterButton.onClick.AddListener(OpenNewSignInCenter);
        m_newPlayerGiftButton.onClick.AddListener(() => { m_newPlayerGiftGo.SetActive(true); });
        m_characterSwitchButton.onClick.AddListener(ShowCharacterBuy);
        m_btnValentine.onClick.AddListener(OpenValentineActive);

        m_xuanWuButton.onClick.AddListener(ShowXuanWuBoard);
        // When the collection activity is open, its icon comes from the main_icon column of the
        // row for the saved collect drop id; the listener is added only in this branch, while
        // zOnDisable clears it either way.
        if (GlobalData.CollectActOpen)
        {
            m_collectionActButton.gameObject.SetActive(true);
            Image actIcon = m_collectionActButton.transform.Find("CollectionActivity").GetComponent<Image>();
            int collectDropID=SaveManager.Instance.GetCollectDropID();
            string id=collectDropID.ToString();
            string iconName = active_collect_local.Instance().getById(id, "main_icon");

            actIcon.sprite = IconManager.Instance.GetSpriteByImgName(iconName);
            m_collectionActButton.onClick.AddListener(ShowCollectionActivity);
        }
        else
        {
            m_collectionActButton.gameObject.SetActive(false);
        }

        // The Valentine button stays hidden until the time request in LoadValuentineConfig answers
        // and SignIn shows it for an active date.
        LoadValuentineConfig();

        AttendMonthHand();
        //围绕第一个主菜单按钮旋转的手
        showHand001();

        RefreshPresentButtons();
        CheckWeapon();

        //打开活动
        UDActMgr.Instance.OpenAct();
        UDActMgr.Instance.InitTaskState();
        UDActMgr.Instance.RefreshTaskState();

        // The activity tip is turned on if any open activity passes its task check; nothing here
        // turns it off, so a tip set earlier, for example by first login, stays visible.
        if (UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0)
        {
            for (int i = 0; i < UDActMgr.Instance.m_openActList.Count; i++)
            {
                if (UDActMgr.CheckActTask(UDActMgr.Instance.m_openActList[i].m_mode, UDActMgr.Instance.m_openActList[i]))
                {
                    m_actTipGo.SetActive(true);
                }
            }
        }
        else if (GlobalData.FirstLogin)
        {
            m_actTipGo.SetActive(true);
        }

        // Server address and UID labels appear only in the editor or in debug builds; the UID
        // label is also skipped while the UID is 0.
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Debug.isDebugBuild)
        {
            m_serverText.gameObject.SetActive(true);
            m_serverText.text = "IP: " + ServerAdress.AllAddress;
            if (SaveManager.Instance.GetUID() != 0)
            {
                m_uidText.gameObject.SetActive(true);
                m_uidText.text = "UID: " + SaveManager.Instance.GetUID();
            }
        }
        else
        {
            m_serverText.gameObject.SetActive(false);
            m_uidText.gameObject.SetActive(false);
        }

        // Loads the drone model on every enable; LoadDroneModel destroys any earlier instance
        // first, so only one exists under the drone button.
        LoadDroneModel();
    }
    #endregion


    #region OnDisable
    void zOnDisable()
    {
        // Mirrors zOnEnable: the same enable-scoped events are unregistered here, and the
        // listeners it added are cleared.
        vp_GlobalEvent.Unregister(EventName.CHECK_VERSION_UPDATE, CheckVersionUpdate);
        vp_TargetEvent.Unregister(this.transform, EventName.CLOSE_QQ, CloseQQButton);
        vp_TargetEvent.Unregister(this.transform, EventName.LOAD_DRONE, LoadDroneModel);
        vp_TargetEvent.Unregister(this.transform, EventName.CLOSE_MAIN_DRONE, CloseDrone3Button);
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshPresentButtons);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent.Unregister(EventName.CLOSE_XUANWU, RefreshXuanWuButton);

        m_CheapGiftButton.onClick.RemoveAllListeners();
        newYearButton.onClick.RemoveAllListeners();
        cheapButton.onClick.RemoveAllListeners();
        gunGodButton.onClick.RemoveAllListeners();

        turnTableButton.onClick.RemoveAllListeners();
        m_collectionActButton.onClick.RemoveAllListeners();
        signInCenterButton.onClick.RemoveAllListeners();
        m_characterSwitchButton.onClick.RemoveAllListeners();
        m_newPlayerGiftButton.onClick.RemoveAllListeners();
        m_droneButton.onClick.RemoveAllListeners();

        m_qqButton.onClick.RemoveAllListeners();

        m_btnValentine.onClick.RemoveAllListeners();

        m_turnActButton.onClick.RemoveAllListeners();

        m_tenStarButton.onClick.RemoveAllListeners();

        m_CatDogBigFight.onClick.RemoveAllListeners();
        m_ActivityManageButton.onClick.RemoveAllListeners();
        m_AdvantureDrawButton.onClick.RemoveAllListeners();

        m_xuanWuButton.onClick.RemoveAllListeners();
    }
    #endregion


    #region OnDestroy
    void zOnDestroy()
    {
        // Releases the four events registered in zAwake; they stay registered while the menu is
        // only disabled.
        vp_GlobalEvent<bool>.Unregister(EventName.UPDATE_BACK_HAND, setBackHand);
        vp_GlobalEvent<int>.Unregister(EventName.CHANGEBUTTONTOBACK, changeButtonBack);
        vp_GlobalEvent<bool>.Unregister(EventName.SET_HAND, setShowHand);
        vp_GlobalEvent.Unregister(EventName.ATTENDMONTHDAY, AttendMonthHand);
    }
    #endregion

    //更多游戏
    public void MoreGame()
    {
        SdkManager.GetInstance().MoreGame();
    }
    public void GoSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(true);
    }

    public void BackTitle()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
    }

    public void BackSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(true);
        m_helpObject.SetActive(false);
        m_aboutObject.SetActive(false);
        m_updateInfoObject.SetActive(false);
    }

    public void BackUpdateInfo()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_updateInfoObject.SetActive(false);
    }

    /// <summary>
    /// In debug mode, opening help also wipes all saved data through ClearAllData before the help
    /// panel shows.
    /// </summary>
    public void GoHelp()
    {
        if (FunctionSwitch.m_isDebug)
        {
            SaveManager.Instance.ClearAllData();
        }
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        m_helpObject.SetActive(true);
    }

    public void GoAbout()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        m_aboutObject.SetActive(true);
    }

    public void GoCdKey()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        // Creates a new instance of the CD-key board from Resources on each call; nothing here
        // keeps or reuses a reference to it.
        Instantiate(Resources.Load("common/CdKeyBoard"));
    }

    #region MainUiControl

    public void setBackHand(bool isShow)
    {
        m_backHand.SetActive(isShow);
    }

    //第一级菜单的手势引导
    public void showHand001()
    {
        // isShowHand can reset the one-shot ShowHand.m_handbool flag, so each call may change what
        // the next call returns.
        m_handObj[0].SetActive(isShowHand());
    }

    public void setShowHand(bool isShow)
    {
        // A request to show the hand is ignored when isShowHand says no, while a request to hide
        // always goes through; because isShowHand is called here, this can consume the guide's
        // one-shot flag.
        if (!isShowHand())
        {
            if (isShow)
            {
                return;
            }
        }
        m_handObj[0].SetActive(isShow);
    }

    public static bool isShowHand()
    {
        // While a guide runs, the hand shows once per set of ShowHand.m_handbool, since the flag
        // is cleared when read; otherwise it does not show.
        if (GuideSystem.Instance().isGuideIng())
        {
            if (ShowHand.m_handbool)
            {
                ShowHand.m_handbool = false;
                return true;
            }
            return false;
        }
        if (!FunctionSwitch.m_isGuide)
        {
            return false;
        }
        int maxLevel = SaveManager.Instance.GetMaxLevel();
        // Max levels 15 and 20 always show the hand, even above the guide_finger limit from row 0
        // of initial_info; for example, with a limit of 10, level 15 shows it and level 12 does
        // not.
        if (maxLevel == 15 || maxLevel == 20)
        {
            return true;
        }
        if (maxLevel > initial_info.Instance().getFloat(0, "guide_finger"))
        {
            return false;
        }
        // The current guide step's specialType is read from guide_manager; type 21 suppresses the
        // hand.
        int specialType = guide_manager.Instance().getIntById(GuideSystem.Instance().getStep().ToString(), "specialType");
        if (specialType == 21)
        {
            return false;
        }
        return true;
    }

    private void changeButtonBack(int para1)
    {
        int page1 = para1;
        // Value 0 switches to the alternate back sprite; value 1 restores the default sprite and
        // resets the position animation and the layout; other values are ignored.
        switch (page1)
        {
            case 0:
                m_btnBack.image.sprite = m_sprite[4];
                m_btnBack.image.SetNativeSize();
                break;
            case 1:
                m_btnBack.image.sprite = m_sprite[5];
                m_btnBack.image.SetNativeSize();

                m_animPos.Reset();
                UIReset();
                break;
        }
    }

    #endregion

    #region getTime

    public void getTime()
    {
        // Builds a BestHTTP POST with a 3-second connect timeout and a 1-second total timeout; the
        // reply arrives in GetNetTime.
        request = HttpUtility.Instance.GetTimeHttp();
        request.MethodType = HTTPMethods.Post;
        request.ConnectTimeout = TimeSpan.FromSeconds(3);
        request.Timeout = TimeSpan.FromSeconds(1);
        request.Callback = GetNetTime;
        request.Send();
    }

    public void GetNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        // A null response, for example after a timeout or failed request, leaves the sign-in state
        // unchanged.
        if (response != null)
        {
            SignInManager.setSignState(response);
        }
    }

    #endregion

    private void ShowNotice()
    {
        // When the guide does not allow the activity screen, the first-login flag is cleared
        // instead, so the screen is not offered again this session.
        if (!GuideManager.Instance().isShowActivity())
        {
            GlobalData.FirstLogin = false;
            return;
        }

        MainFunc.m_activityMenu.gameObject.SetActive(true);
    }

    /// <summary>
    /// 当在Main界面点击返回按钮时的操作控制
    /// </summary>
    private void control()
    {
        // Back presses are handled only while the main menu is the current menu. Priority is the
        // player detail panel, then the character-buy panel (which also leaves the equip model
        // view), and otherwise the settings panel opens.
        if (MainFunc.m_currentMenu != MainFunc.m_mainMenu)
        {
            return;
        }

        if (m_panelInfo.activeSelf)
        {
            UIReset();
            m_animPos.ResetWeaponAnim();
            m_animPos.RestButtomAnim();
        }
        else if (m_characterBuyPanel.gameObject.activeSelf)
        {
            vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
            UIReset();
            m_animPos.ResetWeaponAnim();
            m_animPos.RestButtomAnim();
        }
        else
        {
            GoSetting();
        }
    }

    /// <summary>
    /// UI复位
    /// </summary>
    void UIReset()
    {
        // 如果先切到装备界面，然后返回切角色界面，不复位
        if (SaveManager.Instance.LoadRole() != (int)m_characterBuyPanel.m_curShowID )
        {
            // Sending the saved role with true switches the displayed character back when the buy
            // panel was left on a different hero.
            vp_GlobalEvent<int, bool>.Send(EventName.CHANG_CHARACTER, SaveManager.Instance.LoadRole(), true);
        }
        SwitchRoleIcon();

        vp_GlobalEvent<int>.Send(EventName.CHANGEUIPLAYERSTATEBYID, 0);
        m_panelInfo.SetActive(false);
        m_characterBuyPanel.gameObject.SetActive(false);
        m_UIPlayerButton.interactable = false;
        DetailButtonObject.SetActive(true);
        m_characterSwitchButton.gameObject.SetActive(true);
        m_ActivityManageButton.gameObject.SetActive(true);
        m_ActivityManageButton.gameObject.SetActive(true);
        (m_droneButton.transform as RectTransform).anchoredPosition = new Vector2(-258, -166);
        m_droneButton.gameObject.SetActive(true);
        m_PanelBtm.SetActive(true);
        m_btnBack.image.sprite = m_sprite[5];
        m_btnBack.image.SetNativeSize();
    }
    //显示每日签到领礼活动红点
    private void AttendMonthHand()
    {
        // The attendance red dot shows only when the player has not attended today; this also
        // handles the ATTENDMONTHDAY event.
        if (SaveManager.Instance.IsAttToday())
        {
            m_presentAttendPoint.gameObject.SetActive(false);
        }
        else
        {
            m_presentAttendPoint.gameObject.SetActive(true);
        }
    }

    private void OnShowPlayerDetail()
    {
        m_panelInfo.SetActive(true);

        RectTransform temp = m_panelInfo.transform as RectTransform;
        // Places the panel one panel-width to the right, then DOTween slides it to the zero anchor
        // over 0.33 seconds.
        temp.anchoredPosition3D = new Vector3(temp.sizeDelta.x, temp.anchoredPosition3D.y, temp.anchoredPosition3D.z);
        temp.DOAnchorPos3D(Vector3.zero, 0.33f);
        PlayerDetail playerDetail = m_panelInfo.GetComponent<PlayerDetail>();
        if (playerDetail != null)
        {
            playerDetail.UpdateUI();
        }

        m_PanelBtm.SetActive(false);
        // The player button is interactable only while a detail or buy view is open; UIReset sets
        // it back to false.
        m_UIPlayerButton.interactable = true;
    }
    //查看明细按钮
    public void ShowPlayerDetail()
    {
        // Weapon and player state are refreshed and player data rebuilt before the detail panel
        // appears. The panel itself opens in OnShowPlayerDetail, the callback of the bottom-bar
        // animation.
        vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        vp_GlobalEvent.Send("ChangeUIPlayerState");
        PlayerDataManager.GetInstance().initPlayerData();

        DetailButtonObject.SetActive(false);
        m_characterSwitchButton.gameObject.SetActive(false);
        m_animPos.PlayWeaponAnim();
        m_animPos.PlayButtomAnim(OnShowPlayerDetail);
        m_btnBack.image.sprite = m_sprite[4];
        m_btnBack.image.SetNativeSize();
        (m_droneButton.transform as RectTransform).anchoredPosition = new Vector2(-420, -166);
    }
    //切换帝国会员贴图
    public void ChangeVipImage()
    {
        // Only the bought state is handled: it switches to sprite 3, hides the normal effect and
        // shows the gold one. Nothing here sets the non-VIP look back.
        if (VipManage.GetInstance().GetIsBuyVip())
        {
            m_vipObject.transform.Find("Image").GetComponent<Image>().sprite = m_sprite[3];
            m_vipObject.transform.Find("Image").GetComponent<Image>().SetNativeSize();
            m_vipEffect.SetActive(false);
            if (!m_vipGoldEffect.activeSelf)
            {
                m_vipGoldEffect.SetActive(true);
            }
            m_vipRedPoint.gameObject.SetActive(false);
        }
    }
    //检查优惠礼包购买情况并显示对应按钮
    public void RefreshPresentButtons()
    {
        ChangeVipImage();
        RefreshRedPoint();
        // haveArr is rebuilt on every call. Slot 1 counts as owned only when both e_TJPre and
        // e_JJPre are owned, and slot 3 is never set, so it stays false.
        haveArr = new bool[4];
        haveArr[0] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_NewBiePre);
        haveArr[1] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_TJPre) && BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_JJPre);
        haveArr[2] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_BestPre);
        bool cheapTag = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_CheapGift);

        // Gift buttons hide once their kind is bought, while cheapButton follows the SDK's
        // isShowCheap flag.
        m_CheapGiftButton.gameObject.SetActive(!cheapTag);
        newYearButton.gameObject.SetActive(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_FQGift));
        gunGodButton.gameObject.SetActive(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_LQGift));
        cheapButton.gameObject.SetActive(SdkManager.GetInstance().isShowCheap);
        CheckEquip();
        CheckWeapon();
        CheckBaseUpgrade();

        if (UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0)
        {
            for (int i = 0; i < UDActMgr.Instance.m_openActList.Count; i++)
            {
                if (UDActMgr.CheckActTask(UDActMgr.Instance.m_openActList[i].m_mode, UDActMgr.Instance.m_openActList[i]))
                {
                    m_actTipGo.SetActive(true);
                }
            }
        }
    }

    private void RefreshRedPoint()
    {
        // The mission red dot shows if any mission of the e_null type is complete but not yet
        // collected.
        if (MissionManager.Instance.IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType.e_null))
        {
            m_redPoint.SetActive(true);
        }
        else
        {
            m_redPoint.SetActive(false);
        }
    }

    //打开VIP面板
    public void BuyVip()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip, true);
    }
    //普通活动面板
    public void OpenActCenter()
    {
        AudioMusicManager.PlayEffectByID("UI_button");

        if (m_actTipGo != null)
        {
            m_actTipGo.SetActive(false);
        }
        // The activity menu is created on first use through MainSceneControl and then only
        // reactivated.
        if (MainFunc.m_activityMenu == null)
        {
            MainFunc.m_activityMenu = MainSceneControl.Instance.InstantiateActivity();
        }
        else
        {
            MainFunc.m_activityMenu.SetActive(true);
        }
    }
    //礼包界面
    public void ShowPresent(int preId)
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        int index = 0;  //保持onclicklistener在初始化时每个按钮的index都是正确的 
        // preId counts only gift slots the player does not own. Example: haveArr = {true, false,
        // false, false} and preId 0 skips owned slot 0 and opens the e_OldMan popup for slot 1.
        // Slot 3 matches the default case and opens nothing.
        for (int i = 0; i < 4; i++)
        {
            if (!haveArr[i])
            {
                if (index == preId)
                {
                    switch (i)
                    {
                        case 0:
                            //首冲礼包
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewBie, true);
                            break;
                        case 1:
                            //超值礼盒
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_OldMan, true);
                            break;
                        case 2:
                            //至尊礼包
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BestGod, true);
                            break;
                        default:
                            break;
                    }
                    // Stops at the first matching slot, so only one popup opens.
                    break;
                }
                else
                {
                    index++;
                }
            }
        }
    }
    //新春礼包界面
    private void ShowFQGift()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FQGift, true);
    }
    //枪神礼包界面
    private void ShowLQGift()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_LQGift, true);
    }
    //转盘活动界面
    private void ShowTurnCanvas()
    {
        MainFunc.GotoTurn();
    }
    //便宜好礼界面
    public void ShowCheapGift()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CheapGift, true);
    }
    //初始化在线领奖状态
    public void OnlineInit()
    {
        m_onlineTipGo.SetActive(false);
        m_timeValue = 0;
        // A state of 2 in OnlineStates marks a claimable reward: the tip shows and the timer text
        // changes to the claimable label.
        for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; i++)
        {
            if (SaveManager.Instance.OnlineStates[i] == 2)
            {
                m_onlineTipGo.SetActive(true);
                m_onlineTimeText.text = "可领取";
                break;
            }
        }
    }
    //在线领奖界面
    public void GotoOnlineInfo()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_onlineGo.SetActive(true);
    }
    public void UpdateTime()
    {
        // Accumulates frame time and does the update only once per m_intervalTime, then starts
        // counting from zero again.
        m_beginTime += Time.deltaTime;
        if (m_beginTime > m_intervalTime)
        {
            m_beginTime = 0;
            //没有可领取的标记后更新显示时间
            if (!m_onlineTipGo.activeSelf)
            {
                bool f = false;
                for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; i++)
                {
                    // The scan goes in order: it stops at the first claimable entry (2) or the
                    // first counting entry (1). For a counting entry, the remaining time is that
                    // slot's condition minus the saved online time.
                    if (SaveManager.Instance.OnlineStates[i] == 2)
                    {
                        return;
                    }
                    if (SaveManager.Instance.OnlineStates[i] == 1)
                    {
                        f = true;
                        m_timeValue = SaveManager.Instance.m_onlineCondition[i] - SaveManager.Instance.OnlineTime;
                        // Formats as minutes:seconds with two digits each; for example, 125
                        // remaining gives "02:05".
                        m_onlineTimeText.text = string.Format("{0}:{1}", ((int)(m_timeValue / 60)).ToString("00"), (m_timeValue % 60).ToString("00"));
                        return;
                    }
                }
                if (!f)
                {
                    m_timeGo.SetActive(false);
                }
            }
            else
            {
                return;
            }
        }
    }
    //装备可合成检测
    public void CheckEquip()
    {
        if (EquipDataManager.Instance.EquipCanUpgrade())
        {
            m_equipRed.SetActive(true);
        }
        else
        {
            m_equipRed.SetActive(false);
        }
    }
    //武器可升级检测
    public void CheckWeapon()
    {
        // The red dot is cleared first and set again if any of the WEAPON_TYPE_NUM weapon types
        // can upgrade.
        m_weaponRed.SetActive(false);
        for (int i = 0; i < WeaponDataManager.WEAPON_TYPE_NUM; i++)
        {
            if (WeaponDataManager.instance.IsWeaponTypeUp(i))
            {
                m_weaponRed.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 劳动者法案的界面
    /// </summary>
    private void ShowLabourDayContent()
    {
    }
    //便宜档礼包按钮
    private void GotoShopCheap()
    {
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodCheap);
    }

    public void CheckBaseUpgrade()
    {
        // The base-upgrade icon shows only when the saved notice value is exactly 1.
        m_baseUpgradeIcon.SetActive(SaveManager.Instance.GetNotice() == 1);
    }

    public void OpenNewSignInCenter()
    {
        // The sign-in center is loaded from Resources once and kept in signInGo; later calls only
        // reactivate it.
        if (signInGo == null)
        {
            UnityEngine.Object obj = Resources.Load("PreLoadUI/SignInCenter");
            signInGo = Instantiate(obj) as GameObject;
            signInGo.transform.localScale = Vector3.one;
        }
        if (!signInGo.activeInHierarchy)
        {
            signInGo.SetActive(true);
        }
    }
    //尝试清理转盘数据
    private void TryClearTurnData()
    {
        // lastMaxId becomes the id of the last lucky_reset row whose version equals the saved last
        // version. If no row matches, it stays int.MaxValue and nothing is cleared.
        int lastMaxId = int.MaxValue;
        for (int i = 0; i < lucky_reset.Instance().num(); i++)
        {
            string str = lucky_reset.Instance().get(i, "version");
            if (str.Equals(GlobalData.Lastversion))
            {
                lastMaxId = lucky_reset.Instance().getInt(i, "id");
            }
        }

        for (int i = 0; i < lucky_reset.Instance().num(); i++)
        {
            int id = lucky_reset.Instance().getInt(i, "id");

            // Each row with an id above the last version's row applies its flags. Example: ids 1,
            // 2 and 3, with the old version on id 1, apply rows 2 and 3. A cleargold flag resets
            // luck value 2, a cleardiamond flag resets luck value 1, and a clearsign flag clears
            // the sign-in date.
            if (lastMaxId < id)
            {
                int clearGold = lucky_reset.Instance().getInt(i, "cleargold");
                int clearDiamond = lucky_reset.Instance().getInt(i, "cleardiamond");
                int clearSign = lucky_reset.Instance().getInt(i, "clearsign");
                if (clearGold == 1)
                {
                    SaveManager.Instance.ResetLuckValue(2);
                }
                if (clearDiamond == 1)
                {
                    SaveManager.Instance.ResetLuckValue(1);
                }
                if (clearSign == 1)
                {
                    SaveManager.Instance.ClearSignInDate();
                }
            }
        }
    }

    private void CheckVersionUpdate()
    {
        if (GlobalData.Lastversion != FunctionSwitch.VERSION && !GlobalData.IsNewPlayer)
        {
            TryClearTurnData();
            GlobalData.Lastversion = FunctionSwitch.VERSION;
            // The literal "-1" in the Description column means there is no announcement for this
            // version. Otherwise each '&' becomes a line break and the update panel opens.
            if (announcement.Instance().getById(FunctionSwitch.VERSION, "Description") != "-1")
            {
                m_updateInfoText.text = announcement.Instance().getById(FunctionSwitch.VERSION, "Description").Replace('&', '\n');
                m_updateInfoObject.SetActive(true);
            }
        }
    }

    public void ShowCharacterBuy()
    {
        // Starts the buy panel on the last hero in the owned list and shows that character, so the
        // list must contain at least one hero.
        m_characterBuyPanel.m_curIndex = HeroData.GetHeroPossessionList().Count-1;
        m_characterBuyPanel.m_curShowID = HeroData.GetHeroPossessionList()[m_characterBuyPanel.m_curIndex].Id;
        vp_GlobalEvent<int, bool>.Send(EventName.CHANG_CHARACTER, m_characterBuyPanel.m_curShowID, true);
        m_characterSwitchButton.gameObject.SetActive(false);
        m_ActivityManageButton.gameObject.SetActive(false);
        m_droneButton.gameObject.SetActive(false);
        m_animPos.PlayWeaponAnim();
        m_animPos.PlayButtomAnim(OnShowCharacterBuy);
        m_btnBack.image.sprite = m_sprite[4];
        m_btnBack.image.SetNativeSize();
    }

    private void OnShowCharacterBuy()
    {
        m_characterBuyPanel.gameObject.SetActive(true);
        m_characterBuyPanel.RefreshCharacterInfo();

        //动画
        RectTransform temp = m_panelInfo.transform as RectTransform;
        // Uses the same slide-in as the player detail view: it starts one width to the right and
        // moves to zero in 0.33 seconds.
        temp.anchoredPosition3D = new Vector3(temp.sizeDelta.x, temp.anchoredPosition3D.y, temp.anchoredPosition3D.z);
        temp.DOAnchorPos3D(Vector3.zero, 0.33f);

        m_PanelBtm.SetActive(false);
        m_UIPlayerButton.interactable = true;
        vp_GlobalEvent.Send(EventName.GOTOEQUIPUIMODEL);
    }
    //根据当前角色ID显示对应角色图标
    private void SwitchRoleIcon()
    {
        string iconName = HeroData.GetHeroIcon(SaveManager.Instance.LoadRole());
        m_characterIcon.sprite = IconManager.Instance.GetSpriteByImgName(iconName);

        // Exactly one of the three character effects is shown when the saved role is 301, 302 or
        // 303; any other role shows none of them.
        m_ef_wolf.SetActive(SaveManager.Instance.LoadRole() == 301);
        m_ef_bladeGirl.SetActive(SaveManager.Instance.LoadRole() == 302);
        m_ef_yueGirl.SetActive(SaveManager.Instance.LoadRole() == 303);
        m_characterIcon.SetNativeSize();
    }

    private void ShowDroneCanvas()
    {
        MainFunc.GotoDrone();
        // Tells the guide system that the drone button was clicked, so a guide step waiting on
        // this button can advance.
        vp_GlobalEvent<string,string>.Send("GuideSystemEventName","ClickButton", "DroneButton");
    }

    private void LoadDroneModel()
    {
        // Destroys any previous drone instance first, so reloads, for example from the LOAD_DRONE
        // event, do not stack models.
        if (m_drone != null)
        {
            Destroy(m_drone);
            m_drone = null;
        }

        string droneId;
        // A saved drone id of 0 means none is chosen, so drone 101 is shown by default.
        if (SaveManager.Instance.CurDrone() != 0)
            droneId = SaveManager.Instance.CurDrone().ToString();
        else
            droneId = 101.ToString();

        // The prefab name comes from the uac_prefab column for the drone id and is loaded from
        // actor/player. If the load fails, only a log line is written and the button shows no
        // model.
        string modelName = uac.Instance().getById(droneId, "uac_prefab");
        GameObject obj = Resources.Load("actor/player/" + modelName) as GameObject;
        if (obj != null)
        {
            m_drone = Instantiate(obj) as GameObject;
            m_drone.transform.SetParent(m_droneButton.transform);
            // Local position, rotation and a scale of 250 place the 3D model inside the UI
            // button's space under its parent.
            m_drone.transform.localPosition = new Vector3(-72, 0, 1000);
            m_drone.transform.localEulerAngles = new Vector3(25, 205, 6);
            m_drone.transform.localScale = new Vector3(250, 250, 250);
        }
        else
        {
            Debug.Log("Obj is null !");
        }
    }

    private void ShowCollectionActivity()
    {
        DataReportManager.instance.RecordButton("糖果计划");

        // The reply arrives in OnGetCollectionConfig, which chooses between the popup and a status
        // dialog.
        NetUtil.Instance.GetActivityState(OnGetCollectionConfig, 1, 2, true);
    }

    private void OnGetCollectionConfig(uint _cmd, byte[] _content)
    {
        GetActiveInfoRes res = Network.PackCodec.Deserialize<GetActiveInfoRes>(_content);

        if (res != null && res.status == 0)
        {
            // State 1 means the activity is open, 2 or 3 means not yet open, and 4 means ended;
            // any other state does nothing. Editor and debug builds skip the requirement that
            // level 10 of mode group 1 be unlocked.
            if (res.collect_info.state == 1)
            {
                CollectionManager.Instance.NewActJudge(res);
                GlobalData.CollectActOpen = true;
                if (Application.platform == RuntimePlatform.WindowsEditor ||
                        Application.platform == RuntimePlatform.OSXEditor||
                    Debug.isDebugBuild)
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CollectionActivity, true);
                    CollectionManager.Instance.CollectActivityInfo = res.collect_info;
                    vp_GlobalEvent<CollectActiveInfo> .Send(EventName.REFRESH_COLLECTION_ACT, res.collect_info);
                }
                else if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(10))
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CollectionActivity, true);
                    CollectionManager.Instance.CollectActivityInfo = res.collect_info;
                    vp_GlobalEvent<CollectActiveInfo>.Send(EventName.REFRESH_COLLECTION_ACT, res.collect_info);
                }
                else
                {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "通关第二章开启", false);
                }
            }
            else if(res.collect_info.state == 2 || res.collect_info.state == 3)
            {
                GlobalData.CollectActOpen = false;
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动未开启", false);
            }
            else if(res.collect_info.state == 4)
            {
                GlobalData.CollectActOpen = false;
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已经结束", false);
            }

        }
        else
        {
            // A null reply or a nonzero status shows the network-error dialog.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常", false);
        }
    }

    private void ShowTurnActCanvas()
    {
        DataReportManager.instance.RecordButton("转盘抽奖活动");
        NetUtil.Instance.GetActivityState(OnGetTurnActConfig, 2, 2, true);
    }

    private void OnGetTurnActConfig(uint _cmd, byte[] _content)
    {
        GetActiveInfoRes res = Network.PackCodec.Deserialize<GetActiveInfoRes>(_content);

        if (res != null && res.status == 0)
        {
            if (res.turntable_info.state == 1)
            {
                UDAct updateAct = new UDAct();
                updateAct.m_status = res.turntable_info.state;
                // The start and end timestamps are converted to dates formatted as yyyy/MM/dd for
                // the shared TURN_ACT record.
                updateAct.m_beginTime = HttpUtility.StrToDateTime(res.turntable_info.start_time_stamp.ToString()).ToString("yyyy/MM/dd");
                updateAct.m_endTime = HttpUtility.StrToDateTime(res.turntable_info.end_time_stamp.ToString()).ToString("yyyy/MM/dd");
                GameDefine.TURN_ACT = updateAct;
                // When the server reports a newer activity id, the id is saved and the count of
                // item 7002 is reset to 0, so leftovers from the previous turntable round do not
                // carry over.
                if (SaveManager.Instance.GetTurnActID() != res.newest_active_id)
                {
                    SaveManager.Instance.SaveTurnActID(res.newest_active_id);
                    ItemManager.instance.SetItemNum(7002, 0);
                }
                GlobalData.TurnActOpen = true;
                TurnActManager.Instance.TurnActivityInfo = res.turntable_info;
                MainFunc.GotoTurnAct();
                // The refresh event is sent to the turntable canvas after GotoTurnAct, and
                // DontRequireReceiver avoids an error if nothing listens.
                vp_TargetEvent<TurntableActiveInfo>.Send(MainFunc.m_turnActCanvas.transform, EventName.REFRESH_TURN_ACT, res.turntable_info, vp_TargetEventOptions.DontRequireReceiver);
            }
            else if (res.turntable_info.state == 2 || res.turntable_info.state == 3)
            {
                GlobalData.TurnActOpen = false;
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动未开启", false);
            }
            else if (res.turntable_info.state == 4)
            {
                GlobalData.TurnActOpen = false;
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "活动已经结束", false);
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常", false);
        }
    }

    private void OpenValentineActive()
    {
        ValentineMgr.Instance.ShowUI();
    }

    private void LoadValuentineConfig()
    {
        HttpUtility.Instance.HttpRequestTime(3, false, false, SignIn);
    }

    private void SignIn(System.Object obj)
    {
        // A null result, for example when the time request fails, leaves the Valentine button
        // hidden as zOnEnable set it.
        if (obj != null)
        {
            DateTime date = HttpUtility.StrToDateTime((string)obj);
            if (GameDefine.CheckActive(date))
            {
                m_btnValentine.gameObject.SetActive(true);
            }
            else
            {
                m_btnValentine.gameObject.SetActive(false);
            }
        }
    }

    private void ShowQQ()
    {
        GetQQConfig();
    }

    private void GetQQConfig()
    {
        uint cmd = 100062;
        QueryQQActiveReq req = new QueryQQActiveReq();

        HttpUtility.Instance.HttpRequest(2, false, true, cmd, req, OnGetQQConfig);
    }

    private void OnGetQQConfig(uint _cmd, byte[] _content)
    {
        QueryQQActiveRes res = Network.PackCodec.Deserialize<QueryQQActiveRes>(_content);

        if (res != null && res.status == 0)
        {
            // Only state 0 opens the board. The first server timestamp seen is stored and never
            // overwritten, and other states do nothing.
            if (res.state == 0)
            {
                GlobalData.QqActOpen = true;
                if (string.IsNullOrEmpty(SaveManager.Instance.GetQQtTime()))
                {
                    SaveManager.Instance.SaveQQTime(res.activeinfo.cur_timestamp.ToString());
                }
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_QQBoard, true);

                vp_GlobalEvent<QQActiveInfo>.Send(EventName.REFRESH_QQ, res.activeinfo);
            }

        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常", false);
        }
    }

    private void CloseQQButton()
    {
        m_qqButton.gameObject.SetActive(false);
    }

    private void CloseDrone3Button()
    {
        m_tenStarButton.gameObject.SetActive(false);
    }

    private void BuyTenStar()
    {
        PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_TenStarGift, DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT);
    }

    private void OnPayCallBack(BuyManager.EN_KindType kindID,EN_PAYSTATE state)
    {
        // Only a finished payment for the ten-star gift hides its button; other kinds or states
        // are ignored.
        if (kindID == BuyManager.EN_KindType.e_TenStarGift && state == EN_PAYSTATE.PS_FINISH)
        {
            m_tenStarButton.gameObject.SetActive(false);
        }
    }

    private void ShowCatDog()
    {
        DataReportManager.instance.RecordButton("猫狗大作战");

        uint cmd = 100072;
        CSQueryPointsReq req = new CSQueryPointsReq();
        req.machine_code = FunctionSwitch.UID;
        req.type = 1;

        HttpUtility.Instance.HttpRequest(2, false, true, cmd, req, OnGetCatDogConfig);
    }

    private void OnGetCatDogConfig(uint _cmd, byte[] _content)
    {
        CSQueryPointsRes res = Network.PackCodec.Deserialize<CSQueryPointsRes>(_content);

        if (res != null && res.status == 0)
        {
            // The local score is lowered to the server's points when it is higher, but never
            // raised.
            if (SaveManager.Instance.GetCatDogScore() > res.Points)
            {
                SaveManager.Instance.SaveCatDogScore(res.Points);
            }
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CatDogBoard, true);

        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常", false);
        }
    }

    private void ShowAdvantureDraw()
    {
        DataReportManager.instance.RecordButton("闯关抽奖活动入口按钮");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_AdventureDrawBoard, true);
    }

    private void ShowActivityManage()
    {
        DataReportManager.instance.RecordButton("点击送话费合集按钮");
        m_ActivityManage.SetActive(true);
    }

    private void ShowXuanWuBoard()
    {
        DataReportManager.instance.RecordButton("新枪抢购抽奖活动入口按钮");

        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_XuanwuBoard, true);
    }

    private void RefreshXuanWuButton()
    {
        // The Xuanwu entry shows while its channel activity is open and the draw has not been
        // used; this also runs on the CLOSE_XUANWU event.
        m_xuanWuButton.gameObject.SetActive((bool)GlobalData.ActTimeDic[GameDefine.PHONE_CHANNEL.P_XuanWu].m_isOpen && !SaveManager.Instance.IsXuanWuDrew());
    }
}
