using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The weapon skill screen shows the gun's skill (SkillConfig/SkillPromote: name, level, damage), its upgrade buttons
// while the level is below the highest and the gun's star above the skill's limit, and the materials the next level
// costs; a gold upgrade pays the gold and materials, raises the level and, at the highest level, shows "max".
public class WeaponSkillScreenTests
{
    [Fact]
    public void GoldUpgradePaysAndRaisesTheSkillToItsMax()
    {
        EngineLoop.Reset();
        typeof(SkillDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.initPlayerData();
        GunDataManager.Instance.InitData();
        GunData gun = GunDataManager.Instance.AddGun(2, 2);
        ItemManager.instance.initItems();
        ItemManager.instance.SetItemNum(201, 1);
        player.MoneyChange(1000);
        int gold = player.GoldMoney;
        const string i = "info/";
        GameObject root = UiKit.Build(new GameObject("WeaponSkill"), "introduce/weaponText:Text", "name/typeNameText:Text", "name/weaponNameText:Text",
            "start/s0:Image", "start/s1:Image", "start/s2:Image", "start/s3:Image", "startbg/b0", "startbg/b1", i + "icon/iconImage:Image",
            i + "name/nameText:Text", i + "name/levelText:Text", i + "name/attackText:Text", i + "skillDesText:Text", i + "grid:HGrid", i + "noMaters",
            i + "needMaters", i + "materText", i + "max", i + "ButtonBGImage", i + "buttonGrid/diamondUpgrade:Button", i + "buttonGrid/diamondUpgrade/numText:Text",
            i + "buttonGrid/goldUpgrade:Button", i + "buttonGrid/goldUpgrade/numText:Text", i + "limit", i + "limit/DesText:Text");
        UiKit.MaterItem(root, i + "grid/materItem");
        root.SetActive(false);
        var ui = root.AddComponent<WeaponSkillUI>();
        GameObject effect = new GameObject("UpgradeEffect");
        effect.AddComponent<ParticleSystem>();
        ui.UpgradeEffectPrefab = effect;
        root.SetActive(true);
        ui.SetUIData(gun);

        Assert.Equal("AWM", UiKit.Text(ui, "name/typeNameText"));
        Assert.Equal("Laser Beam", UiKit.Text(ui, i + "name/nameText"));
        Assert.Equal("等 级：1", UiKit.Text(ui, i + "name/levelText"));
        Assert.Equal("伤 害:" + SkillPromote.Instance().getIntById("2_1", "skill_damage"), UiKit.Text(ui, i + "name/attackText"));
        Assert.True(UiKit.Shown(ui, i + "buttonGrid/goldUpgrade"));
        Assert.False(UiKit.Shown(ui, i + "max"));
        Assert.False(UiKit.Shown(ui, i + "limit"));
        int needGold = SkillPromote.Instance().getIntById("2_1", "skill_gold");
        Assert.Equal(string.Format("<color=#ffffff>{0}</color>", needGold), UiKit.Text(ui, i + "buttonGrid/goldUpgrade/numText"));
        Transform row = root.transform.Find(i + "grid").GetChild(1);
        Assert.Equal("1/1", row.Find("count").GetComponent<Text>().text);

        UiKit.Press(ui, i + "buttonGrid/goldUpgrade");
        Assert.Equal(gold - needGold, (int)player.GoldMoney);
        Assert.Equal(0, ItemManager.instance.getItemNumById(201));
        Assert.Equal("等 级：2", UiKit.Text(ui, i + "name/levelText"));
        Assert.True(UiKit.Shown(ui, i + "max"));
        Assert.False(UiKit.Shown(ui, i + "buttonGrid/goldUpgrade"));
        root.SetActive(false);
        Object.DestroyImmediate(root);
    }
}
