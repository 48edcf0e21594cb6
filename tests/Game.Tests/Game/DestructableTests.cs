using UnityEngine;
using Xunit;

// A scene's destructible objects (DestructableManager): at start it reads ObjectConfigData and places, for each row
// of the loaded scene ("Assets/tu_scene/<scene>.unity"), the barrier prefab of the row's name under itself with its
// object id, position and rotation; rows of other scenes are left out.
public class DestructableTests
{
    [Fact]
    public void BarriersOfTheLoadedSceneArePlacedFromTheConfig()
    {
        EngineLoop.Reset();
        Application.LoadLevel("tu_test");
        EngineLoop.Step();
        (Resources.Load("items/barrier/barrel") as GameObject).AddComponent<SceneObjConfig>();
        GameObject root = new GameObject("destructables");
        root.AddComponent<DestructableManager>();

        Assert.Equal(2, ObjectConfigManager.Instance.ObjConfigs.Count);
        Assert.Single(ObjectConfigManager.Instance.CurrentConfigs);
        Assert.Equal(1, root.transform.childCount);
        Transform barrel = root.transform.GetChild(0);
        Assert.Equal(12, barrel.GetComponent<SceneObjConfig>().SceneObjID);
        Assert.Equal(new Vector3(3f, 0f, 4f), barrel.position);
        Assert.Equal(90f, barrel.eulerAngles.y, 3);
    }
}
