/*
 * Keeps a running cat-dog score that resets to zero on each enable. Every CATDOG_SCORE event adds
 * to the score and records the amount in GameStatistics. The text scales up for 0.3s, then shows
 * the new total and shrinks to 0.75 over 0.5s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CatDogScorePanel : MonoBehaviour {

    Text numText;
    int num = 0;

	void OnEnable ()
    {
        num = 0;
        numText = transform.Find("Score").GetComponent<UnityEngine.UI.Text>();
        numText.text = "X" + num.ToString();
        vp_GlobalEvent<int>.Register(EventName.CATDOG_SCORE, OnShow);
    }
    void OnDisable ()
    {
        vp_GlobalEvent<int>.Unregister(EventName.CATDOG_SCORE, OnShow);
    }

    void OnShow(int addNum)
    {
        numText.rectTransform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 0.3f);
        num += addNum;
        GameStatistics.addCatDogScore(addNum);

        // The number changes only when the 0.3s timer fires. Events that overlap each show the
        // total as it stands at that moment.
        TimerUtil.In(0.3f, OnScaleOver);
    }
    void OnScaleOver()
    {
        numText.text = "X" + num.ToString();
        numText.rectTransform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.5f);
    }
}
