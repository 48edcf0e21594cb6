using UnityEngine;
using Xunit;
using static GameDefine;

// Mode components (ModeCompMag) are started together, found by their type, finished when removed or at the end;
// the "arrived" component (Arrived) puts the game into play 0.1 s after the player reaches his cover.
public class ModeCompTests
{
    [Fact]
    public void ArrivedComponentStartsPlayShortlyAfterTheArrival()
    {
        EngineLoop.Reset();
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.m_gameState = E_GameState.E_UI;
        ModeCompMag mag = new ModeCompMag();
        Arrived arrived = new Arrived();
        mag.AddMode(arrived);
        mag.Initialize();
        Assert.Same(mag, ModeCompMag.Ins);
        Assert.Same(arrived, mag.GetModeComp(ModeComponentType.COMP_None));
        Assert.Null(mag.GetModeComp(ModeComponentType.COMP_BattleDropComp));

        vp_GlobalEvent.Send(EventName.PLAYARRIVE);
        Assert.Equal(E_GameState.E_UI, player.m_gameState);
        EngineLoop.RunFrames(4);
        Assert.Equal(E_GameState.E_GamePlay, player.m_gameState);

        mag.RemoveMode(arrived);
        player.m_gameState = E_GameState.E_UI;
        vp_GlobalEvent.Send(EventName.PLAYARRIVE);
        EngineLoop.RunFrames(4);
        Assert.Equal(E_GameState.E_UI, player.m_gameState);
        mag.Uninitialize();
        Assert.Null(ModeCompMag.Ins);
    }
}
