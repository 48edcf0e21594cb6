using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameDefine;

// Damage to the player (PlayerData.ChangeHp) as the battle HUD shows it: the HP bar (HPProgressUpdate) fills by
// the HP left, healing stops at the hero's total HP; a hit flashes the hurt screen (PlayerHurtEffect) for half a
// second, and under 30 % HP the screen keeps pulsing and the low-HP warning is on.
public class PlayerHurtTests
{
    [Fact]
    public void HitsEmptyTheBarAndFlashTheHurtScreen()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        E_GameState state = PlayerDataManager.GetInstance().m_gameState;
        PlayerDataManager.GetInstance().m_gameState = E_GameState.E_GamePlay;
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        GameObject player = new GameObject("Player");
        player.SetActive(false);
        player.AddComponent<AudioSource>();
        PlayerData data = player.AddComponent<PlayerData>();
        SaveManager.Instance.SaveRole(301);
        data.HeroData1 = new HeroData(301, 1);
        int hp = data.HeroData1.hero_total_HP;
        Assert.True(hp > 0);
        data.Hero_CurHP = hp;
        vp_GlobalEventReturn<PlayerData>.Register(EventName.GETPLAYERDATA, () => data);
        bool lowHp = false;
        vp_GlobalEvent<bool>.Register(EventName.UIHPEFEECT, on => lowHp = on);

        new GameObject("fireButton");
        Text text = new GameObject("hpProgressText").AddComponent<Text>();
        GameObject bar = new GameObject("hpProgress");
        Image fill = bar.AddComponent<Image>();
        HPProgressUpdate progress = bar.AddComponent<HPProgressUpdate>();
        GameObject hurt = new GameObject("hurt");
        Image screen = hurt.AddComponent<Image>();
        hurt.AddComponent<PlayerHurtEffect>();
        EngineLoop.RunFrames(1);
        Assert.Equal(hp + "/" + hp, text.text);
        Assert.Equal(0f, screen.color.a);

        int left = hp - hp / 4;
        data.ChangeHp(left - hp);
        Assert.Equal(left + "/" + hp, text.text);
        Assert.Equal((float)left / hp, fill.fillAmount, 4);
        Assert.Equal(1f, screen.color.a);
        Assert.False(lowHp);
        EngineLoop.RunFrames(20);
        Assert.Equal(0f, screen.color.a);

        data.ChangeHp(hp * 15 / 100 - left);
        Assert.Equal(hp * 15 / 100 + "/" + hp, text.text);
        Assert.Equal(100f * (hp * 15 / 100) / hp, progress.GetHpPercent(), 3);
        Assert.True(lowHp);
        var alphas = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            EngineLoop.RunFrames(1);
            alphas.Add(screen.color.a);
        }
        Assert.Contains(alphas, a => a > 0.5f);
        Assert.Contains(alphas, a => a < 0.5f);

        data.ChangeHp(hp * 3);
        Assert.Equal(hp + "/" + hp, text.text);
        Assert.False(lowHp);
        PlayerDataManager.GetInstance().m_gameState = state;
    }
}
