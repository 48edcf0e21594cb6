using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// An enemy's hit-scan shot at the player (a bullet told CREATE_BULLET by the enemy's gun): the ray reaches the
// player's collider, whose damage target (ColliderCache) is the player's PlayerDamage; it lowers the hero's HP
// (PlayerData) by the enemy's attack less the player's defence, the hit that empties it sends the HP bar the empty
// HP it ends the battle on (HPProgressUpdate), and later hits are not taken.
public class PlayerDamageTests
{
    [Fact]
    public void EnemyHitsLowerThePlayersHpUntilHeDies()
    {
        EngineLoop.Reset();
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SaveKit.Restart();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        PlayerDataManager players = PlayerDataManager.GetInstance();
        players.GameBegin();
        new GameObject("SkillManager").AddComponent<SkillManager>();
        AiKit.Pools();

        // the player's prefab: head and body points with their colliders on the player's layer
        GameObject police = new GameObject("Police");
        police.SetActive(false);
        police.layer = Layers.Police;
        police.AddComponent<AudioSource>();
        GameObject head = Scenes.Child(police, "head");
        head.AddComponent<HitPoint>();
        GameObject body = Scenes.Child(police, "body");
        body.AddComponent<BodyPoint>();
        foreach (GameObject part in new[] { head, body })
        {
            part.layer = Layers.Police;
            part.AddComponent<BoxCollider>();
        }
        PlayerData data = police.AddComponent<PlayerData>();
        police.AddComponent<PlayerDamage>();
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        data.initAll(players.P_playerData, players.P_weaponData, players.P_itemData);
        police.SetActive(true);
        EngineLoop.RunFrames(1);
        EnemyModel enemy = AiKit.Enemy();
        enemy.SetData("1");
        enemy.transform.position = new Vector3(0f, 0f, 10f);
        var bar = new List<float>();
        vp_GlobalEvent<float>.Register(EventName.UPDATEPROGRESS, bar.Add);

        int hp = data.Hero_CurHP;
        Assert.True(hp > 0);
        for (int hits = 0; data.Hero_CurHP > 0 && hits <= hp; hits++)
        {
            int before = data.Hero_CurHP;
            BattleKit.HitScan(ResoucesLoading.ENEMY_BULLET, enemy, enemy.transform.position, data.transform);
            Assert.True(data.Hero_CurHP < before);
            Assert.Equal((float)data.Hero_CurHP, bar[bar.Count - 1]);
        }
        Assert.True(bar[bar.Count - 1] <= 0f);

        int updates = bar.Count, left = data.Hero_CurHP;
        BattleKit.HitScan(ResoucesLoading.ENEMY_BULLET, enemy, enemy.transform.position, data.transform);
        Assert.Equal(left, (int)data.Hero_CurHP);
        Assert.Equal(updates, bar.Count);
        vp_GlobalEvent<float>.Unregister(EventName.UPDATEPROGRESS, bar.Add);
    }
}
