using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level info panel of the adventure map: a level of a locked chapter shows the lock, the chapter's level_title.txt
// name and unlock tip and no start button; an open level shows its level.txt name, the start button, its targets and
// an item slot per drop of its dropitemlist; both tell the chapter (CURCHAPTER) to the star box.
public class AdventureInfoTests
{
    [Fact]
    public void LockedChapterShowsItsTipAndAnOpenLevelItsName()
    {
        EngineLoop.Reset();
        GameObject slot = (GameObject)Resources.Load("common/itemslot");
        if (slot.GetComponent<ItemSlot>() == null)
        {
            slot.AddComponent<ItemSlot>();
        }
        GameObject go = new GameObject("AdventureInfo");
        foreach (string t in new[] { "Title/info_text", "unlockInfo/target/missionOne/missionTextOne", "unlockInfo/target/missionTwo/missionTextTwo",
            "unlockInfo/target/missionThree/missionTextThree", "lockInfo/lock_tips" }) Scenes.Child(go, t).AddComponent<Text>();
        foreach (string p in new[] { "ImageLock", "battleStart", "info", "unlockInfo/award/itemRect" }) Scenes.Child(go, p);
        Scenes.Child(go, "itemChoose").SetActive(false);
        Scenes.Child(go, "itemBattleButton").AddComponent<Button>();
        Scenes.Child(go, "info/info_image").AddComponent<Image>();
        var info = go.AddComponent<AdventureInfoUI>();
        int chapter = 0;
        vp_GlobalCallback<int> onChapter = c => chapter = c;
        vp_GlobalEvent<int>.Register(EventName.CURCHAPTER, onChapter);
        try
        {
            info.RefreshInfo(11, true, 3);
            Assert.Equal(3, chapter);
            Assert.True(go.transform.Find("lockInfo").gameObject.activeSelf);
            Assert.True(go.transform.Find("ImageLock").gameObject.activeSelf);
            Assert.False(go.transform.Find("battleStart").gameObject.activeSelf);
            Assert.False(go.transform.Find("unlockInfo").gameObject.activeSelf);
            Assert.Equal(level_title.Instance().getById("3", "level_name"), go.transform.Find("Title/info_text").GetComponent<Text>().text);
            Assert.Equal(level_title.Instance().getById("3", "level_unlock").Replace("d%", "\n"), go.transform.Find("lockInfo/lock_tips").GetComponent<Text>().text);

            info.RefreshInfo(2, false, 1);
            Assert.Equal(GlobalLevelData.Instance.GetLevelPageEx(2), chapter);
            Assert.False(go.transform.Find("lockInfo").gameObject.activeSelf);
            Assert.True(go.transform.Find("battleStart").gameObject.activeSelf);
            Assert.True(go.transform.Find("unlockInfo").gameObject.activeSelf);
            Assert.Equal(level.Instance().getById(GlobalLevelData.GetAdventrureLevelId(2), "name"), go.transform.Find("Title/info_text").GetComponent<Text>().text);
            Assert.Equal(MissionInfo.GetMissionInfo(2, 1), go.transform.Find("unlockInfo/target/missionOne/missionTextOne").GetComponent<Text>().text);
            Transform drops = go.transform.Find("unlockInfo/award/itemRect");
            Assert.Equal(level.Instance().getById("2_1", "dropitemlist"), drops.GetChild(0).GetComponent<ItemSlot>().m_info.objectId.ToString());
            Assert.Equal(1, drops.childCount);
        }
        finally
        {
            vp_GlobalEvent<int>.Unregister(EventName.CURCHAPTER, onChapter);
        }
    }
}
