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
        // A new player's first battle (BattleKit: level 2 with the hero 301 and the guns of initial_info, read from the
        // shipped tables), where the player's shots at the head (its collider on the enemy layer, as the rifleman's
        // prefab has it) down the rifleman of row 6; the battle HUD's combo and headshot badge count the kill as the game
        // counts it, and the game saves the counts.
        typeof(SaveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        BattleKit.Battle(atTitle: () => BattleKit.EnemyHead("actor/enemy/enemy1"));
        PlayerData player = BattleKit.Player();
        vp_GlobalEvent.Send(EventName.PLAYER_FIRST_ARRIVED);
        EngineLoop.RunFrames(62);
        GameStatistics.ResetData(); // the battle's counts (best combo) fresh, as a replayed battle resets them
        BattleKit.KillBadges();
        EnemyModel rifleman = EnemyBornManager.Instance.GetEnemy("6");
        player.transform.position = new Vector3(2f, 0f, 6f);
        EngineLoop.Step();
        BattleKit.ShootDown(player, rifleman);
        Assert.True(rifleman.EnemyDead);
        Assert.Equal(1, (int)SaveManager.Instance.LoadGameData().m_HeadShootNum);
        PlayerDataManager pd = PlayerDataManager.GetInstance();
        pd.initPlayerData();
        pd.initWeapenData();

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
        Assert.Equal("1", Text(detail, ps + "TextKill/killInfoPanel/greenInfo"));
        Assert.Equal("1", Text(detail, ps + "TextHeadShoot/headShootInfoPanel/greenInfo"));
        Assert.Equal("1", Text(detail, ps + "TextMaxKill/maxKillPanel/greenInfo"));
        // The battle is neither won nor lost: no passed or failed level is counted.
        Assert.Equal("0", Text(detail, ps + "TextPassLevel/passLeveltPanel/greenInfo"));
        Assert.Equal("0", Text(detail, ps + "TextLevelFail/levelFailPanel/greenInfo"));
        Assert.True(Shown(detail, r + "PanelPropertyInfo"));
        Assert.False(Shown(detail, r + "PanelStatisInfo"));
        detail.ShowCurInfo(1);
        Assert.True(Shown(detail, r + "PanelStatisInfo"));
        Assert.False(Shown(detail, r + "PanelPropertyInfo"));
    }
}
