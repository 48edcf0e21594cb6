using System;
using UnityEngine;
using Xunit;

// The second-anniversary online gift's countdown: a new day clears the claimed count and the next gift is
// due at once; after the second claim of the day the next one is due ten minutes on.
public class SecondAnniversaryTests
{
    [Fact]
    public void CountdownRestartsOnANewDayAndGrowsWithTheClaims()
    {
        EngineLoop.Reset();
        SaveManager save = SaveManager.Instance;
        save.SaveSecondCountDownTime(DateTime.Now.AddDays(-1).ToString());
        save.SaveSecondAReward(3 - save.GetSecondAReward());
        SecondAnniversaryMag.m_IsReadTime = false;
        SecondAnniversaryMag.Internals.SetCountDown();
        Assert.Equal(0, save.GetSecondAReward());
        Assert.True(Math.Abs((save.GetSecondCountDownTime() - DateTime.Now).TotalSeconds) < 3);
        Assert.False(SecondAnniversaryMag.m_IsReadTime);
        Assert.True(save.GetSecondAnniversaryReadTimeBool());

        save.SaveSecondAReward(2);
        SecondAnniversaryMag.Internals.SetCountDown();
        Assert.True(Math.Abs((save.GetSecondCountDownTime() - DateTime.Now).TotalSeconds) < 3);
        SecondAnniversaryMag.m_IsReadTime = true;
        SecondAnniversaryMag.Internals.SetCountDown();
        Assert.True(Math.Abs((save.GetSecondCountDownTime() - DateTime.Now.AddMinutes(10)).TotalSeconds) < 3);
        Assert.False(SecondAnniversaryMag.m_IsReadTime);
    }
}
