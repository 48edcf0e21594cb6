using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The supreme month card's daily award: the panel offers the claim when the last claim is a day old; the claim asks
// the time server, saves the claim time, adds the card's two month_card.txt awards and greys the button.
public class MonthCardClaimTests
{
    [Fact]
    public void SupremeCardDailyClaimSavesTimeAddsAwardsAndGreysButton()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            GameObject board = UiKit.FailDredgeMonthBoard("common/FailDredgeMonthBoard");
            GlobalData.CurrentTime = DateTime.Now;
            SaveManager.Instance.SaveSupremacycmccR(DateTime.Now.AddDays(-2).ToString());
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
            var award = MonthCardMag.Internals.GeteverydayAward(MonthCardMag.EN_MonthCardType.EN_SUPREMACYCMCC);
            Assert.All(award, a => Assert.Equal(GameDefine.EN_ObjectType.ObjectGold, a.monthObjectInfo.objectType));

            GameObject go = new GameObject("OwnsupremacyCard");
            foreach (string b in new[] { "OSSubscibe", "OSGetAward", "OSGetAward_gray" })
            {
                Scenes.Child(go, b).AddComponent<Image>();
                Scenes.Child(go, b).AddComponent<Button>();
            }
            Scenes.Child(go, "OSGrid/OSPrizeItem/Image").AddComponent<Image>();
            Scenes.Child(go, "OSGrid/OSPrizeItem/NumText").AddComponent<Text>();
            go.transform.Find("OSGrid/OSPrizeItem").gameObject.AddComponent<OSPrizeItem>();
            go.AddComponent<OwnsupremacyCardPannel>();
            GameObject getAward = go.transform.Find("OSGetAward").gameObject;
            Assert.True(getAward.activeSelf);

            getAward.GetComponent<Button>().onClick.Invoke();
            for (int i = 0; i < 300 && getAward.activeSelf; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.False(getAward.activeSelf);
            Assert.True(go.transform.Find("OSGetAward_gray").gameObject.activeSelf);
            Assert.Equal(GlobalData.CurrentTime.ToString(), SaveManager.Instance.GetSupremacyCmccR().ToString());
            Assert.False(MonthCardMag.Internals.IsSupremacySetLastSign(GlobalData.CurrentTime));
            int added = 0;
            foreach (var a in award) added += a.monthObjectInfo.objectNum;
            Assert.Equal(gold + added, (int)PlayerDataManager.GetInstance().GoldMoney);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
