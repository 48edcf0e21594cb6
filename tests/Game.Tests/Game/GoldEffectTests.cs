using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A collected coin on the HUD (GoldEffectIn2D, from the spawn pool) flies to the HUD's gold panel in half a second,
// then adds its amount to the gold shown ("gold effect add") and goes back to the pool. A coin dropped in battle
// (GoldEffedtIn3D) lies half a second, then sends such a HUD coin with its amount from its place on screen, under the
// joystick; the dropped coin goes back to the pool after a second.
public class GoldEffectTests
{
    static void Pool<T>(string name) where T : Component
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        prefab.AddComponent<T>();
        PoolManager.Pools["MyGame"].CreatePrefabPool(new PrefabPool(prefab));
    }

    [Fact]
    public void CoinFliesToTheGoldPanelAndAddsItsAmount()
    {
        EngineLoop.Reset();
        AiKit.Pools();
        Pool<GoldEffectIn2D>(ResoucesLoading.GoldEffect2D);
        BattleUIManager ui = new GameObject("BattleUI").AddComponent<BattleUIManager>();
        Scenes.Child(ui.gameObject, "goldPanel").transform.position = new Vector3(100f, 50f, 0f);
        int added = 0;
        vp_GlobalEvent<int>.Register(EventName.GOLDEFFECTADD, n => added += n);

        GameObject coin = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GoldEffect2D, Vector3.zero, Quaternion.identity);
        vp_TargetEvent<int>.Send(coin, EventName.SETDATA, 25);
        coin.GetComponent<GoldEffectIn2D>().Init();
        EngineLoop.RunFrames(8);
        Assert.InRange(coin.transform.position.x, 1f, 99f);
        Assert.Equal(0, added);
        EngineLoop.RunFrames(10);
        Assert.Equal(25, added);
        Assert.False(coin.activeSelf);
    }

    [Fact]
    public void DroppedCoinSendsAHudCoinWithItsAmount()
    {
        EngineLoop.Reset();
        GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden1;
        AiKit.Pools();
        Pool<GoldEffectIn2D>(ResoucesLoading.GoldEffect2D);
        Pool<GoldEffedtIn3D>(ResoucesLoading.GoldEffect3D);
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 5f, -10f);
        Transform ground = new GameObject("ground").transform;
        vp_GlobalEventReturn<Transform>.Register(EventName.BATTLEGROUNDCENTER, () => ground);
        GameObject joystick = new GameObject("joyStickControl");
        foreach (string cross in new[] { "FireCrosshair", "CrouchCrosshair", "snipeCrossHair" })
        {
            Scenes.Child(joystick, "Crosshair/" + cross);
        }
        Scenes.Child(joystick, "joystickImage").AddComponent<Image>();
        joystick.AddComponent<Joystick>();
        joystick.AddComponent<BattleUIManager>();
        Scenes.Child(joystick, "goldPanel").transform.position = new Vector3(100f, 50f, 0f);
        int added = 0;
        vp_GlobalEvent<int>.Register(EventName.GOLDEFFECTADD, n => added += n);

        GameObject coin = ResoucesLoading.Instance.Instantiate(ResoucesLoading.GoldEffect3D, new Vector3(2f, 0f, 10f), Quaternion.identity);
        vp_TargetEvent<int>.Send(coin, EventName.SETDATA, 30);
        coin.GetComponent<GoldEffedtIn3D>().Init();
        EngineLoop.RunFrames(12);
        Assert.Null(joystick.GetComponentInChildren<GoldEffectIn2D>());
        EngineLoop.RunFrames(8);
        Assert.NotNull(joystick.GetComponentInChildren<GoldEffectIn2D>());
        Assert.True(coin.activeSelf);
        EngineLoop.RunFrames(20);
        Assert.Equal(30, added);
        Assert.False(coin.activeSelf);
    }
}
