using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

// Sound tasks of enemies (through AudioMusicManager): the king's sound starts after its delay; a voice plays once,
// twice when asked for more than one play, or is stopped when the tree says not to play.
public class EnemySoundTaskTests
{
    [Fact]
    public void KingSoundWaitsForItsDelayAndVoicesPlayTheirTimesOrStop()
    {
        EngineLoop.Reset();
        AudioMusicManager.RecoverAllEffect();
        AudioMusicManager.ClearPool();
        EnemyModel king = TaskEnemyKit.Enemy("king");
        BehaviorTree tree = king.GetComponent<BehaviorTree>();
        AiKit.Run(tree, AiKit.New("BehaviorDesigner.Runtime.Tasks.Enemy.PlayAudio").With("m_audioName", "BOSS_dw_pound")
            .With("m_delay", 0.5f));
        tree.DisableBehavior();
        Assert.False(AudioMusicManager.CheckIsPlayingEffect("BOSS_dw_pound"));
        EngineLoop.RunFrames(16);
        Assert.True(AudioMusicManager.CheckIsPlayingEffect("BOSS_dw_pound"));

        EnemyModel soldier = TaskEnemyKit.Enemy("soldier");
        BehaviorTree voiceTree = soldier.GetComponent<BehaviorTree>();
        Task voice = AiKit.New("BehaviorDesigner.Runtime.Tasks.Enemy.AcPlayEffectVoice").With("m_voiceName", (SharedString)"AI_male_01")
            .With("m_playTimes", (SharedInt)2).With("m_IsPlay", (SharedBool)true).With("m_DelayTime", (SharedFloat)0f);
        Assert.Equal(TaskStatus.Success, AiKit.Run(voiceTree, voice));
        voiceTree.DisableBehavior();
        // the blank clip is 0 s long: each play lasts one frame
        Assert.True(AudioMusicManager.CheckIsPlayingEffect("AI_male_01"));
        EngineLoop.Step();
        Assert.True(AudioMusicManager.CheckIsPlayingEffect("AI_male_01"));
        EngineLoop.Step();
        Assert.False(AudioMusicManager.CheckIsPlayingEffect("AI_male_01"));

        voice.With("m_playTimes", (SharedInt)1);
        voiceTree.EnableBehavior();
        EngineLoop.Step();
        voiceTree.DisableBehavior();
        Assert.True(AudioMusicManager.CheckIsPlayingEffect("AI_male_01"));
        voice.With("m_IsPlay", (SharedBool)false);
        voiceTree.EnableBehavior();
        EngineLoop.Step();
        Assert.False(AudioMusicManager.CheckIsPlayingEffect("AI_male_01"));
    }
}
