using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Qixi gift boxes: a box row shows the collected/required tokens and today's exchange limit; exchanging spends
// the tokens, saves today's exchange and opens the award board listing the box's prizes.
public class SeventhExchangeTests
{
    const int Token = 8037;

    static SeventheveningItem Box(int index, int need, params GameDefine.ObjectInfo[] prizes)
    {
        GameObject go = UiKit.Build(new GameObject("PrizeItem"), "Receive:Button", "Already:Button", "GiftImg:Image",
            "MaterialImg:Image", "MaterialImg/Explain:Text", "NumText:Text");
        var box = go.AddComponent<SeventheveningItem>();
        box.zAwake(index);
        var info = new GameDefine.SeventheveningInfo { packageType = (SeventheveningMag.E_PackageType)(index + 1), consume_collectNum = need,
            seventhinfoList = new List<GameDefine.SeventhInfo>() };
        foreach (var prize in prizes)
        {
            info.seventhinfoList.Add(new GameDefine.SeventhInfo { objetinfo = prize });
        }
        box.mReset(info);
        return box;
    }

    static GameDefine.ObjectInfo Prize(GameDefine.EN_ObjectType type, int id, int num)
    {
        return new GameDefine.ObjectInfo { objectType = type, objectId = id, objectNum = num };
    }

    static void AwardBoardPrefab()
    {
        GameObject prefab = Resources.Load("common/StarAwardPg") as GameObject;
        const string p = "starAwardPg/";
        UiKit.Build(prefab, p + "btnStatus/NotAchieveBtn:Button", p + "btnStatus/NotAchieveBtn/Image:Image", p + "btnStatus/BeReceive:Button",
            p + "btnStatus/BeReceive/Image:Image", p + "Titlebg:Image", p + "Grid:Image", p + "Grid/DrawprizeItem/Image:Image",
            p + "Grid/DrawprizeItem/Count:Text", p + "Titleinfor:Text", p + "Ef_manjie_jiangli2");
        prefab.transform.Find(p + "Grid/DrawprizeItem").gameObject.AddComponent<DrawprizeItem>();
        prefab.AddComponent<SeventhAwardBoard>();
    }

    [Fact]
    public void ExchangingABoxSpendsTheTokensSavesTheDayAndListsThePrizes()
    {
        EngineLoop.Reset();
        if (ItemManager.instance.m_dicOther == null)
        {
            ItemManager.instance.initItems();
        }
        var mag = SeventheveningMag.Internals;
        mag.SaveSeventhDropID(Token);
        ItemManager.instance.AddItem(Token, 12 - ItemManager.instance.getItemNumById(Token));
        GlobalData.CurrentTime = DateTime.Now;
        mag.SetLastSeventhDate(DateTime.Now.AddDays(-1), 0);
        mag.SetLastSeventhDate(DateTime.Now.AddDays(-1), 1);
        mag.m_Root = new GameObject("SeventhRoot");
        mag.m_winDowReset = null;
        AwardBoardPrefab();

        var poor = Box(0, 30);
        Assert.Equal("12/30", UiKit.Text(poor, "MaterialImg/Explain"));
        Assert.False(poor.transform.Find("Receive").GetComponent<Button>().enabled);
        var box = Box(1, 10, Prize(GameDefine.EN_ObjectType.ObjectGold, 9999, 500), Prize(GameDefine.EN_ObjectType.ObjectDiamond, 8888, 20),
            Prize(GameDefine.EN_ObjectType.ObjectItem, 1, 3));
        Assert.Equal("12/10", UiKit.Text(box, "MaterialImg/Explain"));
        Assert.Equal("每日兑换限制次数0/1", UiKit.Text(box, "NumText"));
        Assert.True(UiKit.Shown(box, "Receive"));
        Assert.False(UiKit.Shown(box, "Already"));

        UiKit.TimeRequestIdle();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            UiKit.Press(box, "Receive");
            Assert.True(UiKit.Shown(box, "Already"));
            for (int i = 0; i < 300 && ItemManager.instance.getItemNumById(Token) == 12; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
        }
        finally
        {
            GameServer.Stop();
        }
        Assert.Equal(2, ItemManager.instance.getItemNumById(Token));
        Assert.False(mag.IsSetlastChange(DateTime.Now, 1));
        Assert.Equal("每日兑换限制次数1/1", UiKit.Text(box, "NumText"));
        var board = mag.m_Root.GetComponentInChildren<SeventhAwardBoard>();
        Transform grid = board.transform.Find("starAwardPg/Grid");
        Assert.Equal(4, grid.childCount);
        Assert.Equal("黄金x500", grid.GetChild(1).Find("Count").GetComponent<Text>().text);
        Assert.Equal("钻石x20", grid.GetChild(2).Find("Count").GetComponent<Text>().text);
        Assert.Equal("Grenade*3", grid.GetChild(3).Find("Count").GetComponent<Text>().text);
        mag.m_Root = null;
    }
}
