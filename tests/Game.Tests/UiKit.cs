using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// Builds a screen's object with the children it looks up ("path" or "path:Button|Text|Image|Slider|Toggle|Grid|HGrid").
static class UiKit
{
    // The weapon screen prefab (WeaponCanvasUI) with the children it looks up, inactive until shown.
    public static GameObject WeaponCanvas(GameObject root)
    {
        const string p = "weaponInfoPanel/";
        Build(root, p + "name/typeNameText:Text", p + "name/weaponNameText:Text", p + "start/s0:Image", p + "start/s1:Image",
            p + "start/s2:Image", p + "start/s3:Image", p + "start/s4:Image", p + "startbg/b0", p + "introduce/weaponText:Text", p + "level/weaponlevelText:Text",
            p + "info/fireText:Text", p + "dress/dressButton:Button", p + "dress/dressedImage:Image", p + "upgrade/upgradeButton:Button",
            p + "upgrade/upgradeButton/redTip", p + "upgrade/upgradeButton/levelMax:Image", p + "upgrade/maxlevelImage:Image", p + "nohave/buyButton:Button",
            p + "nohave/nohaveImage:Image", p + "nohave/buyButton/diamond/numText:Text", "weaponUpgradePanel", "weaponStarPanel", "weaponSkillPanel",
            "weaponExchangePanel", p + "WeaponExchangeButton:Button", p + "WeaponExchangeButton/ExchangeNotice", p + "gotoStarButton:Button",
            p + "gotoSkillButton:Button", "ItemGetUi", p + "special/pay:Button", p + "special/sign:Image", p + "info/scrollProperty", p + "ButtonWpLeft:Button",
            p + "ButtonWpRight:Button", p + "PanelChangeWep/ImageWep1:Button", p + "PanelChangeWep/ImageWep2:Button", p + "PanelChangeWep/ImageWep3:Button",
            p + "PanelChangeWep/ImageWep4:Button", p + "PanelChangeWep/ImageWep4/ImageMachineGun:Image", p + "PanelChangeWep/ImageWep1/UpIdentify",
            p + "PanelChangeWep/ImageWep2/UpIdentify", p + "PanelChangeWep/ImageWep3/UpIdentify", p + "PanelChangeWep/ImageWep11", p + "showSkill");
        root.AddComponent<AudioSource>();
        root.SetActive(false);
        root.AddComponent<WeaponCanvasUI>();
        return root;
    }

    // The weapon exchange screen (WeaponExchangeUI) with the children it looks up: the owned gun (four stars) against
    // the exchangeable one, the exchange button and the success panel.
    public static WeaponExchangeUI WeaponExchange(GameObject root)
    {
        const string o = "ExchangePanel/OwnedWeapon/", e = "ExchangePanel/ExchangeableWeapon/";
        Build(root, o + "Name:Text", o + "FirePower:Text", o + "Level:Text", o + "WeaponImage:Image",
            e + "Name:Text", e + "FirePower:Text", e + "Level:Text", e + "WeaponImage:Image", "ExchangePanel/ExchangeButton:Button",
            "ExchangePanel/ExchangeButton/ExchangeText:Text", "SuccessPanel/Name:Text", "SuccessPanel/ExchangWeapon:Image",
            "SuccessPanel/EquipButton:Button", "SuccessPanel/CancelButton:Button", o + "Stars/a", o + "Stars/b", o + "Stars/c", o + "Stars/d");
        return root.AddComponent<WeaponExchangeUI>();
    }

    // The main menu's first weapon slot (MianWeaponSwitch), with the weapon screen prefab the menu opens from it and the
    // menu's cameras (the gun camera off).
    public static GameObject MenuWeaponSlot()
    {
        new GameObject("gun");
        WeaponCanvas(Resources.Load("PreLoadUI/WeaponCanvasMenu") as GameObject);
        MainSceneControl main = new GameObject("MainSceneControl").AddComponent<MainSceneControl>();
        main.WeaponPrefab = "WeaponCanvasMenu";
        MainFunc.m_currentMenu = new GameObject("MainCanvas");
        MainFunc.m_playerUi = new GameObject("PlayerCamera");
        MainFunc.m_gunUi = new GameObject("GunCamera");
        MainFunc.m_gunUi.SetActive(false);
        GameObject slot = new GameObject("WeaponSlot");
        slot.AddComponent<MianWeaponSwitch>().m_index = 0;
        return slot;
    }

    // The material cell prefab (EquipMaterItem) of an upgrade screen's material grid, at path under root.
    public static GameObject MaterItem(GameObject root, string path)
    {
        GameObject mater = Build(Scenes.Child(root, path), "background:Image", "foreground:Image", "count:Text", "name:Text", "effect");
        mater.AddComponent<Image>();
        mater.AddComponent<Button>();
        mater.SetActive(false);
        mater.AddComponent<EquipMaterItem>();
        return mater;
    }

    public static GameObject Build(GameObject root, params string[] children)
    {
        foreach (string spec in children)
        {
            string[] p = spec.Split(':');
            GameObject go = Scenes.Child(root, p[0]);
            switch (p.Length > 1 ? p[1] : "")
            {
                case "Button": go.AddComponent<Image>(); go.AddComponent<Button>(); break;
                case "Text": go.AddComponent<Text>(); break;
                case "Image": go.AddComponent<Image>(); break;
                case "Slider": go.AddComponent<Slider>(); break;
                case "Toggle": go.AddComponent<Toggle>(); break;
                case "Grid": go.AddComponent<GridLayoutGroup>(); break;
                case "HGrid": go.AddComponent<HorizontalLayoutGroup>(); break;
            }
        }
        return root;
    }

    public static string Text(Component screen, string path)
    {
        return screen.transform.Find(path).GetComponent<Text>().text;
    }

    public static bool Shown(Component screen, string path)
    {
        return screen.transform.Find(path).gameObject.activeSelf;
    }

    public static void Press(Component screen, string path)
    {
        screen.transform.Find(path).GetComponent<Button>().onClick.Invoke();
    }

    // The ten-reward board prefab (common/TenAwardBoard) with the children TenAwardUI finds and its reward cells
    // (a, b, c, ...).
    public static void TenAwardBoard(int cells = 1)
    {
        GameObject prefab = Resources.Load("common/TenAwardBoard") as GameObject;
        const string info = "Board/Background/info/";
        Build(prefab, info + "GetButton:Button", info + "TitleText:Text");
        for (int i = 0; i < cells; i++)
        {
            string cell = info + "Grid/" + (char)('a' + i);
            Build(prefab, cell + "/Icon:Image", cell + "/NumText:Text");
            prefab.transform.Find(cell).gameObject.AddComponent<TenAwardItem>();
        }
        prefab.AddComponent<TenAwardUI>();
    }

    // The award notice prefab (common/GetBoard) with its animated panel, text and SuccessBuyBorad.
    public static void GetBoard()
    {
        GameObject prefab = Resources.Load("common/GetBoard") as GameObject;
        Scenes.Child(prefab, "CurUi/PanelBg").AddComponent<Animation>();
        Scenes.Child(prefab, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        prefab.transform.Find("CurUi").gameObject.AddComponent<SuccessBuyBorad>();
    }

    // The PVP result board (pvp_victory's children): both teams' row template, the three award cells, the end banner,
    // the network failure retry and the division advance board; without its pvp_victory.
    public static GameObject PvpVictoryBoard(GameObject root)
    {
        const string v = "victoryBoard/";
        Build(root, v + "Enemy", v + "TeammatesAll/allnumber:Text", v + "EnemyAll/allnumber:Text",
            v + "Score:Text", v + "WithoutT:Text", v + "bg:Image", v + "determineButton:Button", v + "againButton:Button", "NetworkFailure/ShopAgain:Button",
            v + "successful", v + "failure", "EndBoard/Success", "EndBoard/Fail", v + "test:Text", "pvpAdvanced/confirmButton:Button",
            "pvpAdvanced/confirmButton/Text:Text", "pvpAdvanced/DanText/DivisionType:Image", "pvpAdvanced/DanText/DivisionLv:Image",
            "pvpAdvanced/Ico:Image", "pvpAdvanced/tag:Image", "pvpAdvanced/bg:Image", "pvpAdvanced/Reward/Group/pvpAdvanceditme");
        root.transform.Find("pvpAdvanced").gameObject.AddComponent<pvpAdvancedBoard>();
        for (int i = 1; i <= 3; i++)
        {
            Build(root, v + "AwardPanel/grid/pvpAward" + i + "/Icon:Image", v + "AwardPanel/grid/pvpAward" + i + "/Num:Text",
                v + "AwardPanel/grid/pvpAward" + i + "/Name:Text").transform.Find(v + "AwardPanel/grid/pvpAward" + i).gameObject.AddComponent<PvpVictoryItem>();
        }
        GameObject template = Scenes.Child(root, v + "Teammates/VictoryItem");
        template.SetActive(false);
        Build(template, "name:Text", "Kill:Text", "Death:Text", "integral:Text", "weaponsico:Image", "mvp", "bg1", "bg2").AddComponent<pvp_victoryItem>();
        return root;
    }

    // Frames run, a little apart, until done (the server's replies arrive between frames), at most frames of them.
    public static void StepUntil(System.Func<bool> done, int frames = 500)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step();
        }
    }

    // The PVP screen (PVP_UI) with its mode selection, its base panel (PVP_BaseUI) and its PVP panel (PVP_PvpUI) with the
    // children they find, both panels closed.
    public static PVP_UI PvpScreen()
    {
        GameObject root = Build(new GameObject("PVPCanvas"), "ModeSelectionPanel/BaseButton:Button", "ModeSelectionPanel/BaseButton/Mask",
            "ModeSelectionPanel/PvpButton:Button", "ModeSelectionPanel/PvpButton/Mask", "BasePanel");
        GameObject pvp = Build(Scenes.Child(root, "PvpPanel"), "ButtonPanel/AiButton:Button", "ButtonPanel/1V1Button:Button",
            "ButtonPanel/2V2Button:Button", "ButtonPanel/4V4Button:Button", "InfoPanel/ShopButton:Button", "InfoPanel/RewardButton:Button",
            "InfoPanel/RuleButton:Button", "InfoPanel/DebrisButton:Button", "RankPanel/RankPanelExit:Button",
            "RuleInfoPanel/Background/RuleInfoPanelClose:Button", "Matching/CancelMatch:Button", "InfoPanel/DivisionPanel/DivisionLogo:Image",
            "InfoPanel/DivisionPanel/DivisionType:Image", "InfoPanel/DivisionPanel/DivisionLv:Image", "InfoPanel/DivisionPanel/ScoreText:Text",
            "InfoPanel/NamePanel/NameText:Text", "RuleInfoPanel/ruleDesc/scrollrect/RuleInfo:Text", "RankPanel/Info/Ranking:Text",
            "RankPanel/Info/Integral:Text", "Matching/ExpectTime:Text", "Matching/WaitingTime:Text", "RankPanel/RankScroll/grid/rankingItem");
        Scenes.Child(pvp, "pvpAdvanced").SetActive(false);
        pvp.transform.Find("pvpAdvanced").gameObject.AddComponent<pvpAdvancedBoard>();
        pvp.SetActive(false);
        pvp.AddComponent<PVP_PvpUI>();
        root.transform.Find("BasePanel").gameObject.SetActive(false);
        root.transform.Find("BasePanel").gameObject.AddComponent<PVP_BaseUI>();
        return root.AddComponent<PVP_UI>();
    }

    // The base screen prefab (BaseUI, inactive until shown) with the children it finds, its upgrade effect, its log panel
    // (BaseRob, with its row prefab) and its finance panel (BaseFinance, closed) with the three sectors.
    public static BaseUI BaseScreen()
    {
        const string b = "Panel/BasePanel/", n = b + "InfoPanel/NamePanel/", d = b + "InfoPanel/DataPanel/", r = "Panel/LogPanel/ReportPanel/";
        GameObject root = Build(new GameObject("BaseCanvas"), "Panel/BasePanel:Image", n + "Name:Text", n + "BaseLevel:Text", n + "BaseExp:Image",
            d + "CombatPower:Text", d + "BaseAttackBonus:Text", d + "BaseDefenseBonus:Text", d + "EnergyAttackBonus:Text", d + "EnergyDefenseBonus:Text",
            "Panel/AttackEnergyButton:Button", "Panel/AttackEnergyButton/Level:Text", "Panel/AttackEnergyButton/AttackCanUpgrade",
            "Panel/DefenseEnergyButton:Button", "Panel/DefenseEnergyButton/Level:Text", "Panel/DefenseEnergyButton/DefenseCanUpgrade",
            b + "DivisionPanel/Rank:Text", b + "DivisionPanel/ScoreText:Text", b + "DivisionPanel/DivisionLogo:Image", b + "DivisionPanel/DivisionType:Image",
            b + "DivisionPanel/DivisionLv:Image", r + "AttackWin:Text", r + "AttackWinRatio:Text", r + "DefenseWin:Text", r + "DefenseWinRatio:Text",
            "Panel/FinanceButton:Button", "Panel/FinanceButton/LvText:Text", "Panel/FinanceButton/FinanceNotice", "Panel/LogPanel/PVP_Button:Button",
            "Panel/LogPanel/NetError", "Panel/HonorShopButton:Button", "Panel/WeaponCompositionButton:Button", "Panel/UpgradePanel");
        const string log = "Panel/LogPanel/";
        Build(root, log + "FreeRob/FreeRobCount:Text", log + "AttackButton:Button", log + "AttackButton/Text:Text", log + "DefenseButton:Button",
            log + "DefenseButton/Text:Text", log + "RefreshButton:Button", log + "AttackScroll/grid:Grid", log + "DefenseScroll/grid:Grid");
        root.transform.Find("Panel/LogPanel").gameObject.SetActive(false); // opened by BaseUI
        root.transform.Find("Panel/LogPanel").gameObject.AddComponent<BaseRob>().RankItem = BaseRankItem();
        const string f = "Panel/FinancePanel/";
        Build(root, f + "Image/Level:Text", f + "UpgradeButton:Button", f + "UpgradeButton/UpgradeCost:Text", f + "CollectButton:Button",
            f + "MaxCollectButton:Button", f + "CloseButton:Button");
        foreach (string sector in new[] { "CoinSector", "DiamondSector", "HonorSector" })
        {
            Build(root, f + sector + "/CurLevel:Text", f + sector + "/NextLevel:Text", f + sector + "/BaseExpBoard/Exp:Text",
                f + sector + "/BaseExpBoard/BaseExp:Image").transform.Find(f + sector).gameObject.AddComponent<BaseFinanceItem>();
        }
        root.transform.Find("Panel/FinancePanel").gameObject.SetActive(false);
        root.transform.Find("Panel/FinancePanel").gameObject.AddComponent<BaseFinance>();
        root.SetActive(false);
        BaseUI ui = root.AddComponent<BaseUI>();
        ui.EffectPrefab = new GameObject("UpgradeEffect");
        return ui;
    }

    // The row prefab of the base screen's rob lists (BaseRankItem), its rob and revenge buttons and result marks.
    public static GameObject BaseRankItem()
    {
        GameObject item = new GameObject("RankItem");
        foreach (string text in new[] { "Name", "CombatPower", "HonorNum", "GoldNum", "DiamondNum" })
        {
            Scenes.Child(item, text).AddComponent<Text>();
        }
        Scenes.Child(item, "RevengeButton").AddComponent<Button>();
        Scenes.Child(item, "RobButton").AddComponent<Button>();
        Scenes.Child(item, "DefenseSuccess");
        Scenes.Child(item, "Revenged");
        item.AddComponent<BaseRankItem>();
        return item;
    }

    // The PVP card-flop board (CardBoard, on parent's child, with its five CardItem cards), parent hidden while it is built.
    public static CardBoard CardBoard(GameObject parent)
    {
        GameObject go = Build(Scenes.Child(parent, "CardBoard"), "AllOpenButton:Button", "AllOpenButton/AllCostText:Text",
            "DirectQuitButton:Button", "QuitButton:Button", "Image/RatingImage:Image");
        parent.SetActive(false);
        for (int i = 1; i <= 5; i++)
        {
            GameObject card = Build(Scenes.Child(go, "CardPanel/CardItem" + i), "InfoText:Text", "SaveText:Text",
                "ef_CardItem/Bg/InfoPanel/Cost/CostText:Text", "ef_CardItem/Bg/InfoPanel/Free", "ef_CardItem/Bg/Card_Unfli",
                "Bg:Image", "ItemImage:Image", "TouchButton:Button");
            card.AddComponent<Animator>();
            card.transform.Find("ef_CardItem").gameObject.AddComponent<Animator>();
            card.AddComponent<CardItem>();
        }
        CardBoard board = go.AddComponent<CardBoard>();
        parent.SetActive(true);
        return board;
    }

    // The survival mode screen (PungUI) with the children it finds, its advance board inactive.
    public static PungUI PungUI()
    {
        GameObject go = new GameObject("PungUI");
        Build(go, "root/notice/firstBattleButton:Button", "root/powerStageButton:Button", "root/notice/connectButton:Button",
            "root/name/refreshbutton:Button", "root/RuleBut:Button", "root/RuleInfoPanel/Background/closeButton:Button",
            "root/DivisionPanel/DivisionLogo:Image", "root/DivisionPanel/DivisionType:Image", "root/DivisionPanel/DivisionLv:Image",
            "root/name/nameText:Text", "root/DivisionPanel/Rank:Text", "root/DivisionPanel/ScoreText:Text",
            "root/RuleInfoPanel/ruleDesc/scrollrect/Text:Text", "root/notice/scrollrect/grid/rankItem", "root/notice/rankNeterror");
        GameObject advanced = Scenes.Child(go, "root/PUBGAdvanced");
        advanced.SetActive(false);
        advanced.AddComponent<PubgAdvancedBoard>();
        return go.AddComponent<PungUI>();
    }

    // The game asks the server time one request at a time (PopGiftManager.m_isGetTime); a test that ended with
    // such a request open leaves the flag set, so a test that needs the server time clears it first.
    public static void TimeRequestIdle()
    {
        typeof(PopGiftManager).GetField("m_isGetTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PopGiftManager.Internals, false);
    }

    // The mission screen (MissionUIManager) with its two tabs, award pop and the mission row prefab (MissionModel), opened.
    public static MissionUIManager MissionScreen()
    {
        GameObject row = Build(new GameObject("MissionItem"), "Describe:Text");
        for (int i = 1; i <= 3; i++)
        {
            Build(row, "AwardPanel/Award" + i + "/Icon:Image", "AwardPanel/Award" + i + "/Num:Text", "AwardPanel/Award" + i + "/board:Image", "StatePanel/State" + i + ":Button", "StatePanel/State" + i + "/State_1:Text", "StatePanel/State" + i + "/State_2");
        }
        row.AddComponent<MissionModel>();
        GameObject go = new GameObject("MissionUI");
        go.SetActive(false);
        Build(go, "MissionScoll/Scoll1/Content", "MissionScoll/Scoll2/Content", "BottomBoard/Mission1/SelectImg", "BottomBoard/Mission1/NewMess",
            "BottomBoard/Mission2/SelectImg", "BottomBoard/Mission2/NewMess");
        for (int i = 1; i <= 3; i++)
        {
            Build(go, "AwardPop/AwardPanel/Award" + i + "/Icon:Image", "AwardPop/AwardPanel/Award" + i + "/Num:Text", "AwardPop/AwardPanel/Award" + i + "/Board:Image");
        }
        go.transform.Find("MissionScoll/Scoll1").gameObject.AddComponent<ScrollRect>();
        go.transform.Find("MissionScoll/Scoll2").gameObject.AddComponent<ScrollRect>();
        MissionUIManager screen = go.AddComponent<MissionUIManager>();
        screen.m_missionPrefab = row;
        go.SetActive(true);
        EngineLoop.Step();
        return screen;
    }

    // A carrier month-card panel (FirstCommonCardPannel "FC", FirstsupremacyCardPannel "FS", ...) with its buttons and prize row
    // (the grid's prize item template with its FCPrizeItem / FSPrizeItem).
    public static GameObject MonthCardPanel(string p, System.Type type)
    {
        GameObject go = new GameObject(p + "Panel");
        UiKit.Build(go, p + "SubscibeB:Button", p + "GetAwardB:Button", p + "GetAward_grayB:Button", p + "Image:Image", p + "ImageText:Text",
            p + "Grid/" + p + "PrizeItem/Image:Image", p + "Grid/" + p + "PrizeItem/NumText:Text");
        go.transform.Find(p + "Grid/" + p + "PrizeItem").gameObject.AddComponent(p == "FC" ? typeof(FCPrizeItem) : typeof(FSPrizeItem));
        go.AddComponent(type);
        return go;
    }

    // The attendance board's monthly calendar (AttendanceMonth) with its day cell and cumulative awards, shown on the server's date.
    public static AttendanceMonth AttendanceMonth()
    {
        GameObject sys = new GameObject("attendanceSystem");
        Scenes.Child(sys, "checkText").SetActive(false);
        GameObject left = Scenes.Child(sys, "board/leftBoard");
        Scenes.Child(left, "monthTitle/monthText").AddComponent<Text>();
        Scenes.Child(left, "monthTitle/monnthNumText").AddComponent<Text>();
        Scenes.Child(left, "monthBtm/Button").AddComponent<Image>();
        Scenes.Child(left, "monthBtm/Button").AddComponent<Button>();
        Scenes.Child(left, "monthBtm/Button/Text").AddComponent<Button>();
        AttendanceAdd(sys);
        GameObject month = Scenes.Child(left, "allMonth");
        Scenes.Child(month, "scroll").AddComponent<RectTransform>();

        GameObject item = new GameObject("attItem");
        item.AddComponent<Image>();
        Scenes.Child(item, "itemImage").AddComponent<Image>();
        Scenes.Child(item, "underBoard/Text").AddComponent<Text>();
        Scenes.Child(item, "vipDouble");
        Scenes.Child(item, "finishPanel");
        item.AddComponent<AttendanceItem>();
        var att = month.AddComponent<AttendanceMonth>();
        att.m_itemPrefab = item;

        EngineLoop.Step();
        att.TryShow();
        Text num = left.transform.Find("monthTitle/monnthNumText").GetComponent<Text>();
        for (int i = 0; i < 300 && string.IsNullOrEmpty(num.text); i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step();
        }
        return att;
    }

    // The month card's success board (SuccessDredgeMonth) on root, with its first award and a daily award row.
    public static SuccessDredgeMonth SuccessDredgeMonth(GameObject root)
    {
        const string p = "curUi/panelBg/shopSuccess/";
        Build(root, p + "Sure:Button", p + "WeaponImg:Image", p + "buySuccessText:Text", p + "WeaponImgText:Text",
            p + "Gird/EverydayPrizeItem/EveryImage:Image", p + "Gird/EverydayPrizeItem/EveryText:Text");
        Scenes.Child(root, p + "Gird/EverydayPrizeItem").AddComponent<EverydayPrizeItem>();
        return root.AddComponent<SuccessDredgeMonth>();
    }

    // The PVE result board's objects under root: the three players' items (PveVictoryPlayerItme), each with three
    // reward cells (PveVictoryRewardItme), and the end boards.
    public static GameObject PveVictoryBoard(GameObject root)
    {
        Build(root, "VictoryBoard/QuitButton:Button", "VictoryBoard/difficulty:Image", "VictoryBoard/checkpoint:Image",
            "VictoryBoard/playerGrid:Grid", "EndBoard/Success", "EndBoard/Fail");
        for (int i = 0; i < 3; i++)
        {
            string item = "VictoryBoard/playerGrid/playerItme" + i + "/";
            Build(root, item + "gu/ico:Image", item + "MVP:Image", item + "playerIntegral:Text", item + "playerName:Text", item + "rewardGrid:Grid");
            for (int j = 0; j < 3; j++)
            {
                Build(root, item + "rewardGrid/rewardItme" + j + ":Image", item + "rewardGrid/rewardItme" + j + "/neme:Text")
                    .transform.Find(item + "rewardGrid/rewardItme" + j).gameObject.AddComponent<PveVictoryRewardItme>();
            }
            root.transform.Find(item.TrimEnd('/')).gameObject.AddComponent<PveVictoryPlayerItme>();
        }
        return root;
    }

    // A notice prefab (common/FailDredgeMonthBoard, common/MidAutumnTipBoard) with the FailDredgeMonth board it carries.
    public static GameObject FailDredgeMonthBoard(string path)
    {
        GameObject board = Resources.Load(path) as GameObject;
        if (board.GetComponent<FailDredgeMonth>() == null)
        {
            Scenes.Child(board, "curUi/panelBg/shopSuccess/Sure").AddComponent<Button>();
            Scenes.Child(board, "curUi/panelBg/shopSuccess/BuySuccessText").AddComponent<Text>();
            Scenes.Child(board, "curUi/panelBg/shopSuccess/contenttitle/Text").AddComponent<Text>();
            board.AddComponent<FailDredgeMonth>();
        }
        return board;
    }

    // A turn activity running from yesterday to tomorrow (the daily missions show while it runs); answers the one before.
    public static UDAct RunTurnAct()
    {
        UDAct act = new UDAct();
        act.m_status = 1;
        act.m_beginTime = System.DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss");
        act.m_endTime = System.DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
        UDAct before = GameDefine.TURN_ACT;
        GameDefine.TURN_ACT = act;
        return before;
    }

    // The mission lists read again from the mission table (MissionManager keeps them from its first use).
    public static MissionManager FreshMissions()
    {
        MissionDataManager.Instance.m_missionList = null;
        MissionManager.Instance.m_dailyMissionList = null;
        MissionManager.Instance.m_mainMissionList = null;
        MissionManager.Instance.InitMission();
        return MissionManager.Instance;
    }

    // The attendance board's cumulative awards (AttendanceAdd) on sys's right board, with its award and item prefabs.
    public static AttendanceAdd AttendanceAdd(GameObject sys)
    {
        GameObject addItem = Resources.Load("items/attendace/add_item") as GameObject;
        if (addItem.transform.childCount == 0)
        {
            GameObject cell = Scenes.Child(addItem, "cell");
            cell.AddComponent<Image>();
            Scenes.Child(cell, "itemImage").AddComponent<Image>();
            Scenes.Child(cell, "underboard/itemName").AddComponent<Text>();
            Scenes.Child(cell, "countUnderBoard/Text").AddComponent<Text>();
        }
        GameObject awardPrefab = Resources.Load("items/attendace/addAward") as GameObject;
        if (awardPrefab.GetComponent<AttendanceAddAward>() == null)
        {
            awardPrefab.AddComponent<Image>();
            Scenes.Child(awardPrefab, "awardDayText").AddComponent<Text>();
            awardPrefab.AddComponent<AttendanceAddAward>();
        }
        GameObject right = Scenes.Child(sys, "board/rightBoard");
        Scenes.Child(right, "addTitle/addText").AddComponent<Text>();
        Scenes.Child(right, "addInfoPanel");
        foreach (string a in new[] { "addGetAwardButton", "addGetAwardFinish", "addGetAwardUnFinish" }) Scenes.Child(right, "addGetAward/" + a);
        AttendanceAdd add = Scenes.Child(right, "scollAdd/allAddAward").AddComponent<AttendanceAdd>();
        add.m_awardPrefab = awardPrefab;
        return add;
    }

    // The adventure map screen (AdventureMenu, held by MainFunc) with the children AdventureUI, its info board, chapter
    // points and three map panels find, and the drop item slot prefab its info board lists; the caller adds AdventureUI.
    public static GameObject AdventureMenu()
    {
        const string B = "background/", I = B + "infoBoard/";
        GameObject slot = (GameObject)Resources.Load("common/itemslot");
        if (slot.GetComponent<ItemSlot>() == null)
        {
            slot.AddComponent<ItemSlot>();
        }
        GameObject root = new GameObject("AdventureMenu");
        MainFunc.m_adventureMenu = root;
        Build(root, B + "difficultyManager/simple:Button", B + "difficultyManager/hard:Button", B + "difficultyManager/hell:Button",
            B + "directionButton/leftButton:Button", B + "directionButton/rightButton:Button", B + "NewMask",
            I + "Title/info_text:Text", I + "unlockInfo/target/missionOne/missionTextOne:Text", I + "unlockInfo/target/missionTwo/missionTextTwo:Text",
            I + "unlockInfo/target/missionThree/missionTextThree:Text", I + "lockInfo/lock_tips:Text", I + "ImageLock", I + "battleStart/battleHand",
            I + "info/info_image:Image", I + "unlockInfo/award/itemRect", I + "itemBattleButton:Button", I + "itemBattleButton/itemBattleHand");
        Scenes.Child(root, I + "itemChoose").SetActive(false);
        Scenes.Child(root, B + "Mask").AddComponent<CanvasGroup>();
        Scenes.Child(root, B + "infoBoard").AddComponent<AdventureInfoUI>();
        for (int i = 1; i <= 8; i++)
        {
            Build(root, B + "chapterPoint/point_" + i + ":Image");
        }
        Scenes.Child(root, B + "chapterPoint").AddComponent<LevelPointManager>();
        for (int n = 1; n <= 3; n++)
        {
            GameObject map = Build(Scenes.Child(root, B + "scollNode/MapPanel" + n), "mapBoard/mapTitleText:Text", "mapBoard/mapTitle:Image",
                "map:Image", "lockImage", "level/ef_amin_node");
            for (int i = 1; i <= 8; i++)
            {
                Scenes.Child(map, "LineGroup/line" + i);
            }
            for (int i = 1; i <= 5; i++)
            {
                GameObject node = Build(Scenes.Child(map, "level/level_" + i), ":Button", "NumImage", "BossImage", "box:Button", "box/ef_baoxiang_texiao");
                for (int s = 1; s <= 3; s++)
                {
                    Scenes.Child(node, string.Format("StarBG/starUnderboard_{0}/star_{0}", s));
                }
                node.AddComponent<AdventureMapLevel>();
            }
            map.AddComponent<AdventureMapData>();
        }
        return root;
    }

    // The bounty hall (GoldenCanvas) with the children it finds: its start, name, rules, ranking and the four modes'
    // buttons; the caller adds GoldenCanvas.
    public static GameObject BountyHall()
    {
        const string M = "model/model/";
        GameObject go = Build(new GameObject("GoldenCanvas"), "StartGame:Button", "name/NameButton:Button",
            "name/nameText:Text", "name/refreshbutton:Button", "Rules/AwardsShow/mask/Content:Text",
            "Rules/Tules/TulesText:Text", "Rules/integral:Text", "Rules/Upload:Button", "Rules/receiveAward:Button",
            "RankingList/Network:Button", "RankingList/tag/RankingListTag:Text", "RankingList/tag/IntegralTag:Text",
            "RankingList/selfRankItem/nameText:Text", "RankingList/list/GridCont/rankingItem", "RankingList/Nohuodong",
            "marchInfo/ruleDesc/scrollrect/Content:Text", M + "GoldButton/effectGold", M + "CrackButton/effectCrack");
        foreach (string b in new[] { "Gold", "Crack", "Zombie", "Blast" })
        {
            Build(go, M + b + "Button:Button", M + b + "Button/Text:Text", M + b + "Button/Lock");
        }
        return go;
    }

    // The seven-day sign-in board (signIn/signInSystem) opened in the menu, with the seven award cells and the award
    // buttons SignInManager finds, once the server's time reply has been taken.
    public static SignInManager OpenSignIn()
    {
        if (((GameObject)Resources.Load("common/GetBoard")).GetComponentInChildren<SuccessBuyBorad>() == null)
        {
            GetBoard();
        }
        PushManager.Instance.GetClosePointConfig("");
        GlobalLevelData.Instance.m_curScene = "MenuScene";
        GameObject go = new GameObject("signInSystem");
        GameObject board = Scenes.Child(go, "signInCanvas/signInBoard");
        ScrollRect scroll = Scenes.Child(board, "AwardScroll").AddComponent<ScrollRect>();
        scroll.content = Scenes.Child(board, "AwardScroll/grid").AddComponent<RectTransform>();
        for (int i = 1; i <= 7; i++)
        {
            string cell = "AwardScroll/grid/SignInItem" + i + "/";
            Build(board, cell + "itemImg:Image", cell + "BG:Image", cell + "shade:Image", cell + "finish:Image", cell + "number:Text");
            board.transform.Find(cell + "shade").gameObject.SetActive(false);
            board.transform.Find(cell + "finish").gameObject.SetActive(false);
        }
        Build(board, "checkText", "getAward:Button", "getAward_gray:Button");
        SignInManager sign = go.AddComponent<SignInManager>();
        for (int i = 0; i < 500 && SignInManager.m_lastYear == 0; i++)
        {
            System.Threading.Thread.Sleep(1);
            EngineLoop.Step();
        }
        EngineLoop.RunFrames(2);
        return sign;
    }
}
