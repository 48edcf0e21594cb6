using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The pre-battle item shop: each board shows its item_shop.txt row (name, price, unlock words) and the owned count
// on the board and on the battle item; buying spends the row's diamonds for its item count; without the diamonds
// a confirm board offers the shop (cancel closes it) and nothing changes.
public class ItemChooseTests
{
    static ItemChooseManager Open(GameObject root)
    {
        GameObject choose = Scenes.Child(root, "background/infoBoard/itemChoose");
        Scenes.Child(root, "background/infoBoard/itemBattleButton/bufferBoard/bufferText").AddComponent<Text>();
        GameObject go = Scenes.Child(choose, "scroll/items");
        for (int i = 1; i <= 4; i++)
        {
            string board = "itemChooseBoard_" + i + "/";
            foreach (string t in new[] { "name", "describe", "buy/Text", "greyShader/lockText", "num/Text" })
            {
                Scenes.Child(go, board + t).AddComponent<Text>();
            }
            Scenes.Child(go, board + "buy/priceType").AddComponent<Image>();
            Scenes.Child(go, "buyEffect_" + i).AddComponent<ParticleSystem>();
            Scenes.Child(go, "buyEffect2_" + i).AddComponent<ParticleSystem>();
            Scenes.Child(choose, "battleItem/battleItem_" + i + "/itemNumBoard/Text").AddComponent<Text>();
        }
        return go.AddComponent<ItemChooseManager>();
    }

    static string Text(Component c, string path)
    {
        return c.transform.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void BoardsShowPricesAndCountsAndBuyingSpendsDiamonds()
    {
        EngineLoop.Reset();
        GuideSystem guide = GuideSystem.Instance();
        int step = guide.getStep();
        guide.setStep(99);
        try
        {
            GameObject confirm = Resources.Load("common/NormalConfirmBoard") as GameObject;
            Scenes.Child(confirm, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
            Scenes.Child(confirm, "CurUi/PanelBg/shopSuccess/Comfrim").AddComponent<Button>();
            Scenes.Child(confirm, "CurUi/PanelBg/shopSuccess/Cancel").AddComponent<Button>();
            confirm.AddComponent<NormalConfirmBoard>();
            ItemManager.instance.initItems();
            PlayerDataManager player = PlayerDataManager.GetInstance();
            player.DiamondsChange(10 - (int)player.Diamonds);
            GameObject root = new GameObject("LevelCanvas");
            ItemChooseManager shop = Open(root);
            Transform choose = root.transform.Find("background/infoBoard/itemChoose");
            int grenades = ItemManager.instance.getItemNumById(1);
            Assert.Equal("Grenade", Text(shop, "itemChooseBoard_2/name"));
            Assert.Equal("10", Text(shop, "itemChooseBoard_2/buy/Text"));
            Assert.Equal("Opens at level 1", Text(shop, "itemChooseBoard_3/greyShader/lockText"));
            Assert.Equal(grenades.ToString(), Text(shop, "itemChooseBoard_2/num/Text"));

            shop.addItemNum(2);
            Assert.Equal(0, (int)player.Diamonds);
            Assert.Equal(grenades + 1, ItemManager.instance.getItemNumById(1));
            Assert.Equal((grenades + 1).ToString(), Text(shop, "itemChooseBoard_2/num/Text"));
            Assert.Equal((grenades + 1).ToString(), Text(choose, "battleItem/battleItem_2/itemNumBoard/Text"));

            player.DiamondsChange(2 - (int)player.Diamonds);
            shop.addItemNum(3);
            Assert.Equal(2, (int)player.Diamonds);
            Assert.Equal(0, ItemManager.instance.getItemNumById(3));
            GameObject shown = PopUiManager.GetInstance().CreatePopUI("common/NormalConfirmBoard");
            Assert.Equal("您的钻石不足，是否进入商城购买?", Text(shown.GetComponent<NormalConfirmBoard>(), "CurUi/PanelBg/shopSuccess/buySuccessText"));
            shown.transform.Find("CurUi/PanelBg/shopSuccess/Cancel").GetComponent<Button>().onClick.Invoke();
            Assert.True(shown == null);
        }
        finally
        {
            guide.setStep(step);
        }
    }
}
