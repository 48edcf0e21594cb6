using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The settings' music switch (SwitchManager "musicVol"): switching music off stops the title's music that is playing
// (PlayerDataManager sends MUSICSTOP, the audio manager stops it); switching it on plays it again.
public class MusicSwitchTests
{
    static bool TitleMusicPlays()
    {
        return GameObject.Find("AudioMusicManager").GetComponents<AudioSource>().Any(s => s.isPlaying && s.clip.name == "BG_out_music");
    }

    [Fact]
    public void SwitchingMusicOffStopsThePlayingMusicAndOnPlaysItAgain()
    {
        // A new run of the program: the title reads the player's data, and no sound is left paused by another test.
        TitleMain.m_isInit = true;
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(PlayerDataManager).GetField("m_PlayerDatamanager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        AudioMusicManager.RecoverAllEffect();
        Scenes.Start();
        EngineLoop.RunFrames(170);
        Assert.True(TitleMusicPlays());

        GameObject music = new GameObject("musicVol");
        music.SetActive(false);
        UiKit.Build(music, "Button", "Text:Text", "onImage:Image").AddComponent<SwitchManager>();
        music.SetActive(true);
        music.GetComponent<Button>().onClick.Invoke();
        Assert.False(TitleMusicPlays());
        EngineLoop.RunFrames(30);
        Assert.False(TitleMusicPlays());

        music.GetComponent<Button>().onClick.Invoke();
        Assert.True(TitleMusicPlays());
    }
}
