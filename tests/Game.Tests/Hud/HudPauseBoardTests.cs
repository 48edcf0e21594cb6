using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle pause board (ActiveStateToggler): opening it pauses the battle (not in PVP), mutes the sound, lifts the
// HUD mask, raises the UI camera above the scene and shows the bounty note in bounty battles; its exit button
// closes it and resumes the battle.
public class HudPauseBoardTests
{
    [Fact]
    public void PauseBoardPausesOutsidePvpAndExitResumes()
    {
        EngineLoop.Reset();
        for (int i = 0; i < 20; i++) PauseGameManager.Instance().ResumeGame();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Golden1);
        GameObject joy = new GameObject("joyStickControl");
        Scenes.Child(joy, "EventMask");
        BattleUIManager hud = joy.AddComponent<BattleUIManager>();
        hud.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
        ActiveStateToggler toggler = HudKit.PauseBoard();
        GameObject board = toggler.gameObject;
        Camera ui = board.transform.parent.parent.Find("UICamera").GetComponent<Camera>();
        Button exit = board.transform.Find("exitGame").GetComponent<Button>();
        GameObject note = board.transform.Find("Pausetext").gameObject;

        toggler.ToggleActive();
        Assert.True(board.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioMusicManager.isPause);
        Assert.False(hud.IsMaskShow);
        Assert.Equal(20f, ui.depth);
        Assert.True(note.activeSelf);

        exit.onClick.Invoke();
        Assert.False(board.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioMusicManager.isPause);
        Assert.Equal(0f, ui.depth);

        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pvp);
        toggler.ToggleActive();
        Assert.True(board.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(note.activeSelf);
        exit.onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
    }
}
