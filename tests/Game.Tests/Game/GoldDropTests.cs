using System.Linq;
using UnityEngine;
using Xunit;

// Loot of the golden modes (GoldTarget with GoldEffedtIn3D): a hit target drops its coins 1.5 m above it (diamonds
// in Golden 2) carrying the hit's amount; half a second later the matching HUD coin appears on the battle HUD with
// that amount, and the 3D drop is gone after a second.
public class GoldDropTests
{
    [Fact]
    public void GoldenTwoTargetDropsDiamondsThatMoveOntoTheHud()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        EN_MODETYPE mode = GoldenStatic.m_curModeType;
        GoldenStatic.m_curModeType = EN_MODETYPE.E_Golden2;
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject hud = new GameObject("joyStickControl");
        foreach (string path in new[] { "Crosshair/FireCrosshair", "Crosshair/CrouchCrosshair", "Crosshair/snipeCrossHair" })
        {
            Scenes.Child(hud, path);
        }
        Scenes.Child(hud, "joystickImage").AddComponent<UnityEngine.UI.Image>();
        hud.AddComponent<BattleUIManager>();
        hud.AddComponent<Joystick>();
        Transform center = new GameObject("CenterPoint_1").transform;
        vp_GlobalEventReturn<Transform>.Register(EventName.BATTLEGROUNDCENTER, () => center);
        AiKit.Pools(ResoucesLoading.GoldEffect3D, ResoucesLoading.GoldEffect2D);
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        foreach (string name in new[] { ResoucesLoading.DiamondEffect3D, ResoucesLoading.DiamondEffect2D })
        {
            GameObject prefab = new GameObject(name);
            prefab.SetActive(false);
            prefab.AddComponent<AudioSource>();
            if (name == ResoucesLoading.DiamondEffect3D)
            {
                prefab.AddComponent<GoldEffedtIn3D>();
            }
            else
            {
                prefab.AddComponent<GoldEffectIn2D>();
            }
            pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        }
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(-2f, 0f, 8f);
        target.AddComponent<GoldTarget>();
        EngineLoop.RunFrames(1);
        Transform Active(string name) => pool.transform.Cast<Transform>().Concat(hud.transform.Cast<Transform>())
            .SingleOrDefault(t => t.gameObject.activeSelf && t.name.StartsWith(name));
        int added = 0;
        vp_GlobalEvent<int>.Register(EventName.GOLDEFFECTADD, n => added += n);

        vp_TargetEvent<int>.Send(target, EventName.GOLDEFFECTCREATE, 40);
        Assert.Null(Active(ResoucesLoading.GoldEffect3D));
        Assert.Equal(new Vector3(-2f, 1.5f, 8f), Active(ResoucesLoading.DiamondEffect3D).position);
        EngineLoop.RunFrames(13);
        Assert.Null(Active(ResoucesLoading.DiamondEffect2D));
        EngineLoop.RunFrames(3);   // 0.53 s
        Assert.Same(hud.transform, Active(ResoucesLoading.DiamondEffect2D).parent);
        EngineLoop.RunFrames(20);
        Assert.Equal(40, added);
        Assert.Null(Active(ResoucesLoading.DiamondEffect3D));
        GoldenStatic.m_curModeType = mode;
    }
}
