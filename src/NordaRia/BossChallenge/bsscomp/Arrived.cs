/*
 * While initialized, listens for the PLAYARRIVE global event and switches the game state to play
 * 0.1 seconds after it arrives.
 */
using UnityEngine ;

public class Arrived : ModeCompBase
{
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isFirst = false;

    public override void Initialize ()
    {
        vp_GlobalEvent.Register(EventName.PLAYARRIVE, ArriveCover) ;
    }
    /// <summary>
    /// Unregistering with the same handler stops later arrivals from changing the game state.
    /// </summary>
    public override void Uninitialize ()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYARRIVE, ArriveCover) ;
    }

    void ArriveCover()
    {
        TimerUtil.In(0.1f, delegate() {
            PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_GamePlay;
        });
    }
}
