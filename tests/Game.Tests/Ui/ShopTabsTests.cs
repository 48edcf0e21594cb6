using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The shop's tabs: the money shop shows with the other tabs locked; the honor shop opens only after level 25
// (else a dialog says so and the money shop stays); a player without a server id first asks the server for one
// and gets the newcomer's items (3 of 404, 2 of 8012); without the cheap shop (ANDROID_CONFIG) its tab is hidden.
public class ShopTabsTests
{
    static UIShop Open()
    {
        GameObject go = new GameObject("UIShop");
        foreach (string t in new[] { "MoneyToggle", "HonorToggle", "DiscountToggle" })
        {
            Scenes.Child(go, "ToggleGroup/" + t).AddComponent<Toggle>();
            Scenes.Child(go, "ToggleGroup/" + t + "/LockImage");
        }
        Scenes.Child(go, "shopUi");
        Scenes.Child(go, "UIHonorShop");
        Scenes.Child(go, "UIDisShop");
        return go.AddComponent<UIShop>();
    }

    static bool Shown(UIShop shop, string path)
    {
        return shop.transform.Find(path).gameObject.activeSelf;
    }

    [Fact]
    public void MoneyShopFirstHonorShopFromLevel25AndAnIdForNewcomers()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        int[] states = SaveManager.Instance.ModeGroup[1].LevelStates;
        int old = states[24];
        try
        {
            GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
            Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
            SaveManager.Instance.SavePlayerNetName("老兵");
            ItemManager.instance.initItems();
            UIShop shop = Open();
            Assert.False(Shown(shop, "ToggleGroup/DiscountToggle"));
            Assert.False(Shown(shop, "UIDisShop"));

            shop.ShowMoneyStore();
            Assert.True(Shown(shop, "shopUi"));
            Assert.False(Shown(shop, "ToggleGroup/MoneyToggle/LockImage"));
            Assert.False(Shown(shop, "UIHonorShop"));
            Assert.True(Shown(shop, "ToggleGroup/HonorToggle/LockImage"));

            shop.ShowHonorStore();
            for (int i = 0; i < 300 && ItemManager.instance.getItemNumById(404) == 0; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.Equal(3, ItemManager.instance.getItemNumById(404));
            Assert.Equal(2, ItemManager.instance.getItemNumById(8012));
            Assert.True(Shown(shop, "shopUi"));

            PlayerPrefs.SetInt("UID", 7);
            states[24] = 1;
            shop.ShowHonorStore();
            Assert.True(Shown(shop, "shopUi"));
            Assert.False(Shown(shop, "UIHonorShop"));
            GameObject shown = PopUiManager.GetInstance().CreatePopUI("common/DialogBoard");
            Assert.Equal("通关第五章解锁荣誉商店", shown.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);

            states[24] = 2;
            shop.ShowDisStore();
            Assert.True(Shown(shop, "UIHonorShop"));
            Assert.False(Shown(shop, "ToggleGroup/HonorToggle/LockImage"));
            Assert.False(Shown(shop, "shopUi"));
            Assert.True(Shown(shop, "ToggleGroup/MoneyToggle/LockImage"));
        }
        finally
        {
            states[24] = old;
            GameServer.Stop();
        }
    }
}
