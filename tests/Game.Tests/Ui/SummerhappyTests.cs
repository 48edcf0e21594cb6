using System;
using Xunit;

// Summer happy sign-in: signing in saves the day count and date and earns a wheel card; the next sign-in
// hint comes the day after; spending the card saves it.
public class SummerhappyTests
{
    [Fact]
    public void SigningInSavesTheDayAndEarnsAWheelCard()
    {
        UnityEngine.EngineLoop.Reset();
        var mag = SummerhappyMag.Internals;
        DateTime now = new DateTime(2026, 7, 1, 9, 0, 0);
        int days = SaveManager.Instance.GetSignInSystem();
        int cards = mag.LoadTurnChange();
        mag.SetlastSignNum(now);
        Assert.Equal(days + 1, (int)SaveManager.Instance.GetSignInSystem());
        Assert.Equal(cards + 1, (int)mag.LoadTurnChange());
        Assert.True(mag.IsLoadTurnChange());
        Assert.False(mag.IsHintlastSign(now.AddHours(2)));
        Assert.True(mag.IsHintlastSign(now.AddDays(1)));
        mag.ReduceTurnChange();
        Assert.Equal(cards, (int)mag.LoadTurnChange());
    }
}
