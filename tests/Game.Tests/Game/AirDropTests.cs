using UnityEngine;
using Xunit;

// The battle royale's air drop: the battle scene starts the mode's components; ten seconds in, the aircraft flies
// in over the next drop point and drops one of the level's airdrop (type 3) items, which falls to the ground.
public class AirDropTests
{
    [Fact]
    public void TheAircraftDropsAnAirdropItemOverTheDropPoint()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pung);
        AiKit.Pools();
        Scenes.Child(new GameObject("BattleDropPos"), "point1").transform.position = new Vector3(10f, 0f, 0f);
        Scenes.Battle();
        EngineLoop.RunFrames(290);
        ParaDrop aircraft = Object.FindObjectOfType<ParaDrop>();
        Assert.Equal(0, BattleDropMgr.Ins.UsePonl.transform.childCount);

        EngineLoop.RunFrames(20);
        Vector3 at = aircraft.transform.position;
        Assert.True(at.y == 20f && at.z == 0f && at.x > 10f && at.x < 44.8f, at.ToString());
        EngineLoop.RunFrames(60);
        Assert.Equal(1, BattleDropMgr.Ins.UsePonl.transform.childCount);
        EngineLoop.RunFrames(40);
        Transform item = BattleDropMgr.Ins.UsePonl.transform.GetChild(0);
        Assert.Equal(new Vector3(10f, 0f, 0f), item.position);
    }
}
