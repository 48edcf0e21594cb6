using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A collect-activity drop (TicketTarget with TicketEffectIn3D and TicketEffectIn2D): a hit target drops the
// activity's 3D ticket (active_collect_local effect_id_3D of the saved drop id) 1.5 m above it; 0.8 s later a 2D
// ticket (effect_id_2D) shows on the battle HUD where the 3D one is on screen and flies 0.5 s into the collect
// panel, which counts the drop's number; the 3D ticket is gone at 1.3 s.
public class TicketDropTests
{
    [Fact]
    public void DroppedTicketFliesIntoTheCollectPanelAndIsCounted()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        SaveManager.Instance.SaveCollectDropID(4);
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject hud = new GameObject("joyStickControl");
        foreach (string path in new[] { "Crosshair/FireCrosshair", "Crosshair/CrouchCrosshair", "Crosshair/snipeCrossHair" })
        {
            Scenes.Child(hud, path);
        }
        Scenes.Child(hud, "joystickImage").AddComponent<Image>();
        Transform panel = Scenes.Child(hud, "collectPanel").transform;
        panel.position = new Vector3(3f, 2f, 0f);
        hud.AddComponent<BattleUIManager>();
        hud.AddComponent<Joystick>();
        AiKit.Pools();
        PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools["MyGame"];
        foreach (System.Type effect in new[] { typeof(TicketEffectIn3D), typeof(TicketEffectIn2D) })
        {
            GameObject prefab = new GameObject(effect == typeof(TicketEffectIn3D) ? "ef_ticket_3D" : "ef_ticket_2D");
            prefab.SetActive(false);
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent(effect);
            pool.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab));
        }
        int counted = 0;
        vp_GlobalEvent<ObscuredInt>.Register(EventName.COLLECTDROPITEM, num => counted += num);
        GameObject target = new GameObject("enemy");
        target.transform.position = new Vector3(1f, 0f, 10f);
        target.AddComponent<TicketTarget>();
        EngineLoop.RunFrames(1);
        Transform Active(string name) => pool.transform.Cast<Transform>().Concat(hud.transform.Cast<Transform>())
            .SingleOrDefault(t => t.gameObject.activeSelf && t.name.StartsWith(name));

        vp_TargetEvent<int>.Send(target, EventName.COLLECTITEMEFFECTCREATE, 3);
        Assert.Equal(new Vector3(1f, 1.5f, 10f), Active("ef_ticket_3D").position);
        EngineLoop.RunFrames(22);
        Assert.Null(Active("ef_ticket_2D"));
        EngineLoop.RunFrames(4);   // 0.87 s
        Transform ticket = Active("ef_ticket_2D");
        Assert.Same(hud.transform, ticket.parent);
        Assert.Equal(0, counted);
        EngineLoop.RunFrames(20);
        Assert.Equal(3, counted);
        Assert.Null(Active("ef_ticket_2D"));
        Assert.Null(Active("ef_ticket_3D"));
    }
}
