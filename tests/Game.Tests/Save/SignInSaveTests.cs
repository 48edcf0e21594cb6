using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The seven-day sign-in progress is saved when today's award is claimed and loaded again by the menu's start
// (SaveManager.loadSignInDate): after a restart the same day's award is refused.
public class SignInSaveTests
{
    [Fact]
    public void ASignInClaimedTodayIsRefusedAfterARestart()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            SaveManager.Instance.loadSignInDate();
            SignInManager sign = OpenSignIn();
            Press(sign, "signInCanvas/signInBoard/getAward");
            int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;
            Object.DestroyImmediate(sign.gameObject);

            // a new run: SignInManager's progress as the program starts, then the save's
            foreach (FieldInfo f in typeof(SignInManager).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (f.FieldType == typeof(int))
                {
                    f.SetValue(null, 0);
                }
            }
            typeof(SaveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            SaveManager.Instance.loadSignInDate();
            sign = OpenSignIn();

            Assert.Equal(1, SignInManager.m_isSignDay);
            Assert.True(Shown(sign, "signInCanvas/signInBoard/getAward_gray"));
            Assert.False(Shown(sign, "signInCanvas/signInBoard/getAward"));
            Assert.True(Shown(sign, "signInCanvas/signInBoard/AwardScroll/grid/SignInItem1/shade"));
            Press(sign, "signInCanvas/signInBoard/getAward");
            Assert.Equal(diamonds, (int)PlayerDataManager.GetInstance().Diamonds);
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
