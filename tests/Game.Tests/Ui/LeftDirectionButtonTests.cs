using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The "move to the left cover" button of a cover battle: a press asks the player to move left (LEFTMOVE) while the
// button is shown; running to a side (RUNSIDE 1) dims and disables it until the player is back in cover (RUNSIDE 2),
// and the LEFTBUTTON message shows or hides it.
public class LeftDirectionButtonTests
{
    [Fact]
    public void PressMovesLeftOnlyWhileTheButtonIsShown()
    {
        EngineLoop.Reset();
        int moves = 0;
        vp_GlobalCallback onMove = () => moves++;
        vp_GlobalEvent.Register(EventName.LEFTMOVE, onMove);
        try
        {
            GameObject go = new GameObject("leftDirection");
            Image image = go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            var left = go.AddComponent<LeftDirectionButtonPress>();
            left.setButtonStatus(true);
            left.OnPointerDown(null);
            Assert.Equal(1, moves);

            vp_GlobalEvent<int>.Send(EventName.RUNSIDE, 1);
            Assert.False(button.enabled);
            Assert.Equal(0.3f, image.color.a, 3);
            left.OnPointerDown(null);
            Assert.Equal(1, moves);

            vp_GlobalEvent<int>.Send(EventName.RUNSIDE, 2);
            Assert.True(left.isEnabled());
            Assert.Equal(1f, image.color.a);
            left.OnPointerDown(null);
            Assert.Equal(2, moves);

            vp_GlobalEvent<bool>.Send(EventName.LEFTBUTTON, false);
            Assert.False(left.isEnabled());
            left.OnPointerDown(null);
            Assert.Equal(2, moves);
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.LEFTMOVE, onMove);
        }
    }
}
