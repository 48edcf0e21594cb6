using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The gun-debris tip shows the debris' name and count and lists a button per way to get it (GunDebris modeid,
// "|"-separated: 1 story, 2 endless, 3 co-op, 4 base, 5 real-time PVP, 6 survival); showing another debris replaces them.
public class DebrisTipTests
{
    [Fact]
    public void TipListsTheWaysToGetTheDebris()
    {
        EngineLoop.Reset();
        GameObject prefab = Resources.Load("common/TipUIItem") as GameObject;
        UiKit.Build(prefab, "ButtonSell:Button", "mode:Text", "tag:Text").AddComponent<TipUIItem>();
        GameObject root = UiKit.Build(Scenes.Child(new GameObject("TipCanvas"), "UItip"), "Panel/ImageSellQuality/itembg/ImageSellItem:Image",
            "TitleBg/Close:Button", "Panel/ImageSellQuality/namebg/TextSellName:Text", "Panel/ImageSellQuality/TextItemNum:Text", "Panel/Image/TipRect");
        var tip = root.AddComponent<UItip>();
        Transform ways = root.transform.Find("Panel/Image/TipRect");
        tip.UpDateUI(new Debris { id = 102, num = 7 });
        Assert.Equal("AWM debris", UiKit.Text(tip, "Panel/ImageSellQuality/namebg/TextSellName"));
        Assert.Equal("7", UiKit.Text(tip, "Panel/ImageSellQuality/TextItemNum"));
        Assert.Equal(1, ways.childCount);
        Assert.Equal("无尽模式", ways.GetChild(0).Find("mode").GetComponent<Text>().text);
        tip.UpDateUI(new Debris { id = 101, num = 1 });
        EngineLoop.Step();
        Assert.Equal(2, ways.childCount);
        Assert.Equal("剧情闯关", ways.GetChild(0).Find("mode").GetComponent<Text>().text);
        Assert.Equal("实时对战", ways.GetChild(1).Find("mode").GetComponent<Text>().text);
        Assert.True(ways.GetChild(1).Find("ButtonSell").gameObject.activeSelf);
        UiKit.Press(tip, "TitleBg/Close");
        Assert.False(root.transform.parent.gameObject.activeSelf);
    }
}
