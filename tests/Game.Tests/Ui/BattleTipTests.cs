using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The floating battle tip (ShowTips): it starts 20 below its place with the given text, rises 80 in a quarter second,
// then fades its text out while rising 100 more.
public class BattleTipTests
{
    [Fact]
    public void TipRisesWithItsTextThenFadesOut()
    {
        EngineLoop.Reset();
        GameObject go = Build(new GameObject("Tips"), "ItemImage:Image", "TipsText:Text");
        go.transform.localPosition = new Vector3(0f, 100f, 0f);
        ShowTips tips = go.AddComponent<ShowTips>();

        tips.showTips("z_gold3", "获得金币 X5");
        Assert.Equal("获得金币 X5", Text(tips, "TipsText"));
        Assert.Equal(80f, go.transform.localPosition.y, 3);
        EngineLoop.RunFrames(120);
        Assert.Equal(260f, go.transform.localPosition.y, 3);
        Assert.Equal(0f, go.transform.Find("TipsText").GetComponent<Text>().color.a, 3);
    }
}
