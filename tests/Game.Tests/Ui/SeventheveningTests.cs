using System;
using Xunit;

// The Qixi (seventh evening) activity: each package's refresh is due once a day after the saved date;
// a draw the server does not answer ends with a net failure and no reward.
public class SeventheveningTests
{
    [Fact]
    public void PackageRefreshIsDueTheDayAfterItsSavedDate()
    {
        UnityEngine.EngineLoop.Reset();
        var mag = SeventheveningMag.Internals;
        DateTime now = new DateTime(2026, 8, 19, 10, 0, 0);
        mag.SetLastSeventhDate(now, 1);
        mag.SetLastSeventhDate(now.AddDays(-1), 2);
        Assert.Equal(now.Date, SaveManager.Instance.GetSeventhTime().Date);
        Assert.False(mag.IsSetlastChange(now.AddHours(5), 1));
        Assert.True(mag.IsSetlastChange(now.AddDays(1), 1));
        Assert.True(mag.IsSetlastChange(now, 2));
    }

    [Fact]
    public void DrawWithoutTheServerEndsWithANetFailure()
    {
        UnityEngine.EngineLoop.Reset();
        PopGiftManager.ActiveNetStatus? got = null;
        SeventheveningMag.Internals.SeventhDraw(s => got = s, SeventheveningMag.E_PackageType.EnmPackageSeventheven);
        for (int i = 0; i < 300 && got == null; i++)
        {
            UnityEngine.EngineLoop.Step();
            System.Threading.Thread.Sleep(20);
        }
        Assert.Equal(PopGiftManager.ActiveNetStatus.NetLinkFailure, got);
    }
}
