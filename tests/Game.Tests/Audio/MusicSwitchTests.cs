using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The settings' music switch (SwitchManager "musicVol"): switching music off stops the title's music that is playing
// (PlayerDataManager sends MUSICSTOP, the audio manager stops it) and it stays off while the sound effects are switched
// off and on; switching it on plays it again.
public class MusicSwitchTests
{
    static bool TitleMusicPlays()
    {
        return GameObject.Find("AudioMusicManager").GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == "BG_out_music");
    }

    static Button Switch(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        UiKit.Build(go, "Button", "Text:Text", "onImage:Image").AddComponent<SwitchManager>();
        go.SetActive(true);
        return go.GetComponent<Button>();
    }

    [Fact]
    public void SwitchingMusicOffStopsThePlayingMusicAndOnPlaysItAgain()
    {
        // Back on the title later in a run, with new level and player data (the player data listening as the first
        // title's set-up left it) and no sound left paused by another test.
        TitleMain.m_isInit = false;
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AudioMusicManager.RecoverAllEffect();
        Scenes.Start();
        PlayerDataManager.GetInstance().Init();
        EngineLoop.RunFrames(170);
        Assert.True(TitleMusicPlays());

        Button music = Switch("musicVol");
        music.onClick.Invoke();
        Assert.False(TitleMusicPlays());
        EngineLoop.RunFrames(30);
        Assert.False(TitleMusicPlays());

        // The sound effects switched off and on again resume the effects, not the music switched off.
        Button effects = Switch("musicEffect");
        effects.onClick.Invoke();
        effects.onClick.Invoke();
        Assert.False(TitleMusicPlays());

        music.onClick.Invoke();
        Assert.True(TitleMusicPlays());
    }
}
