using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The sign-in centre: opens on the continuous sign-in tab, each tab toggle shows its own panel.
public class SignInTests
{
    [Fact]
    public void SignInCentreSwitchesPanelsByTab()
    {
        EngineLoop.Reset();
        var centre = ScreenKit.Open<SignInCenter>("Canvas/Group/ContinuousToggle:Toggle", "Canvas/Group/TotalToggle:Toggle",
            "Canvas/Group/OnlineToggle:Toggle", "Canvas/signInSystem", "Canvas/attendanceCanvas", "Canvas/OnlineInfo",
            "Canvas/CloseButton:Button", "Canvas/Group/ContinuousToggle/Notice", "Canvas/Group/TotalToggle/Notice",
            "Canvas/Group/OnlineToggle/Notice");
        GameObject signIn = centre.transform.Find("Canvas/signInSystem").gameObject;
        GameObject online = centre.transform.Find("Canvas/OnlineInfo").gameObject;
        Assert.True(signIn.activeSelf);
        Assert.False(online.activeSelf);
        Assert.Equal(!SaveManager.Instance.GetSignInToday(), centre.transform.Find("Canvas/Group/ContinuousToggle/Notice").gameObject.activeSelf);
        ScreenKit.Get<Toggle>(centre, "Canvas/Group/OnlineToggle").isOn = true;
        Assert.True(online.activeSelf);
        Assert.False(signIn.activeSelf);
        ScreenKit.Press(centre, "Canvas/CloseButton");
        Assert.False(centre.gameObject.activeSelf);
    }
}
