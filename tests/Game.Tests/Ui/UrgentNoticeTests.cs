using Xunit;

// The urgent notice opens only while the server's activity control says the emergency notice is on.
public class UrgentNoticeTests
{
    [Fact]
    public void UrgentNoticeFollowsTheActivityState()
    {
        var control = PopGiftManager.Internals.ActiveControls;
        var type = PopGiftManager.ActiveType.EnmActiveTypeEmergencyNotice;
        control.m_IsActiveControl = false;
        Assert.Equal(PopGiftManager.ActiveNetStatus.ActiveNotOpen, UrgentNoticeMaanger.Internals.IsUrgentNoticeOpen());
        control.m_IsActiveControl = true;
        control.Active_info_Dic[type] = new PopGiftManager.ActiveControl.ActiveControlInfo { m_state = 1 };
        Assert.Equal(PopGiftManager.ActiveNetStatus.Successful, UrgentNoticeMaanger.Internals.IsUrgentNoticeOpen());
        control.Active_info_Dic[type].m_state = 2;
        Assert.Equal(PopGiftManager.ActiveNetStatus.ActiveNotOpen, UrgentNoticeMaanger.Internals.IsUrgentNoticeOpen());
        control.Active_info_Dic[type].m_state = 3;
        Assert.Equal(PopGiftManager.ActiveNetStatus.NetLinkFailure, UrgentNoticeMaanger.Internals.IsUrgentNoticeOpen());
        control.Active_info_Dic.Remove(type);
        control.m_IsActiveControl = false;
    }
}
