using System.Reflection;
using UnityEngine;
using Xunit;

// The battle's scene items: a level's config row gives the renew time and weighted items; on the create event,
// after the renew time, the item drawn by weight is put between two neighbouring cover points.
public class SceneItemsTests
{
    [Fact]
    public void TheWeightedItemAppearsBetweenTwoCoversAfterTheRenewTime()
    {
        EngineLoop.Reset();
        typeof(SingletonCS<SceneItemManager>).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameObject root = new GameObject("CoversManager");
        root.AddComponent<Animator>();
        CoversManager covers = root.AddComponent<CoversManager>();
        covers.AddEndItem(new CoversManager.CoverPointEntry { targetPosition = new Vector3(2f, 0f, 0f) });
        covers.AddEndItem(new CoversManager.CoverPointEntry { targetPosition = new Vector3(2f, 0f, 4f) });
        PveManager.Instance.m_ModeCreatPropItem = true;
        CSVReader config = new CSVReader("level", "// level\nID#renew#itms_1#items_1_weight#itms_2#items_2_weight#itms_3#items_3_weight\n1_1#2|2#1#0#2#10#3#0");

        SceneItemManager items = SingletonCS<SceneItemManager>.Instance;
        items.LoadConfigData(config, "1_1");
        vp_GlobalEvent<SceneItemManager.SceneItemOption>.Send(EventName.SCENEITEMCREATE, SceneItemManager.SceneItemOption.Player);
        Assert.False(PveManager.Instance.m_ModeCreatPropItem);
        EngineLoop.RunFrames(50);
        Assert.Null(GameObject.Find("item_rpg(Clone)"));
        EngineLoop.RunFrames(20);
        GameObject item = GameObject.Find("item_rpg(Clone)");
        Assert.NotNull(item);
        Vector3 at = item.transform.position;
        Assert.Equal(2f, at.x);
        Assert.True(at.z == 0f || at.z == 2f);
    }
}
