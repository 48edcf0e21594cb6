using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle HUD (BattleUIManager on joyStickControl) as the revive popup and the end of a battle drive it.
public class BattleHudTests
{
    static BattleUIManager Hud()
    {
        GameObject joy = new GameObject("joyStickControl");
        Scenes.Child(joy, "EventMask").SetActive(false);
        Scenes.Child(joy, "fireButton");
        return joy.AddComponent<BattleUIManager>();
    }

    static ReBornManager Reborn(out Text intro)
    {
        GameObject board = Scenes.Child(new GameObject("PopReborn"), "ReBorn");
        Scenes.Child(board, "PanelBg/ImageBg/rebornClock/clockTime").AddComponent<Text>();
        Scenes.Child(board, "PanelBg/ImageBg/ButtonReborn").AddComponent<Button>();
        Scenes.Child(board, "PanelBg/ImageBg/ButtonFirstReborn").AddComponent<Button>();
        intro = Scenes.Child(board, "PanelBg/ImageBg/curebag/TextIntro").AddComponent<Text>();
        return board.AddComponent<ReBornManager>();
    }

    [Fact]
    public void RevivePopupMasksTheBattleAndCancelEndsIt()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Golden1);
        BattleUIManager hud = Hud();
        Text intro;
        ReBornManager reborn = Reborn(out intro);
        EngineLoop.Step();
        Assert.True(hud.transform.Find("EventMask").gameObject.activeSelf);
        Assert.Equal("0.1元复活一次，额外赠送二个医疗包", intro.text);
        Assert.True(reborn.transform.Find("PanelBg/ImageBg/ButtonFirstReborn").gameObject.activeSelf);

        reborn.ClickButton(0);
        Assert.True(PlayerDataManager.GetInstance().m_IsGameOver);
        Assert.Equal(GameDefine.E_GameState.E_GameOver, PlayerDataManager.GetInstance().m_gameState);
        Assert.False(hud.IsTouchEnable);
        Assert.False(hud.transform.Find("fireButton").gameObject.activeSelf);
        Assert.True(reborn == null);
    }

    [Fact]
    public void MaskStaysWhileAnyKindStillHidesTheControls()
    {
        EngineLoop.Reset();
        BattleUIManager hud = Hud();
        hud.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
        hud.HideEventMask(false, BattleUIManager.HideMaskType.E_CameraRoot);
        hud.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
        Assert.True(hud.transform.Find("EventMask").gameObject.activeSelf);
        hud.HideEventMask(true, BattleUIManager.HideMaskType.E_CameraRoot);
        Assert.False(hud.transform.Find("EventMask").gameObject.activeSelf);
    }
}
