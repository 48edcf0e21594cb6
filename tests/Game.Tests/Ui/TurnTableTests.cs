using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lottery turntable (diamond table first): prices and the sure prize come from the lottery tables;
// a draw without diamonds pops the diamond gift, a paid draw adds luck and awards a plain (not the sure)
// prize; a luck box reached by the luck value is claimed once into the save.
public class TurnTableTests
{
    static void Item(GameObject go, params string[] texts)
    {
        foreach (string t in texts)
        {
            Scenes.Child(go, t).AddComponent<Text>();
        }
    }

    static void PriceButton(GameObject root, string name)
    {
        GameObject b = Scenes.Child(root, "Root/TurnTable/" + name);
        b.AddComponent<Image>();
        b.AddComponent<Button>();
        Item(b, "Text");
        Scenes.Child(b, "Diamond");
        Scenes.Child(b, "Gold");
    }

    static TurnTableUI Open()
    {
        GameObject root = new GameObject("TurnTable");
        Scenes.Child(root, "Root/LeftGrid").AddComponent<GridLayoutGroup>();
        GameObject table = Scenes.Child(root, "Root/LeftGrid/TurnTableItem");
        Item(table, "Text");
        Scenes.Child(table, "Hint");
        Scenes.Child(table, "Select");
        table.AddComponent<Button>();
        table.AddComponent<TurnTableItem>();
        SnakeGrid grid = Scenes.Child(root, "Root/TurnTable/RightGrid").AddComponent<SnakeGrid>();
        grid.Row = 2;
        grid.Column = 2;
        GameObject lottery = Scenes.Child(root, "Root/TurnTable/RightGrid/LotteryItem");
        Scenes.Child(lottery, "Icon").AddComponent<Image>();
        Item(lottery, "Text");
        Scenes.Child(lottery, "Select");
        lottery.AddComponent<LotteryItem>();
        foreach (string b in new[] { "RedBagButton", "UnitButton", "TenButton" })
        {
            PriceButton(root, b);
        }
        Scenes.Child(root, "Root/Luck/Slider").AddComponent<Slider>();
        Item(root, "Root/Luck/Slider/Handle Slide Area/Handle/Text", "Root/RedBagText", "Root/Banner/Text");
        for (int i = 0; i < 2; i++)
        {
            GameObject box = Scenes.Child(root, "Root/Luck/Box" + i);
            Item(box, "Text");
            Scenes.Child(box, "Light");
            Scenes.Child(box, "Geted");
            box.AddComponent<Button>();
            box.AddComponent<LuckBoxItem>();
        }
        foreach (string p in new[] { "Root/TurnTable/DiamondImage", "Root/TurnTable/GoldImage", "Root/DiamondLight", "Root/GoldLight" })
        {
            Scenes.Child(root, p);
        }
        root.SetActive(false);
        TurnTableUI ui = root.AddComponent<TurnTableUI>();
        ui.BgButtonSprite = new Sprite[2];
        root.SetActive(true);
        return ui;
    }

    static void AwardBoard()
    {
        GameObject prefab = Resources.Load("common/AwardBoard") as GameObject;
        foreach (string p in new[] { "TitleText", "Image", "GetButton", "PhoneTip" })
        {
            GameObject c = Scenes.Child(prefab, "Board/Background/info/" + p);
            if (p == "TitleText") c.AddComponent<Text>();
            if (p == "Image") c.AddComponent<Image>();
            if (p == "GetButton") c.AddComponent<Button>();
        }
        if (prefab.GetComponent<AwardUI>() == null) prefab.AddComponent<AwardUI>();
        MainFunc.TurnCanvas = new GameObject("TurnCanvas");
        Scenes.Child(MainFunc.TurnCanvas, "Canvas").AddComponent<Canvas>();
    }

    static string Text(TurnTableUI ui, string path)
    {
        return ui.transform.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void DrawAddsLuckAwardsAPlainPrizeAndBoxesAreClaimedOnce()
    {
        EngineLoop.Reset();
        AwardBoard();
        PlayerDataManager.GetInstance().DiamondsChange(-(int)PlayerDataManager.GetInstance().Diamonds);
        SaveManager.Instance.SaveLuckyValue(1, 20);
        TurnTableUI ui = Open();
        Assert.Equal("60", Text(ui, "Root/TurnTable/UnitButton/Text"));
        Assert.Equal("540", Text(ui, "Root/TurnTable/TenButton/Text"));
        Assert.Contains(TurnTableManager.Instance.GetFianlRewardNoLogic(TurnTableManager.Instance.InitData()[0]).NickName, Text(ui, "Root/Banner/Text"));

        Button unit = ui.transform.Find("Root/TurnTable/UnitButton").GetComponent<Button>();
        unit.onClick.Invoke();
        Assert.True(PresentModel.m_isDeficiency);
        Assert.Equal(BuyManager.EN_KindType.e_VeryBigDiamond, Object.FindObjectOfType<PresentModel>().m_kindType);
        Assert.Equal(20, SaveManager.Instance.GetLuckyValue(1));

        PlayerDataManager.GetInstance().DiamondsChange(100);
        unit.onClick.Invoke();
        Assert.Equal(21, SaveManager.Instance.GetLuckyValue(1));
        string title = Object.FindObjectOfType<AwardUI>().transform.Find("Board/Background/info/TitleText").GetComponent<Text>().text;
        Assert.Contains(TurnTableManager.Instance.InitData()[0].Lotteries, l => !l.FinalReward && l.NickName == title);

        Button box = ui.transform.Find("Root/Luck/Box0").GetComponent<Button>();
        Assert.True(box.transform.Find("Light").gameObject.activeSelf);
        box.onClick.Invoke();
        Assert.True(box.transform.Find("Geted").gameObject.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LuckBox1"));
        Assert.False(ui.transform.Find("Root/Luck/Box1/Light").gameObject.activeSelf);
    }
}
