using System.Reflection;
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

    // The game asks the server time one request at a time (PopGiftManager.m_isGetTime); a test that ended with
    // such a request open leaves the flag set, so a test that needs the server time clears it first.
    public static void TimeRequestIdle()
    {
        typeof(PopGiftManager).GetField("m_isGetTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(PopGiftManager.Internals, false);
    }
}
