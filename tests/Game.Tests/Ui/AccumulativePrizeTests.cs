using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A tier of the recharge-total activity: it names the total to reach and shows each award (name and count); once the
// activity's recharge total reaches the tier its award is claimed (saved, shown on the award board and added) and the
// tier shows "already"; a tier not reached shows the "not met" dialog and stays unclaimed.
public class AccumulativePrizeTests
{
    static AccumulativePrizeItem Tier(GameObject root)
    {
        GameObject go = Scenes.Child(root, "Panel/Scroll/Tier");
        Scenes.Child(go, "Receive").AddComponent<Button>();
        Scenes.Child(go, "Ebg/Explain").AddComponent<Text>();
        Scenes.Child(go, "Already");
        GameObject obj = Scenes.Child(go, "Grid/ObjItme");
        foreach (string i in new[] { "WeaponIco", "Ico", "WeapenBG", "IconBG" }) Scenes.Child(obj, i).AddComponent<Image>();
        foreach (string t in new[] { "Name", "IconBG/ICoin", "WeapenBG/WCoin" }) Scenes.Child(obj, t).AddComponent<Text>();
        obj.AddComponent<AccumulativeObjItme>();
        obj.SetActive(false);
        return go.AddComponent<AccumulativePrizeItem>();
    }

    [Fact]
    public void ReachedTierIsClaimedOnceAndAnUnreachedOneIsRefused()
    {
        EngineLoop.Reset();
        UiKit.TenAwardBoard();
        GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
        if (dialog.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText") == null)
        {
            Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
        }
        AccumulativeMag.Internals.ActMoney = 50;
        SaveManager.Instance.InitAccumulativePrize(30);
        SaveManager.Instance.InitAccumulativePrize(100);
        int gold = (int)PlayerDataManager.GetInstance().GoldMoney;

        GameObject root = new GameObject("AccumulativeBoard");
        AccumulativePrizeItem tier = Tier(root);
        tier.mReset(new List<GameDefine.ObjectInfo> { new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectGold, objectNum = 300 } }, 30);
        Assert.Equal("活动期间\n累计充值30元", tier.transform.Find("Ebg/Explain").GetComponent<Text>().text);
        Transform award = tier.transform.Find("Grid").GetChild(1);
        Assert.Equal("金币", award.Find("Name").GetComponent<Text>().text);
        Assert.Equal("x300", award.Find("IconBG/ICoin").GetComponent<Text>().text);
        Assert.True(tier.transform.Find("Receive").gameObject.activeSelf);
        Assert.False(tier.transform.Find("Already").gameObject.activeSelf);

        tier.transform.Find("Receive").GetComponent<Button>().onClick.Invoke();
        Assert.True(SaveManager.Instance.GetAccumulativePrize(30));
        Assert.Equal(gold + 300, (int)PlayerDataManager.GetInstance().GoldMoney);
        Assert.NotNull(root.GetComponentInChildren<TenAwardUI>());
        Assert.False(tier.transform.Find("Receive").gameObject.activeSelf);
        Assert.True(tier.transform.Find("Already").gameObject.activeSelf);

        tier.mReset(new List<GameDefine.ObjectInfo> { new GameDefine.ObjectInfo { objectType = GameDefine.EN_ObjectType.ObjectDiamond, objectNum = 10 } }, 100);
        Assert.Equal("钻石", award.Find("Name").GetComponent<Text>().text);
        Assert.True(tier.transform.Find("Receive").gameObject.activeSelf);
        tier.transform.Find("Receive").GetComponent<Button>().onClick.Invoke();
        Assert.False(SaveManager.Instance.GetAccumulativePrize(100));
        Assert.Equal("您未满足领取条件", PopUiManager.GetInstance().CreatePopUI("common/DialogBoard").transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);
    }
}
