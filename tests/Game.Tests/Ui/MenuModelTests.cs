using UnityEngine;
using Xunit;

// The menu's player model panel loads the saved role's UI model at the hero table's position and scale, and a
// role change from the role screen replaces it at the showcase position.
public class MenuModelTests
{
    static Transform Model(GameObject panel, string res)
    {
        foreach (Transform child in panel.transform)
        {
            if (child.name.Contains("UIPlayer_" + res)) return child;
        }
        return null;
    }

    [Fact]
    public void PanelShowsTheSavedRoleAndSwapsItOnRoleChange()
    {
        EngineLoop.Reset();
        GlobalData.m_exitToEquip = false;
        SaveManager.Instance.SaveRole(301);
        GameObject root = new GameObject("MainPlayerPanel");
        Scenes.Child(root, "FillLght");
        root.AddComponent<MainPlayerPanel>();
        EngineLoop.RunFrames(3);
        Transform model = Model(root, "1");
        Assert.NotNull(model);
        Assert.Equal(HeroData.GetHeroLocalPos(301), model.localPosition);
        Assert.Equal(new Vector3(700f, 700f, 700f), model.localScale);
        Assert.False(root.transform.Find("FillLght").gameObject.activeSelf);
        vp_GlobalEvent<int, bool>.Send(EventName.CHANG_CHARACTER, 302, false);
        EngineLoop.RunFrames(3);
        Assert.Null(Model(root, "1"));
        Transform swapped = Model(root, "2");
        Assert.Equal(new Vector3(-230f, -380f, 691f), swapped.localPosition);
        Assert.Equal(new Vector3(360f, 360f, 360f), swapped.localScale);
        Object.DestroyImmediate(root);
    }
}
