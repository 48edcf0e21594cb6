using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The weapon star screen shows the gun's star, its highest star (wpn_star) and its stats with the upgrade buttons
// below the highest star; upgrading (gold and materials the row asks) raises the gun's saved star by one and shows
// the star success board with the old star.
public class WeaponStarScreenTests
{
    static readonly string[] Stats = { "CE", "Attack", "Penetrate", "Crit", "FireRate", "MagazineSize", "ReloadSpeed", "Accuracy", "Recoil" };

    static void StatPanel(GameObject root, string panel, bool arrows)
    {
        foreach (string stat in Stats)
        {
            UiKit.Build(root, panel + stat + "/Text:Text", panel + stat + "/nextText:Text");
            if (arrows)
            {
                Scenes.Child(root, panel + stat + "/ToImage");
            }
        }
    }

    [Fact]
    public void StarScreenShowsTheStarAndUpgradeRaisesIt()
    {
        EngineLoop.Reset();
        typeof(SkillDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager.GetInstance().initPlayerData();
        GunDataManager.Instance.InitData();
        GunData gun = GunDataManager.Instance.AddGun(1101, 3);
        PlayerDataManager.GetInstance().MoneyChange(3000);
        ItemManager.instance.initItems();
        ItemManager.instance.SetItemNum(201, 1);

        GameObject board = Resources.Load("common/WeaponStarSuccessBoard") as GameObject;
        board.SetActive(false);
        UiKit.Build(board, "StarSuccess/Star/curText:Text", "StarSuccess/Star/nextText:Text", "StarSuccess/start/s0:Image", "StarSuccess/weaponImage:Image",
            "StarSuccess/closeButton:Button", "StarSuccess/closeButton/Image:Image");
        StatPanel(board, "StarSuccess/PanelAll/", false);
        board.AddComponent<UIStarSuccess>();

        const string i = "info/", b = "info/buttonGrid/";
        GameObject root = UiKit.Build(new GameObject("WeaponStar"), "introduce/weaponText:Text", i + "Star/curText:Text", i + "Star/ToImage", i + "Star/nextText:Text",
            i + "BreakThroughImage/leve:Text", b + "upgradeButton:Button", b + "upgradeButton/gold/costGoldNumber:Text", b + "diamondUpgrade:Button",
            b + "diamondUpgrade/numText:Text", i + "grid:HGrid", "name/typeNameText:Text", "name/weaponNameText:Text",
            "start/s0:Image", "start/s1:Image", "start/s2:Image", "start/s3:Image", "start/s4:Image", "startbg/b0", i + "freeButton:Button", i + "max",
            i + "noMaters", i + "needMaters", i + "ButtonBGImage", b + "goldBreak:Button", b + "diamondBreak:Button", b + "goldBreak/gold/costGoldNumber:Text",
            b + "diamondBreak/numText:Text", i + "consumeText", i + "scrollBG");
        StatPanel(root, i + "scrollProperty/PanelAll/", true);
        UiKit.MaterItem(root, i + "grid/materItem");
        root.AddComponent<AudioSource>();
        root.SetActive(false);
        var ui = root.AddComponent<WeaponStarUI>();
        GameObject effect = new GameObject("UpgradeEffect");
        effect.AddComponent<ParticleSystem>();
        ui.UpgradeEffectPrefab = effect;
        root.SetActive(true);
        ui.SetWeaponUI(gun);

        Assert.Equal("AK47", UiKit.Text(ui, "name/typeNameText"));
        Assert.Equal("3 星", UiKit.Text(ui, i + "Star/curText"));
        Assert.Equal(wpn_star.Instance().getById("1101_3", "highest_star"), UiKit.Text(ui, i + "BreakThroughImage/leve"));
        Assert.Equal(WeaponDataManager.instance.GetWeaponData("1101_3").CE.ToString(), UiKit.Text(ui, i + "scrollProperty/PanelAll/CE/Text"));
        Assert.True(UiKit.Shown(ui, b + "upgradeButton"));
        Assert.False(UiKit.Shown(ui, i + "max"));

        UiKit.Press(ui, b + "upgradeButton");
        Assert.Equal(4, (int)GunDataManager.Instance.GetGunDataByWeaponID(1101).WeaponStar);
        UIStarSuccess shown = Object.FindObjectOfType<UIStarSuccess>();
        Assert.NotNull(shown);
        Assert.Equal("3", shown.transform.Find("StarSuccess/Star/curText").GetComponent<Text>().text);
        root.SetActive(false);
        Object.DestroyImmediate(root);
    }
}
