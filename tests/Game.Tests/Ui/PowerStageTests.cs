using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Rank power stages: the best endless wave makes a stage claimable, its item shows the award and the
// claim button; a claim adds the award and saves the stage as taken.
public class PowerStageTests
{
    static PowerStageItem Open()
    {
        GameObject go = new GameObject("PowerStageItem");
        Scenes.Child(go, "Describe").AddComponent<Text>();
        Scenes.Child(go, "grid").AddComponent<HorizontalLayoutGroup>();
        GameObject award = Scenes.Child(go, "grid/awardItem");
        Scenes.Child(award, "board").AddComponent<Image>();
        Scenes.Child(award, "iconImage").AddComponent<Image>();
        Scenes.Child(award, "numText").AddComponent<Text>();
        award.AddComponent<AwardItem>();
        Scenes.Child(go, "getAwardButton").AddComponent<Button>();
        Scenes.Child(go, "uncompleteText");
        Scenes.Child(go, "completeText");
        Scenes.Child(go, "weapon/icon").AddComponent<Image>();
        Scenes.Child(go, "weaponName").AddComponent<Text>();
        return go.AddComponent<PowerStageItem>();
    }

    [Fact]
    public void ReachedStageShowsItsAwardAndIsClaimedIntoTheSave()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SaveMaxScrollLevel("maxInfinite", 1);
        RankManager.Instance.Load();
        GameDefine.ObjectInfo[] awards = { GameDefine.ObjectInfo.ObjectInfos(GameDefine.EN_ObjectType.ObjectGold, 9999, 100) };

        PowerStageItem item = Open();
        item.UpdateUI(awards, 0);
        GameObject button = item.transform.Find("getAwardButton").gameObject;
        Assert.True(button.activeSelf);
        Assert.False(item.transform.Find("uncompleteText").gameObject.activeSelf);
        Text num = item.transform.Find("grid").GetChild(1).Find("numText").GetComponent<Text>();
        Assert.Equal("*100", num.text);

        int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
        button.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(gold + 100, (int)PlayerDataManager.GetInstance().GoldMoney);
        ST_POWERSTAGE[] saved = SaveManager.Instance.LoadPowerStage();
        Assert.Equal((int)PowerStageState.Geted, saved[0].m_state);
        Assert.Equal((int)PowerStageState.NotReach, saved[1].m_state);

        item.UpdateUI(awards, 1);
        Assert.False(button.activeSelf);
        Assert.True(item.transform.Find("uncompleteText").gameObject.activeSelf);
    }
}
