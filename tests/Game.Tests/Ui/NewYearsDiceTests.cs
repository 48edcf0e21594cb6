using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The New Year dice board: a free throw (three a day) rolls 1-6, walks the marker along the outer ring cell by
// cell, grants the cell's prize and saves the new position.
public class NewYearsDiceTests
{
    static void Cells(GameObject root, string grid, int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject cell = Scenes.Child(root, grid + "/Item_" + i);
            cell.transform.localPosition = new Vector3(10 * i, grid.Length, 0);
            cell.AddComponent<Image>();
            UiKit.Build(cell, "IconImage:Image", "NameText:Text");
            cell.AddComponent<NewYearsItem>();
        }
    }

    [Fact]
    public void AFreeThrowWalksTheRollAndGrantsTheCellsPrize()
    {
        EngineLoop.Reset();
        Time.timeScale = 1;
        GlobalData.CurrentTime = DateTime.Now;
        UiKit.TenAwardBoard();
        var map = new pvp.FlightGameMap();
        for (int i = 1; i <= 33; i++)
        {
            map.grad_list.Add(new pvp.FlightGameMapGrad { grad_id = i, grad_type = 2, goods_type = (int)GameDefine.EN_ObjectType.ObjectGold,
                goods_id = 9999, goods_num = 100 + i, goods_name = "gold" });
        }
        NewYearsMag.Internals.ShowNewYearsTurnTable(map);
        const string p = "mask/MoonCakePanel/";
        GameObject root = UiKit.Build(new GameObject("NewYearsUI"), p + "DrawPrize:Button", p + "DrawEffect:Image",
            p + "RuleInfoPanel/ruleDesc/scrollrect/Text:Text", p + "RemindT:Text", p + "DiceImg", p + "DiceT:Text", p + "sorceBg/SorceT:Text",
            p + "RewardB:Button", "mask/RewardPrize", p + "TimeText:Text", "mask/AutumumPanel", "mask/group/moonCakeToggle:Button",
            "mask/group/moonCakeToggle/background/checkmark", "mask/group/autumnToggle:Button", "mask/group/autumnToggle/background/checkmark");
        Cells(root, p + "OutGrid", 23);
        Cells(root, p + "InGrid", 12);
        var ui = root.AddComponent<NewYearsUI>();
        Assert.Equal("剩余免费次数:3", UiKit.Text(ui, p + "RemindT"));
        Assert.Equal("101gold", UiKit.Text(ui, p + "OutGrid/Item_1/NameText"));
        int gold = PlayerDataManager.GetInstance().GoldMoney;
        UiKit.Press(ui, p + "DrawPrize");
        Assert.Equal(1, SaveManager.Instance.GetDrawButtonTotal());
        Assert.False(root.transform.Find(p + "DrawPrize").GetComponent<Button>().enabled);
        int roll = int.Parse(UiKit.Text(ui, p + "DiceT"));
        Assert.InRange(roll, 1, 6);
        Assert.Equal("剩余免费次数：2", UiKit.Text(ui, p + "RemindT"));
        EngineLoop.RunFrames(90);
        Assert.Equal(roll, SaveManager.Instance.GetOutDicePos());
        Assert.Equal(gold + 100 + roll, (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.True(root.transform.Find(p + "DrawPrize").GetComponent<Button>().enabled);
        Assert.Equal(root.transform.Find(p + "OutGrid/Item_" + roll).position, root.transform.Find(p + "DrawEffect").position);
    }
}
