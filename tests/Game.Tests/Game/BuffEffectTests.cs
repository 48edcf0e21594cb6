using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pre-battle buff's flourish (BufferEffect) on the item shop: the burst shows at once, its trail 0.17 s later,
// the blast and the shop's buff board 0.5 s after that, and all three effects are hidden again 1.5 s later.
public class BuffEffectTests
{
    static void Until(float time)
    {
        while (Time.time < time)
        {
            EngineLoop.Step();
        }
    }

    [Fact]
    public void FlourishShowsItsEffectsInTurnThenTheBuffBoard()
    {
        EngineLoop.Reset();
        GuideSystem guide = GuideSystem.Instance();
        int step = guide.getStep();
        guide.setStep(99);
        GameObject root = new GameObject("LevelCanvas");
        GameObject choose = Scenes.Child(root, "background/infoBoard/itemChoose");
        GameObject buffBoard = UiKit.Build(root, "background/infoBoard/itemBattleButton/bufferBoard/bufferText:Text")
            .transform.Find("background/infoBoard/itemBattleButton/bufferBoard").gameObject;
        buffBoard.SetActive(false);
        GameObject items = Scenes.Child(choose, "scroll/items");
        for (int i = 1; i <= 4; i++)
        {
            string board = "itemChooseBoard_" + i + "/";
            UiKit.Build(items, board + "name:Text", board + "describe:Text", board + "buy/Text:Text", board + "greyShader/lockText:Text",
                board + "num/Text:Text", board + "buy/priceType:Image");
            Scenes.Child(items, "buyEffect_" + i).AddComponent<ParticleSystem>();
            Scenes.Child(items, "buyEffect2_" + i).AddComponent<ParticleSystem>();
            UiKit.Build(choose, "battleItem/battleItem_" + i + "/itemNumBoard/Text:Text");
        }
        items.AddComponent<ItemChooseManager>();
        GameObject effect = Scenes.Child(items, "buff/effect");
        string[] parts = { "uief_baodian_02_01", "uief_shexian_tuowei01", "uief_baodian_02" };
        foreach (string part in parts)
        {
            Scenes.Child(effect, part).SetActive(false);
        }
        BufferEffect flourish = effect.AddComponent<BufferEffect>();
        EngineLoop.Step();
        guide.setStep(step);

        float start = Time.time;
        flourish.PlayBuffEffect();
        Assert.True(UiKit.Shown(flourish, parts[0]));
        Assert.False(UiKit.Shown(flourish, parts[1]));
        Until(start + 0.25f);
        Assert.True(UiKit.Shown(flourish, parts[1]));
        Until(start + 0.6f);
        Assert.False(UiKit.Shown(flourish, parts[2]));
        Assert.False(buffBoard.activeSelf);
        Until(start + 0.75f);
        Assert.True(UiKit.Shown(flourish, parts[2]));
        Assert.True(buffBoard.activeSelf);
        Until(start + 2.1f);
        Assert.True(UiKit.Shown(flourish, parts[0]));
        Until(start + 2.3f);
        Assert.All(parts, part => Assert.False(UiKit.Shown(flourish, part)));
    }
}
