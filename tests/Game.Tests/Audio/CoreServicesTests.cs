using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's core services as its own classes call them, run each frame by the game's ManagerUpdater: TimerUtil through
// GameCommomHandle (going on over a scene load), AudioMusicManager through CountDownView.
public class CoreServicesTests
{
    [Fact]
    public void LerpPositionStepsOnItsScheduleOverASceneLoadAndStopsWhenCancelled()
    {
        EngineLoop.Reset();
        Transform target = new GameObject("target").transform;
        Object.DontDestroyOnLoad(target.gameObject);
        GameCommomHandle.GetInstance().LerpPosition(target, new Vector3(10f, 0f, 0f), 0.5f, 0.1f);
        Assert.Equal(0f, target.localPosition.x);

        EngineLoop.Step();
        Assert.Equal(5f, target.localPosition.x, 3);
        Application.LoadLevel(0);
        EngineLoop.Step();
        Assert.Equal(5f, target.localPosition.x, 3);
        EngineLoop.RunFrames(3);
        Assert.Equal(7f, target.localPosition.x, 3);

        GameCommomHandle.GetInstance().CancelLerpPosition();
        EngineLoop.RunFrames(30);
        Assert.Equal(7f, target.localPosition.x, 3);
    }

    [Fact]
    public void CountDownPlaysItsWarningSwitchesToTheFastOneAndStopsWhenHidden()
    {
        EngineLoop.Reset();
        AudioMusicManager.RecoverAllEffect();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject go = new GameObject("CountDown");
        go.AddComponent<AudioSource>();
        Scenes.Child(go, "Time/SliderImage").AddComponent<Image>();
        Scenes.Child(go, "Time/NumText").AddComponent<Text>();
        CountDownView view = go.AddComponent<CountDownView>();
        view.m_warnClips = new[] { new AudioClip { name = "warn_slow" }, new AudioClip { name = "warn_fast" } };
        go.SetActive(false);
        go.SetActive(true);
        Assert.True(AudioMusicManager.CheckIsPlayingEffect("warn_slow"));

        view.Init(new CountDownData(5f));
        EngineLoop.Step();
        Assert.False(AudioMusicManager.CheckIsPlayingEffect("warn_slow"));
        Assert.True(AudioMusicManager.CheckIsPlayingEffect("warn_fast"));

        go.SetActive(false);
        Assert.False(AudioMusicManager.CheckIsPlayingEffect("warn_fast"));
    }
}
