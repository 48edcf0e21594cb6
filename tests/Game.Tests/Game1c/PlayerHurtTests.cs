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
        data.HeroData1 = new HeroData { hero_total_HP = 200 };
        data.Hero_CurHP = 200;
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
        Assert.Equal("200/200", text.text);
        Assert.Equal(0f, screen.color.a);

        data.ChangeHp(-50);
        Assert.Equal("150/200", text.text);
        Assert.Equal(0.75f, fill.fillAmount);
        Assert.Equal(1f, screen.color.a);
        Assert.False(lowHp);
        EngineLoop.RunFrames(20);
        Assert.Equal(0f, screen.color.a);

        data.ChangeHp(-120);
        Assert.Equal("30/200", text.text);
        Assert.Equal(15f, progress.GetHpPercent(), 3);
        Assert.True(lowHp);
        var alphas = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            EngineLoop.RunFrames(1);
            alphas.Add(screen.color.a);
        }
        Assert.Contains(alphas, a => a > 0.5f);
        Assert.Contains(alphas, a => a < 0.5f);

        data.ChangeHp(500);
        Assert.Equal("200/200", text.text);
        Assert.False(lowHp);
        PlayerDataManager.GetInstance().m_gameState = state;
    }
}
