using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A screen's request to the game's server, through HttpUtility, the BestHTTP stand-in and the GameServer
// stand-in on loopback; the screen's own callback runs on the decoded reply.
public class ServerRequestTests
{
    [Fact]
    public void NicknameCommitReachesTheServerAndTheBoardSavesTheNameOnItsReply()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            GameObject canvas = new GameObject("NikeNameBoard");
            GameObject go = Scenes.Child(canvas, "CurUi");
            Scenes.Child(go, "PanelBg/CostDiamondTip");
            Scenes.Child(go, "PanelBg/shopSuccess/InputField").AddComponent<InputField>();
            Text input = Scenes.Child(go, "PanelBg/shopSuccess/InputField/Text").AddComponent<Text>();
            Scenes.Child(go, "PanelBg/shopSuccess/InputField/Placeholder").AddComponent<Text>();
            foreach (string name in new[] { "close", "cdBut", "randomName" })
            {
                Scenes.Child(go, "PanelBg/shopSuccess/" + name).AddComponent<Button>();
            }
            Button commit = go.transform.Find("PanelBg/shopSuccess/cdBut").GetComponent<Button>();
            go.AddComponent<NikeNameBoard>();
            GameObject dialog = Resources.Load("common/DialogBoard") as GameObject;
            Scenes.Child(dialog, "CurUi/PanelBg/shopSuccess/buySuccessText").AddComponent<Text>();

            input.text = " Ranger ";
            commit.onClick.Invoke();
            for (int i = 0; i < 300 && canvas != null; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }

            Assert.Equal(100002u, GameServer.LastCommand);
            Assert.Equal("Ranger", SaveManager.Instance.GetPlayerNetName());
            Assert.True(canvas == null);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
