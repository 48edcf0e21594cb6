using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle's end buttons (RsetScene): "restart" keeps the mode and reloads the level through the loading scene,
// unpausing the game; going back ("directory back") ends the battle, makes the menu the next scene, marks the exit from
// battle and goes through the loading scene; "next level" marks the level passed. A level with no energy cost hides the cost.
public class RsetSceneTests
{
    [Fact]
    public void RestartReloadsTheLevelAndBackGoesToTheMenu()
    {
        EngineLoop.Reset();
        // No pause left from an earlier test's boards.
        typeof(PauseGameManager).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Golden1);
        GlobalLevelData.Instance.levelNum = 99;
        GlobalData.m_isExitFormBattle = false;
        PlayerDataManager player = PlayerDataManager.GetInstance();
        bool assist = player.m_SaveIsAssistAaim;
        GameDefine.E_GameState state = player.m_gameState;
        new GameObject("BattleUI").AddComponent<BattleUIManager>();
        GameObject go = new GameObject("ButtonGroup");
        GameObject energy = Scenes.Child(go, "Energy");
        Scenes.Child(go, "Energy/Text").AddComponent<Text>();
        Transform once = Scenes.Child(go, "OnceImage").transform;
        once.localPosition = new Vector3(50f, 0f, 0f);
        RsetScene buttons = go.AddComponent<RsetScene>();
        Assert.False(energy.activeSelf);
        Assert.Equal(Vector3.zero, once.localPosition);

        vp_GlobalEvent.Send(EventName.NEXT_LEVEL);
        Assert.True(RsetScene.isPass);
        GlobalLevelData.Instance.m_nextScene = "PlayScene_1";
        vp_GlobalEvent.Send(RsetScene.DIRECTORYBACK);
        Assert.False(RsetScene.isPass);
        Assert.Equal("MenuScene", GlobalLevelData.Instance.m_nextScene);
        Assert.True((bool)GlobalData.m_isExitFormBattle);
        Assert.True(player.m_IsGameOver);
        GlobalData.m_isExitFormBattle = false;
        player.m_IsGameOver = false;
        player.m_SaveIsAssistAaim = assist;
        player.m_gameState = state;

        PauseGameManager.Instance().PauseGame();
        buttons.ReSetScene();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(EN_MODETYPE.E_Golden1, GlobalLevelData.Instance.CurModeType);
        EngineLoop.Step();
        Assert.Equal("loading", EngineLoop.LoadedScene);
    }
}
