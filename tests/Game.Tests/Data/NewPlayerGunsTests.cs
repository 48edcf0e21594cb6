using System.Reflection;
using UnityEngine;
using Xunit;

// A new player's hero and guns as the start saves them (hero 301, guns 1, 2 and 3 at star 1) and the tables give
// them: the menu's weapon slot opens the weapon screen on the worn rifle with its name, level and fighting power;
// a battle's player starts alive with the rifle's full magazine; the PVP robots carry guns of their own (ids from 6).
public class NewPlayerGunsTests
{
    static void NewPlayer()
    {
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GunDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(SkillDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        TitleMain.m_isInit = true;
        // The title's Awake sets the game up; no frame runs, so the title's server requests are not sent.
        Scenes.Start();
        Assert.True(GlobalData.IsNewPlayer);
    }

    [Fact]
    public void WeaponScreenNamesTheWornRifleWithItsLevelAndPower()
    {
        NewPlayer();
        UiKit.MenuWeaponSlot().GetComponent<MianWeaponSwitch>().OnPointerClick(null);

        GameObject screen = MainFunc.m_weponMenu;
        Assert.True(screen.activeSelf);
        const string p = "weaponInfoPanel/";
        Assert.Equal("M4A1", UiKit.Text(screen.GetComponent<WeaponCanvasUI>(), p + "name/typeNameText"));
        Assert.Equal("Assault rifle", UiKit.Text(screen.GetComponent<WeaponCanvasUI>(), p + "name/weaponNameText"));
        Assert.Equal("等级.1", UiKit.Text(screen.GetComponent<WeaponCanvasUI>(), p + "level/weaponlevelText"));
        Assert.Equal("260", UiKit.Text(screen.GetComponent<WeaponCanvasUI>(), p + "info/fireText"));   // star 1's 260 at level 1
        Assert.True(screen.transform.Find(p + "dress/dressedImage").gameObject.activeSelf);
        screen.SetActive(false);
    }

    [Fact]
    public void BattlePlayerStartsAliveWithTheRiflesFullMagazine()
    {
        NewPlayer();
        PlayerDataManager saved = PlayerDataManager.GetInstance();
        PlayerData player = BattleKit.Player();
        player.initAll(saved.P_playerData, saved.P_weaponData, saved.P_itemData);   // as the battle's RoleController does
        Assert.Equal(301, SaveManager.Instance.LoadRole());
        Assert.True(player.Hero_CurHP > 0);
        Assert.Equal((int)player.HeroData1.hero_total_HP, (int)player.Hero_CurHP);
        Assert.Equal("M4A1", player.WeaponData.wpn_name);
        Assert.Equal(30, (int)player.WeaponData.Weapon_magazine_size);
        Assert.Equal(8f, (float)player.WeaponData.Weapon_fire_rate, 2);   // star 1's 8 shots/s at level 1
    }

    [Fact]
    public void PvpRobotsCarryTheirOwnGuns()
    {
        NewPlayer();
        PvpManager.CurPvpMode = PvpManager.PVP_MODE.Robot;
        PvpManager.CurPvpType = PvpManager.PVP_TYPE.P_2V2;
        PvpManager.RandomWpnList.Clear();
        PvpManager.Instance.ClearData();
        PvpManager.Instance.AddInitialData();
        var all = PvpManager.PvpTeamDic[PvpManager.PVP_Team.AllTeam];
        Assert.Equal(4, all.Count);
        for (int i = 1; i < all.Count; i++)
        {
            string gun = all[i].m_weaponID;
            Assert.StartsWith("6", gun);
            WeaponData weapon = new WeaponData();
            weapon.LoadDataById(gun + "001");   // as a robot enemy loads it (EnemyModel)
            Assert.Equal(int.Parse(gun), (int)weapon.wpn_ID);
            Assert.True(weapon.Weapon_fire_rate > 0 && weapon.Weapon_magazine_size > 0 && weapon.Weapon_fire_power > 0);
        }
    }
}
