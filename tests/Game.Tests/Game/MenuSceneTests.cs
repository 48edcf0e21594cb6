using UnityEngine;
using Xunit;

// The menu scene's root (MainSceneControl): it loads the equip canvas at start and makes each menu's canvas once.
public class MenuSceneTests
{
    [Fact]
    public void MenuLoadsTheEquipCanvasAndMakesEachMenuOnce()
    {
        EngineLoop.Reset();
        GameObject equip = Resources.Load<GameObject>("PreLoadUI/NewEquipCanvas");
        if (equip.GetComponent<Canvas>() == null)
        {
            equip.AddComponent<Canvas>();
        }
        Camera camera = new GameObject("UICamera").AddComponent<Camera>();
        MainSceneControl main = new GameObject("MainSceneControl").AddComponent<MainSceneControl>();
        main.MainCamera = camera;
        main.ShopPrefab = "NewShopCanvas";
        EngineLoop.RunFrames(3);
        Assert.Same(main, MainSceneControl.Instance);
        Assert.NotNull(MainFunc.m_equipMenu);
        Assert.False(MainFunc.m_equipMenu.activeSelf);
        Assert.Same(camera, MainFunc.m_equipMenu.GetComponent<Canvas>().worldCamera);

        GameObject shop = main.InstantiateShop();
        Assert.NotNull(shop);
        Assert.Same(shop, main.InstantiateShop());
    }
}
