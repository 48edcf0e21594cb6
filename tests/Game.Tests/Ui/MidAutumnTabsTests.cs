using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static UiKit;

// The Mid-Autumn activity board (MidAutumnBoard): it opens with both tabs hidden and asks the server time, then the
// activity (MidAutumnMag); its two tab buttons show the moon-cake or the shop panel with their checkmarks; the
// close button removes the board.
public class MidAutumnTabsTests
{
    [Fact]
    public void TabsSwitchPanelsAndCloseRemovesTheBoard()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        FieldInfo gettingTime = typeof(PopGiftManager).GetField("m_isGetTime", BindingFlags.NonPublic | BindingFlags.Instance);
        gettingTime.SetValue(PopGiftManager.Internals, false);
        try
        {
            const string G = "root/mask/group/";
            GameObject go = Build(new GameObject("MidAutumnBoard"), "root/mask/CloseButton:Button", "root/mask/MoonCakePanel",
                "root/mask/AutumumPanel", G + "moonCakeToggle:Button", G + "moonCakeToggle/Notice", G + "moonCakeToggle/background/checkmark",
                G + "autumnToggle:Button", G + "autumnToggle/Notice", G + "autumnToggle/background/checkmark", "root/mask/TimeText:Text",
                "root/mask/MoonCakePanel/activetitle/ActiveIntroduce:Text");
            MidAutumnBoard board = go.AddComponent<MidAutumnBoard>();
            Assert.False(Shown(board, "root/mask/MoonCakePanel"));
            Assert.False(Shown(board, "root/mask/AutumumPanel"));
            Assert.False(Shown(board, G + "moonCakeToggle/background/checkmark"));
            for (int i = 0; i < 300 && (bool)gettingTime.GetValue(PopGiftManager.Internals); i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
            Assert.False((bool)gettingTime.GetValue(PopGiftManager.Internals));
            Assert.True(GlobalData.isCurrentTime);

            Press(board, G + "autumnToggle");
            Assert.True(Shown(board, "root/mask/AutumumPanel"));
            Assert.True(Shown(board, G + "autumnToggle/background/checkmark"));
            Assert.False(Shown(board, "root/mask/MoonCakePanel"));
            Press(board, G + "moonCakeToggle");
            Assert.True(Shown(board, "root/mask/MoonCakePanel"));
            Assert.True(Shown(board, G + "moonCakeToggle/background/checkmark"));
            Assert.False(Shown(board, G + "autumnToggle/background/checkmark"));
            Assert.False(Shown(board, "root/mask/AutumumPanel"));

            Press(board, "root/mask/CloseButton");
            EngineLoop.Step();
            Assert.True(go == null);
            FieldInfo asking = typeof(MidAutumnMag).GetField("m_isAccumulative", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 300 && (bool)(CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)asking.GetValue(MidAutumnMag.Internals); i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
