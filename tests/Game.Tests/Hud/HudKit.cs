using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The battle HUD (joyStickControl) with the buttons, crosshairs and weapon panel its scripts look up, and the
// player's weapons as the tables give the saved default guns at star 1, level 1: the M4A1 rifle in hand (30 rounds,
// 8 shots/s, 2 s reload) and the AWM sniper rifle (5 rounds, 1 shot/s).
sealed class HudKit : IDisposable
{
    public readonly GameObject Joy;
    public readonly PlayerData Data;
    readonly vp_GlobalCallbackReturn<PlayerData> m_get;
    readonly List<Action> m_undo = new List<Action>();
    readonly HeroWeaponData[] m_oldWeapons;
    readonly bool m_guide;

    public HudKit(bool scripts = true)
    {
        m_guide = GuideSystem.m_isOpen;
        GuideSystem.m_isOpen = false;
        Time.timeScale = 1f;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        PlayerDataManager.GetInstance().m_battlebuffID = 0;
        ItemManager.instance.initItems();
        HeroWeaponData carbine = Weapon(1);
        m_oldWeapons = PlayerDataManager.GetInstance().m_weaponData;
        PlayerDataManager.GetInstance().m_weaponData = new[] { carbine, Weapon(2), new HeroWeaponData() };
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        Data = player.AddComponent<PlayerData>();
        Data.WeaponData = carbine;
        m_get = () => Data;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, m_get);

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<FPSCameraController>();
        Joy = new GameObject("joyStickControl");
        Joy.AddComponent<BattleUIManager>();
        Controls(Joy, scripts);
    }

    // The battle's pause board as the art has it (ActiveStateToggler on BattleCanvas/Panel/pause, closed): its exit, its
    // bounty note, and the HUD's UI camera it raises.
    public static ActiveStateToggler PauseBoard()
    {
        GameObject canvas = new GameObject("BattleCanvas");
        Scenes.Child(canvas, "UICamera").AddComponent<Camera>();
        GameObject board = UiKit.Build(Scenes.Child(canvas, "Panel/pause"), "exitGame:Button", "Pausetext:Text");
        ActiveStateToggler toggler = board.AddComponent<ActiveStateToggler>();
        board.SetActive(false);
        return toggler;
    }

    // The controls on a battle HUD's object (joyStickControl): crosshairs, reload effect, buttons, grenade items and
    // weapon panel, with their scripts unless told not.
    public static void Controls(GameObject joy, bool scripts = true)
    {
        Scenes.Child(joy, "Crosshair/CrouchCrosshair/grenadesProgress").AddComponent<Image>();
        Scenes.Child(joy, "Crosshair/CrouchCrosshair/crossHairImage");
        GameObject fire = Scenes.Child(joy, "Crosshair/FireCrosshair");
        foreach (string arm in new[] { "Left", "Right", "Up", "Down" }) Scenes.Child(fire, "CrosshairImage/crossFire" + arm);
        Scenes.Child(fire, "CrossFireHit").AddComponent<Image>();
        Scenes.Child(joy, "Crosshair/snipeCrossHair/snipeCrossHairImage").SetActive(false);
        Scenes.Child(joy, "addBulletEffect/addBulletEffectImage/addbullet_progress").AddComponent<Image>();
        Scenes.Child(joy, "addBulletEffect/addBulletEffectImage/addbullet_text").AddComponent<Text>();
        joy.transform.Find("addBulletEffect/addBulletEffectImage").gameObject.SetActive(false);
        foreach (string b in new[] { "addBulletButton", "crouchButton", "fireButton", "leftDirection", "rightDirection" }) Button(joy, b);
        Scenes.Child(joy, "addBulletButton/SelectImage").AddComponent<Image>();
        foreach (string item in new[] { "item_1", "item_2" })
        {
            GameObject go = Button(joy, "itemManager/" + item);
            Scenes.Child(go, "ef_daojushiqu");
            Scenes.Child(go, "TempText").AddComponent<Text>();
            Scenes.Child(go, "Text").AddComponent<Text>();
            Scenes.Child(go, "Image").AddComponent<Image>();
            Scenes.Child(go, "item_progress").AddComponent<Image>();
        }
        GameObject wp = Scenes.Child(joy, "wp_change");
        Scenes.Child(wp, "reloadbulletNum").AddComponent<Text>();
        Scenes.Child(wp, "reloadTimeCount").AddComponent<Image>();
        for (int i = 1; i <= 3; i++)
        {
            Scenes.Child(wp, "weapon_" + i).AddComponent<Image>().sprite = Sprite.Create(new Texture2D(), new Rect(0, 0, 4, 4), Vector2.zero);
            Scenes.Child(wp, "wp_change_" + i).AddComponent<Image>();
        }
        if (!scripts) return;
        fire.AddComponent<FireCrosshairEffect>();
        joy.transform.Find("addBulletButton").gameObject.AddComponent<AddBulletButtonPress>();
        joy.transform.Find("crouchButton").gameObject.AddComponent<CrouchButtonPress>();
        joy.transform.Find("fireButton").gameObject.AddComponent<FireButtonPress>();
        joy.transform.Find("itemManager/item_1").gameObject.AddComponent<ThrowGrenades>();
        joy.transform.Find("itemManager/item_2").gameObject.AddComponent<ThrowGrenades>();
        wp.AddComponent<ChangeWeapon>();
    }

    static HeroWeaponData Weapon(int id)
    {
        HeroWeaponData w = new HeroWeaponData();
        w.LoadDataByIdAndLevel(id.ToString(), 1, 1);
        return w;
    }

    public GameObject Button(string path) => Button(Joy, path);

    static GameObject Button(GameObject joy, string path)
    {
        GameObject go = Scenes.Child(joy, path);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        return go;
    }

    public GameObject Find(string path) => Joy.transform.Find(path).gameObject;

    public T Get<T>(string path) => Joy.transform.Find(path).GetComponent<T>();

    // Counts each send of a no-argument message until the kit is disposed.
    public Func<int> Count(string name)
    {
        int n = 0;
        vp_GlobalCallback cb = () => n++;
        vp_GlobalEvent.Register(name, cb);
        m_undo.Add(() => vp_GlobalEvent.Unregister(name, cb));
        return () => n;
    }

    // Records each argument a one-argument message is sent with.
    public List<T> Log<T>(string name)
    {
        List<T> log = new List<T>();
        vp_GlobalCallback<T> cb = v => log.Add(v);
        vp_GlobalEvent<T>.Register(name, cb);
        m_undo.Add(() => vp_GlobalEvent<T>.Unregister(name, cb));
        return log;
    }

    public void Dispose()
    {
        foreach (Action undo in m_undo) undo();
        vp_GlobalEventReturn<PlayerData>.Unregister(EventName.GETPLAYERDATA, m_get);
        PlayerDataManager.GetInstance().m_weaponData = m_oldWeapons;
        GuideSystem.m_isOpen = m_guide;
    }
}
