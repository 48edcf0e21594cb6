using System.Reflection;
using UnityEngine;
using Xunit;

// The battle's scene items: level 1's config row (level.txt "1_1") gives the renew time and weighted items; on the
// create event, after the renew time, the item drawn by weight is put between two neighbouring cover points.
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
        string[] renew = level.Instance().getById("1_1", "renew").Split('|');
        SceneItemManager items = SingletonCS<SceneItemManager>.Instance;
        items.LoadConfigData(level.Instance(), "1_1");
        vp_GlobalEvent<SceneItemManager.SceneItemOption>.Send(EventName.SCENEITEMCREATE, SceneItemManager.SceneItemOption.Player);
        Assert.False(PveManager.Instance.m_ModeCreatPropItem);
        EngineLoop.RunFrames((int)(float.Parse(renew[0]) * 30) - 10);
        Assert.All(Drawn(), Assert.Null);
        EngineLoop.RunFrames((int)(float.Parse(renew[1]) - float.Parse(renew[0])) * 30 + 20);
        GameObject item = System.Array.Find(Drawn(), go => go != null);
        Assert.NotNull(item);
        Vector3 at = item.transform.position;
        Assert.Equal(2f, at.x);
        Assert.True(at.z == 0f || at.z == 2f);
    }

    // The items level 1's row may draw, as the scene has them.
    static GameObject[] Drawn()
    {
        GameObject[] found = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            string item = level.Instance().getById("1_1", "itms_" + i);
            found[i - 1] = GameObject.Find(global::items.Instance().getById(item, "items_prefabs") + "(Clone)");
        }
        return found;
    }
}
