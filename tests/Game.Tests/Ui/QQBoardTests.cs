using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The QQ binding board: the activity info names it and its rule; a day after the first visit (and until the QQ is
// sent) the collect button opens the QQ panel; an empty number is asked for, a number goes to the server, which
// saves the exchange, says so and closes the board; closing with the panel open first closes the panel.
public class QQBoardTests
{
    [Fact]
    public void CollectOpensAfterADayAndASentNumberIsSavedAndCloses()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        GameObject mainMenu = MainFunc.m_mainMenu;
        try
        {
            GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
            Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();
            MainFunc.m_mainMenu = new GameObject("MainCanvas");
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            SaveManager.Instance.SaveQQTime((now - 2 * 86400).ToString());
            SaveManager.Instance.SaveQQ(0);

            GameObject canvas = new GameObject("QQBoard");
            GameObject go = Scenes.Child(canvas, "CurUi");
            foreach (string t in new[] { "scrollrect/Rule", "TitleImage/Title", "QQ/InputField/Text", "FirstTime", "NowTime" })
            {
                Scenes.Child(go, "PanelBg/BG/" + t).AddComponent<Text>();
            }
            foreach (string b in new[] { "collectButton", "QQ/commitButton", "closeButton", "AddTimeButton" })
            {
                Scenes.Child(go, "PanelBg/BG/" + b).AddComponent<Button>();
            }
            Scenes.Child(go, "PanelBg/BG/QQ/InputField").AddComponent<InputField>();
            go.AddComponent<QQBoard>();
            Transform bg = go.transform.Find("PanelBg/BG");
            Button collect = bg.Find("collectButton").GetComponent<Button>();
            Assert.False(collect.interactable);

            vp_GlobalEvent<pvp.QQActiveInfo>.Send(EventName.REFRESH_QQ,
                new pvp.QQActiveInfo { activeID = 7, title = "绑定QQ", rule = "规则", cur_timestamp = (int)now });
            Assert.Equal("绑定QQ", bg.Find("TitleImage/Title").GetComponent<Text>().text);
            Assert.True(collect.interactable);
            collect.onClick.Invoke();
            Assert.True(bg.Find("QQ").gameObject.activeSelf);
            bg.Find("closeButton").GetComponent<Button>().onClick.Invoke();
            Assert.False(bg.Find("QQ").gameObject.activeSelf);
            collect.onClick.Invoke();

            bg.Find("QQ/commitButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("请输入QQ号！", PopUiManager.GetInstance().CreatePopUI("common/DialogBoard")
                .transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text);
            bg.Find("QQ/InputField/Text").GetComponent<Text>().text = " 12345 ";
            bg.Find("QQ/commitButton").GetComponent<Button>().onClick.Invoke();
            for (int i = 0; i < 300 && canvas != null; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.True(canvas == null);
            Assert.True(SaveManager.Instance.IsQQExchanged());
        }
        finally
        {
            MainFunc.m_mainMenu = mainMenu;
            SaveManager.Instance.SaveQQ(0);
            GameServer.Stop();
        }
    }
}
