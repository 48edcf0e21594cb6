using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lucky-arts (next lucky) board: it shows the activity's rule and prizes and counts down to the saved draw
// time; once that time has passed the claim button shows instead; close hides the board's canvas.
public class NextLuckyTests
{
    static NextLuckyBoard Open(GameObject canvas)
    {
        GameObject go = Scenes.Child(canvas, "NextLuckyBoard");
        Scenes.Child(go, "ShopSure").AddComponent<Button>();
        Scenes.Child(go, "Close").AddComponent<Button>();
        Scenes.Child(go, "SuccessText").AddComponent<Text>();
        Scenes.Child(go, "RuleInfoPanel/ruleDesc/scrollrect/Content").AddComponent<Text>();
        Scenes.Child(go, "Items/Item0/Ioc").AddComponent<Image>();
        Scenes.Child(go, "Items/Item0/Name").AddComponent<Text>();
        go.transform.Find("Items/Item0").gameObject.AddComponent<NextLuckyItem>();
        return go.AddComponent<NextLuckyBoard>();
    }

    static T Get<T>(NextLuckyBoard board, string path) where T : Component
    {
        return board.transform.Find(path).GetComponent<T>();
    }

    [Fact]
    public void BoardCountsDownToTheDrawThenOffersTheClaimAndClosesItsCanvas()
    {
        EngineLoop.Reset();
        EnterPopMgr.PopDic.Clear();
        NextLuckyMag.Instances = new NextLuckyMag();
        SaveManager.Instance.SaveNextLuckyTimeState();
        SaveManager.Instance.SaveNextLuckyTime(DateTime.Now.AddHours(2).AddMinutes(30).AddSeconds(30));
        var info = new pvp.TurntableActiveInfo { rule = "每日零点抽奖" };
        info.jockpots.Add(new pvp.JackpotGoodsInfo { goods_name = "手机", pic_id = "phone" });
        NextLuckyMag.Instances.ActInfo = info;

        GameObject canvas = new GameObject("NextLuckyCanvas");
        NextLuckyBoard board = Open(canvas);
        Assert.Equal("每日零点抽奖", Get<Text>(board, "RuleInfoPanel/ruleDesc/scrollrect/Content").text);
        Assert.Equal("手机", Get<Text>(board, "Items/Item0/Name").text);
        Assert.StartsWith("距离抽奖时间还有02:30:", Get<Text>(board, "SuccessText").text);
        Assert.False(Get<Button>(board, "ShopSure").gameObject.activeSelf);

        NextLuckyMag.Instances = new NextLuckyMag();
        NextLuckyMag.Instances.ActInfo = info;
        SaveManager.Instance.SaveNextLuckyTime(DateTime.Now.AddMinutes(-1));
        Assert.Equal("可领取", NextLuckyMag.Instances.GetTimeString());
        board.gameObject.SetActive(false);
        board.gameObject.SetActive(true);
        Assert.True(Get<Button>(board, "ShopSure").gameObject.activeSelf);
        Assert.False(Get<Text>(board, "SuccessText").gameObject.activeSelf);

        Get<Button>(board, "Close").onClick.Invoke();
        Assert.False(canvas.activeSelf);
    }
}
