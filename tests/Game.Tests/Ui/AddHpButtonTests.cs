using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle medkit buttons: they show the medkits in hand (item 403; 404 in PVP); a press asks the player to heal
// (SKILLADDHP); the heal spends a pick-up medkit first, else one saved medkit, and cools the button down for 3 s;
// the PVP button greys once no medkit is left and then asks for no heal.
public class AddHpButtonTests
{
    [Fact]
    public void MedkitPressHealsSpendsOneAndCoolsDown()
    {
        EngineLoop.Reset();
        bool guide = GuideSystem.m_isOpen;
        GuideSystem.m_isOpen = false;
        int heals = 0;
        vp_GlobalCallback heal = () => heals++;
        vp_GlobalEvent.Register(EventName.SKILLADDHP, heal);
        try
        {
            Time.timeScale = 1f;
            PlayerDataManager.GetInstance().m_battlebuffID = 0;
            ItemManager.instance.initItems();
            ItemManager.instance.SetItemNum(403, 2);
            GameObject go = new GameObject("item_3");
            go.AddComponent<Image>();
            foreach (string c in new[] { "Image", "item3_progress" }) Scenes.Child(go, c).AddComponent<Image>();
            foreach (string c in new[] { "Text", "TempText" }) Scenes.Child(go, c).AddComponent<Text>();
            Scenes.Child(go, "ef_daojushiqu");
            Scenes.Child(go, "ef_yiliaobaotishi_item_3");
            var button = go.AddComponent<AddHpButton>();
            EngineLoop.Step();
            Text count = go.transform.Find("Text").GetComponent<Text>();
            Image progress = go.transform.Find("item3_progress").GetComponent<Image>();
            Assert.Equal("2", count.text);
            Assert.False(go.transform.Find("TempText").gameObject.activeSelf);

            button.OnPointerClick(null);
            Assert.Equal(1, heals);
            vp_GlobalEvent.Send(EventName.UIADDHP);
            Assert.Equal(1, ItemManager.instance.getItemNumById(403));
            Assert.Equal("1", count.text);
            Assert.Equal(1f, progress.fillAmount);
            button.OnPointerClick(null);
            Assert.Equal(1, heals);

            EngineLoop.RunFrames(45);
            Assert.InRange(progress.fillAmount, 0.45f, 0.55f);
            EngineLoop.RunFrames(50);
            button.OnPointerClick(null);
            Assert.Equal(2, heals);

            // a medkit picked up in battle is spent before the saved ones
            vp_GlobalEvent<int>.Send(EventName.ADDTEMPCURE, 403);
            Assert.Equal("+1", go.transform.Find("TempText").GetComponent<Text>().text);
            Assert.True(go.transform.Find("TempText").gameObject.activeSelf);
            vp_GlobalEvent.Send(EventName.UIADDHP);
            Assert.Equal(1, ItemManager.instance.getItemNumById(403));
            Assert.False(go.transform.Find("TempText").gameObject.activeSelf);
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.SKILLADDHP, heal);
            GuideSystem.m_isOpen = guide;
        }
    }

    [Fact]
    public void PvpMedkitGreysWhenTheLastIsSpent()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        int heals = 0;
        vp_GlobalCallback heal = () => heals++;
        vp_GlobalEvent.Register(EventName.SKILLADDHP, heal);
        try
        {
            ItemManager.instance.initItems();
            ItemManager.instance.SetItemNum(404, 1);
            GameObject go = new GameObject("pvpHp");
            go.AddComponent<Image>();
            foreach (string c in new[] { "Image", "item3_progress" }) Scenes.Child(go, c).AddComponent<Image>();
            Scenes.Child(go, "Count").AddComponent<Text>();
            Scenes.Child(go, "ef_yiliaobaotishi_item_3");
            var button = go.AddComponent<AddPvpHpButton>();
            EngineLoop.Step();
            Text count = go.transform.Find("Count").GetComponent<Text>();
            Assert.Equal("1", count.text);
            Assert.Equal(Color.white, go.GetComponent<Image>().color);
            vp_GlobalEvent<bool>.Send(EventName.UIHPEFEECT, true);
            Assert.True(go.transform.Find("ef_yiliaobaotishi_item_3").gameObject.activeSelf);

            button.OnPointerClick(null);
            Assert.Equal(1, heals);
            vp_GlobalEvent.Send(EventName.UIADDHP);
            Assert.Equal(0, ItemManager.instance.getItemNumById(404));
            Assert.Equal("0", count.text);
            Assert.Equal(Color.gray, go.GetComponent<Image>().color);
            Assert.Equal(Color.gray, count.color);
            EngineLoop.RunFrames(100);
            button.OnPointerClick(null);
            Assert.Equal(1, heals);
            vp_GlobalEvent<bool>.Send(EventName.UIHPEFEECT, true);
            Assert.False(go.transform.Find("ef_yiliaobaotishi_item_3").gameObject.activeSelf);
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.SKILLADDHP, heal);
        }
    }
}
