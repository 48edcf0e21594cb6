using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A game component under the engine loop: Awake finds its children, Start and Update run, a coroutine waits.
public class EngineLoopTests
{
    static CountDownView MakeCountDown(out Text num)
    {
        EngineLoop.Reset();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject go = new GameObject("CountDown");
        go.AddComponent<AudioSource>();
        Scenes.Child(go, "Time/SliderImage").AddComponent<Image>();
        num = Scenes.Child(go, "Time/NumText").AddComponent<Text>();
        return go.AddComponent<CountDownView>();
    }

    [Fact]
    public void CountDownStartsCountsDownAndClosesWhenTimeIsOver()
    {
        CountDownView view = MakeCountDown(out Text num);
        int started = 0, over = 0;
        view.m_onTimeStart = () => started++;
        view.m_onTimeover = () => over++;
        view.Init(new CountDownData(2f));

        EngineLoop.Step();
        Assert.Equal(1, started);
        Assert.Equal("2", num.text);

        EngineLoop.RunFrames(30);
        Assert.Equal("1", num.text);
        Assert.Equal(0, over);

        EngineLoop.RunFrames(40);
        Assert.Equal(1, over);
        Assert.False(view.gameObject.activeSelf);
    }

    [Fact]
    public void PlayEffectWaitsItsLifetimeAndPersistentTimeThenHidesTheEffect()
    {
        CountDownView view = MakeCountDown(out Text num);
        GameObject effect = new GameObject("effect");
        ParticleSystem system = Scenes.Child(effect, "spark").AddComponent<ParticleSystem>();
        system.startLifetime = 0.5f;
        view.StartCoroutine(EffectUtil.PlayEffect(effect, false, 1f));

        EngineLoop.RunFrames(30);
        Assert.True(effect.activeSelf);
        Assert.True(system.isPlaying);

        EngineLoop.RunFrames(30);
        Assert.False(effect.activeSelf);
        Assert.False(system.enableEmission);
    }
}
