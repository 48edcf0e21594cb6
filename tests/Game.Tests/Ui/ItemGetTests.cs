using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The "where to get it" panel of an item: it shows the item's items.txt name and the count held, and one row per
// level of its items_get list (level name, normal or hard); the description stays hidden while levels are listed.
public class ItemGetTests
{
    [Fact]
    public void PanelListsTheLevelsThatDropTheItem()
    {
        EngineLoop.Reset();
        ItemManager.instance.initItems();
        ItemManager.instance.SetItemNum(2, 6);
        GameObject go = new GameObject("ItemGetUi");
        Scenes.Child(go, "Panel/ImageItemColorGet/ImageItemGet").AddComponent<Image>();
        Scenes.Child(go, "Panel/ImageItemColorGet").AddComponent<Image>();
        foreach (string t in new[] { "Panel/TextItemNameGet", "Panel/TextItemNumGet", "Panel/Panel/TextItemGetDescribe" }) Scenes.Child(go, t).AddComponent<Text>();
        Scenes.Child(go, "Panel/PanelItemGet").AddComponent<Image>();
        GameObject row = new GameObject("ItemSingleGet");
        Scenes.Child(row, "ButtonGet").AddComponent<Button>().image = Scenes.Child(row, "ButtonGet").AddComponent<Image>();
        foreach (string t in new[] { "TextGetLevelType", "TextGetLevel", "TypeText" }) Scenes.Child(row, t).AddComponent<Text>();
        row.AddComponent<ItemSingleGet>();
        var panel = go.AddComponent<ItemGet>();
        panel.m_itemGetPrefab = row;

        panel.setData(2);
        Assert.Equal("RPG", go.transform.Find("Panel/TextItemNameGet").GetComponent<Text>().text);
        Assert.Equal("6", go.transform.Find("Panel/TextItemNumGet").GetComponent<Text>().text);
        Assert.False(go.transform.Find("Panel/Panel/TextItemGetDescribe").gameObject.activeSelf);
        Transform list = go.transform.Find("Panel/PanelItemGet");
        Assert.Equal(1, list.childCount);
        Transform level = list.GetChild(0);
        Assert.Equal("<color=#00ff00>[普通]</color>", level.Find("TypeText").GetComponent<Text>().text);
        Assert.Equal(global::level.Instance().getById(GlobalLevelData.GetAdventrureLevelId(2), "name"), level.Find("TextGetLevel").GetComponent<Text>().text);
    }
}
