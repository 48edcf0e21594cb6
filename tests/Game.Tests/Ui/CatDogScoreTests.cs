using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The cat-and-dog collect battle score: the panel starts at X0, each score event adds to the run's statistics
// at once and to the shown total once its 0.3 s pop ends; a floating score text names the points gained.
public class CatDogScoreTests
{
    [Fact]
    public void ScoreEventsAddToTheRunAndThePanelShowsTheTotalAfterThePop()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("CatDogScorePanel");
        Text score = Scenes.Child(go, "Score").AddComponent<Text>();
        go.AddComponent<CatDogScorePanel>();
        Assert.Equal("X0", score.text);

        int before = GameStatistics.GetCatDogScore();
        vp_GlobalEvent<int>.Send(EventName.CATDOG_SCORE, 5);
        vp_GlobalEvent<int>.Send(EventName.CATDOG_SCORE, 3);
        Assert.Equal(before + 8, GameStatistics.GetCatDogScore());
        Assert.Equal("X0", score.text);
        float until = Time.time + 0.5f;
        while (Time.time < until)
        {
            EngineLoop.Step();
        }
        Assert.Equal("X8", score.text);

        go.SetActive(false);
        vp_GlobalEvent<int>.Send(EventName.CATDOG_SCORE, 4);
        Assert.Equal(before + 8, GameStatistics.GetCatDogScore());

        GameObject pop = new GameObject("CatDogScoreText");
        pop.AddComponent<RectTransform>();
        pop.AddComponent<Text>();
        pop.AddComponent<CatDogScoreText>().Init(6);
        Assert.Equal("积分 + 6", pop.GetComponent<Text>().text);
    }
}
