using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player's own rank row: the top three show their medal, other places the number, no place "未上榜"; it names
// the player and the score, and shows either the award query button or that the award is taken; asking for the
// award while the match still runs, or without a ranked award, only explains why.
public class MyRankItemTests
{
    [Fact]
    public void ShowsPlaceMedalScoreAndExplainsMissingAwards()
    {
        EngineLoop.Reset();
        bool marching = MarchManager.Instance.m_isMarchProcess;
        try
        {
            GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
            Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
            SaveManager.Instance.SavePlayerNetName("老兵");
            GameObject go = new GameObject("MyRankItem");
            foreach (string t in new[] { "rankText", "nameText", "scoreText" })
            {
                Scenes.Child(go, t).AddComponent<Text>();
            }
            Scenes.Child(go, "queryButton").AddComponent<Button>();
            Scenes.Child(go, "completeButton").AddComponent<Button>();
            Scenes.Child(go, "rankIcon").AddComponent<Image>();
            Scenes.Child(go, "gettedText");
            Scenes.Child(go, "PlayerBg");
            MyRankItem item = go.AddComponent<MyRankItem>();
            item.m_rankIcons = new[] { new Sprite { name = "gold" }, new Sprite { name = "silver" }, new Sprite { name = "bronze" } };
            Transform row = go.transform;

            item.UpdateUI(new RankData { m_netRank = 2, m_netScore = 880 });
            Assert.Equal("silver", row.Find("rankIcon").GetComponent<Image>().sprite.name);
            Assert.False(row.Find("rankText").gameObject.activeSelf);
            Assert.Equal("老兵", row.Find("nameText").GetComponent<Text>().text);
            Assert.Equal("880", row.Find("scoreText").GetComponent<Text>().text);
            Assert.True(row.Find("queryButton").gameObject.activeSelf);

            item.UpdateUI(new RankData { m_netRank = 7, m_netScore = 100, m_isGetAward = true });
            Assert.Equal("7", row.Find("rankText").GetComponent<Text>().text);
            Assert.False(row.Find("rankIcon").gameObject.activeSelf);
            Assert.True(row.Find("gettedText").gameObject.activeSelf);
            Assert.False(row.Find("queryButton").gameObject.activeSelf);
            item.UpdateUI(new RankData { m_netRank = -1, m_netScore = 0 });
            Assert.Equal("未上榜", row.Find("rankText").GetComponent<Text>().text);

            Text said = PopUiManager.GetInstance().CreatePopUI("common/DialogBoard").transform
                .Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>();
            RankManager.Instance.Load();
            MarchManager.Instance.m_isMarchProcess = true;
            row.Find("queryButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("尚未进入奖励领取阶段！", said.text);
            MarchManager.Instance.m_isMarchProcess = false;
            row.Find("completeButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("未获得赛事奖励！", said.text);
        }
        finally
        {
            MarchManager.Instance.m_isMarchProcess = marching;
        }
    }
}
