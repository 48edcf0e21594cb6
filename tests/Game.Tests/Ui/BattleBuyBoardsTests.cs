using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The quick-buy boards of a battle: the slow-grenade tip (item 901 of item_use.txt, paid in diamonds) and the
// weapon's special bullet clip (paid in gold) show their goods; a buy with enough money pays, gives the goods and
// closes the board; without enough money the gift of that money opens instead, nothing is paid and the board closes.
public class BattleBuyBoardsTests
{
    static GameObject Board<T>(out T board, string[] texts, string[] images) where T : Component
    {
        GameObject pop = new GameObject("pop");
        GameObject cur = Scenes.Child(pop, "CurUi");
        foreach (string t in texts) Scenes.Child(cur, t).AddComponent<Text>();
        foreach (string i in images) Scenes.Child(cur, i).AddComponent<Image>();
        board = cur.AddComponent<T>();
        EngineLoop.Step();
        return pop;
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static void SetDiamonds(int n) => PlayerDataManager.GetInstance().DiamondsChange(n - (int)PlayerDataManager.GetInstance().Diamonds);

    static void SetGold(int n) => PlayerDataManager.GetInstance().MoneyChange(n - (int)PlayerDataManager.GetInstance().GoldMoney);

    [Fact]
    public void SlowGrenadeTipBuysWithDiamondsOrOpensTheDiamondGift()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        ItemManager.instance.SetItemNum(901, 1);
        SetDiamonds(50);
        int bought = 0;
        vp_GlobalCallback onBuy = () => bought++;
        vp_GlobalEvent.Register(EventName.BUYITEMS, onBuy);
        string[] texts = { "buyDescribeText", "NumText", "priceText" };
        string[] images = { "itemImage" };
        try
        {
            GameObject pop = Board(out BuyItemTips tips, texts, images);
            Assert.Equal("Slows every enemy it hits", Text("buyDescribeText"));
            Assert.Equal("3", Text("NumText"));
            Assert.Equal("20", Text("priceText"));
            tips.OnClick();
            Assert.Equal(4, ItemManager.instance.getItemNumById(901));
            Assert.Equal(30, (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.Equal(1, bought);
            Assert.True(pop == null);

            SetDiamonds(10);
            PresentModel.m_isDeficiency = false;
            pop = Board(out tips, texts, images);
            tips.OnClick();
            Assert.Equal(4, ItemManager.instance.getItemNumById(901));
            Assert.Equal(10, (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.Equal(1, bought);
            Assert.True(PresentModel.m_isDeficiency);
            Assert.Equal(BuyManager.EN_KindType.e_VeryBigDiamond, Object.FindObjectOfType<PresentModel>().m_kindType);
            Assert.True(pop == null);
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.BUYITEMS, onBuy);
        }
    }

    [Fact]
    public void BulletClipBoardBuysWithGoldOrOpensTheGoldGift()
    {
        EngineLoop.Reset();
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        PlayerData data = player.AddComponent<PlayerData>();
        data.WeaponData = new HeroWeaponData();
        data.WeaponData.BulletItem = new SpecialBulletItem(1);   // the rifle's fire rounds
        vp_GlobalCallbackReturn<PlayerData> getData = () => data;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, getData);
        int bought = 0;
        vp_GlobalCallback onBuy = () => bought++;
        vp_GlobalEvent.Register(EventName.BUYSPECIALBULLET, onBuy);
        string[] texts = { "buySuccessText", "bulletNumText", "priceText" };
        string[] images = { "CheckImage", "bulletImage" };
        try
        {
            SetGold(800);
            PlayerDataManager.GetInstance().IsPopBuyUI = true;
            GameObject pop = Board(out BulletClipBuyBoard board, texts, images);
            Assert.Equal("Each round burns for 20 more damage", Text("buySuccessText"));
            Assert.Equal("3", Text("bulletNumText"));
            Assert.Equal("500", Text("priceText"));
            board.OnCheckClick();
            Assert.False(PlayerDataManager.GetInstance().IsPopBuyUI);
            Assert.Equal(1f, GameObject.Find("CheckImage").GetComponent<Image>().color.a);
            board.OnClick();
            Assert.Equal(1, bought);
            Assert.Equal(300, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.True(pop == null);

            PresentModel.m_isDeficiency = false;
            pop = Board(out board, texts, images);
            board.OnClick();
            Assert.Equal(1, bought);
            Assert.Equal(300, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.True(PresentModel.m_isDeficiency);
            Assert.True(pop == null);
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.BUYSPECIALBULLET, onBuy);
            vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, getData);
            PlayerDataManager.GetInstance().IsPopBuyUI = true;
        }
    }
}
