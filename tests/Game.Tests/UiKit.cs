using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds a screen's object with the children it looks up ("path" or "path:Button|Text|Image|Slider|Toggle|Grid|HGrid").
static class UiKit
{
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
