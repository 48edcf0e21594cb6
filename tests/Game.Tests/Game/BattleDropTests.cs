using UnityEngine;
using Xunit;
using static GameDefine;

// Drops of the battle royale mode (BattleDropComp with BattleDropMgr): a dying enemy drops one of the items of
// chiji_level row 1, which falls to where the enemy stood; picked-up items go to the temporary cure or item stock.
public class BattleDropTests
{
    [Fact]
    public void DeadEnemyDropsATableItemAndPickupsGoToTheirStock()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        BattleDropComp comp = new BattleDropComp();
        comp.Initialize();
        int cure = 0, item = 0;
        vp_GlobalCallback<int> onCure = id => cure = id, onItem = id => item = id;
        vp_GlobalEvent<int>.Register(EventName.ADDTEMPCURE, onCure);
        vp_GlobalEvent<int>.Register(EventName.ADDTEMPITEM, onItem);
        EnemyModel enemy = new GameObject("enemy").AddComponent<EnemyModel>();
        enemy.transform.position = new Vector3(4f, 0f, 6f);
        vp_GlobalEvent<EnemyModel>.Send(EventName.PUBG_ENEMEYDIE, enemy);
        Transform drops = BattleDropMgr.Ins.UsePonl.transform;
        Assert.Equal(1, drops.childCount);
        Transform drop = drops.GetChild(0);
        Assert.Contains(drop.name, new[] { "1_1", "1_2", "3_1", "3_2" });   // items_type 1 and 3, itms_id 1|2
        EngineLoop.RunFrames(40);
        Assert.Equal(new Vector3(4f, 0.5f, 6f), drop.position);

        vp_GlobalEvent<ObjectInfo>.Send(EventName.BATTLE_DROP_ITEM_GET, ObjectInfo.ObjectInfos(1, 403, 1));
        vp_GlobalEvent<ObjectInfo>.Send(EventName.BATTLE_DROP_ITEM_GET, ObjectInfo.ObjectInfos(1, 2, 1));
        Assert.Equal(403, cure);
        Assert.Equal(2, item);
    }
}
