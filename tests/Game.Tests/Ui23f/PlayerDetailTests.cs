using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The player detail board (PlayerDetail): fighting power = the combat of each equipped gun + the hero's equipment
// bonus + the hero_up.txt bonus of the hero's level; the hero's totals (crit, weapon and item power as percents, item
// cooldown without its sign) and the saved battle statistics; the property page shows first, ShowCurInfo(1) the other.
public class PlayerDetailTests
{
    [Fact]
    public void ShowsFightingPowerTotalsAndStatistics()
    {
        EngineLoop.Reset();
        // A new player as the title makes one: the hero 301 and the guns of initial_info, read from the shipped tables.
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GunDataManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerDataManager pd = PlayerDataManager.GetInstance();
        WeaponDataManager.instance.weaponDataInitLocal();
        pd.initDefaultData();
        SaveManager.Instance.SaveRole(301);
        GunDataManager.Instance.Compatible();
        pd.initPlayerData();
        pd.initWeapenData();
        var game = pd.P_gameData;
        game.m_KillNum = 42;
        game.m_HeadShootNum = 7;
        pd.P_gameData = game;
        PlayerPrefs.SetInt("SuccessNum", 9);
        PlayerPrefs.SetInt("FailNum", 4);
        PlayerPrefs.SetInt("CommboNum", 15);

        const string r = "roleInfoBoard/";
        const string pp = r + "PanelPropertyInfo/";
        const string ps = r + "PanelStatisInfo/";
        GameObject go = Build(new GameObject("PlayerDetail"), r + "fightInfoText:Text", pp + "TextHp/hpInfoPanel/greenInfo:Text",
            pp + "TextDef/defenseInfoPanel/greenInfo:Text", pp + "TextSpeed/moveInfoPanel/greenInfo:Text", pp + "TextCri/criInfoPanel/greenInfo:Text",
            pp + "TextWapenHurt/weapenhurtPanel/greenInfo:Text", pp + "TextItemPower/itemPowerPanel/greenInfo:Text",
            pp + "TextItemCd/itemCdPanel/greenInfo:Text", ps + "TextKill/killInfoPanel/greenInfo:Text", ps + "TextHeadShoot/headShootInfoPanel/greenInfo:Text",
            ps + "TextLevelStar/levelStarInfoPanel/greenInfo:Text", ps + "TextPassLevel/passLeveltPanel/greenInfo:Text",
            ps + "TextMaxLevel/maxLevelPanel/greenInfo:Text", ps + "TextLevelFail/levelFailPanel/greenInfo:Text", ps + "TextMaxKill/maxKillPanel/greenInfo:Text");
        PlayerDetail detail = go.AddComponent<PlayerDetail>();

        int levelBonus = hero_up.Instance().getIntById("301001", "hero_combat_add");
        Assert.Equal((260 + 435 + 254 + 110 + levelBonus).ToString(), Text(detail, r + "fightInfoText"));
        Assert.Equal("1400", Text(detail, pp + "TextHp/hpInfoPanel/greenInfo"));
        Assert.Equal("7%", Text(detail, pp + "TextCri/criInfoPanel/greenInfo"));
        Assert.Equal("2%", Text(detail, pp + "TextWapenHurt/weapenhurtPanel/greenInfo"));
        Assert.Equal("5%", Text(detail, pp + "TextItemPower/itemPowerPanel/greenInfo"));
        Assert.Equal("0.05", Text(detail, pp + "TextItemCd/itemCdPanel/greenInfo"));
        Assert.Equal("42", Text(detail, ps + "TextKill/killInfoPanel/greenInfo"));
        Assert.Equal("7", Text(detail, ps + "TextHeadShoot/headShootInfoPanel/greenInfo"));
        Assert.Equal("9", Text(detail, ps + "TextPassLevel/passLeveltPanel/greenInfo"));
        Assert.Equal("4", Text(detail, ps + "TextLevelFail/levelFailPanel/greenInfo"));
        Assert.Equal("15", Text(detail, ps + "TextMaxKill/maxKillPanel/greenInfo"));
        Assert.True(Shown(detail, r + "PanelPropertyInfo"));
        Assert.False(Shown(detail, r + "PanelStatisInfo"));
        detail.ShowCurInfo(1);
        Assert.True(Shown(detail, r + "PanelStatisInfo"));
        Assert.False(Shown(detail, r + "PanelPropertyInfo"));
    }
}
