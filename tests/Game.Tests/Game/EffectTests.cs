using UnityEngine;
using Xunit;

// A configured effect (CommomEffect, its effectConfig row read by EffectInfo) is made hidden at its parent from the
// row's path, shown after the delay asked, and hidden again when the row's play time is up. A sound effect
// (SingleVoiceEffect) plays its clip, looping if asked, after its delay. A robot's random box buff (RandomBoxEffect)
// shows the buff's effect (heal, defence or attack) under the robot, made once; hiding turns it off.
public class EffectTests
{
    [Fact]
    public void ConfiguredEffectShowsAfterItsDelayAndHidesAfterItsPlayTime()
    {
        EngineLoop.Reset();
        Transform muzzle = new GameObject("muzzle").transform;
        muzzle.position = new Vector3(1f, 2f, 3f);
        CommomEffect effect = new CommomEffect();
        effect.CreateEffect(muzzle, 1);
        GameObject made = effect.m_Audio.gameObject;
        Assert.Equal("ef_boss_muzzle(Clone)", made.name);
        Assert.False(made.activeSelf);
        Assert.Equal(muzzle.position, made.transform.position);
        Assert.Equal(1f, effect.m_effectinfo.m_playTime);

        effect.ShowEffect(true, 0.2f);
        EngineLoop.RunFrames(5);
        Assert.False(made.activeSelf);
        EngineLoop.RunFrames(3);
        Assert.True(made.activeSelf);
        EngineLoop.RunFrames(25);
        Assert.False(made.activeSelf);
    }

    [Fact]
    public void SoundEffectPlaysItsClipAfterItsDelay()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("fire_sound");
        go.SetActive(false);
        AudioSource source = go.AddComponent<AudioSource>();
        SingleVoiceEffect voice = go.AddComponent<SingleVoiceEffect>();
        voice.m_DelayTime = 0.5f;
        voice.m_audioClip = Resources.Load("Sound/fire", typeof(AudioClip)) as AudioClip;
        Assert.NotNull(voice.m_audioClip);
        go.SetActive(true);
        EngineLoop.RunFrames(12);
        Assert.True(source.loop);
        Assert.False(source.isPlaying);
        EngineLoop.RunFrames(6);
        Assert.True(source.isPlaying);
        Assert.Same(voice.m_audioClip, source.clip);
    }

    [Fact]
    public void RandomBoxBuffShowsItsEffectUnderTheRobot()
    {
        EngineLoop.Reset();
        GameObject robot = new GameObject("robot");
        robot.transform.position = new Vector3(4f, 0f, 2f);
        RandomBoxEffect box = robot.AddComponent<RandomBoxEffect>();
        box.m_HealingPrefab = new GameObject("ef_heal");
        box.m_DefencePerfab = new GameObject("ef_defence");
        box.m_AttackPrefab = new GameObject("ef_attack");

        box.ShowRandomBoxEffect(GameDefine.RANDOMBOX.ATTACK, true);
        Assert.Equal(1, robot.transform.childCount);
        GameObject effect = robot.transform.GetChild(0).gameObject;
        Assert.Equal("ef_attack(Clone)", effect.name);
        Assert.Equal(robot.transform.position, effect.transform.position);
        Assert.True(effect.activeSelf);
        box.ShowRandomBoxEffect(GameDefine.RANDOMBOX.ATTACK, false);
        Assert.False(effect.activeSelf);
    }
}
