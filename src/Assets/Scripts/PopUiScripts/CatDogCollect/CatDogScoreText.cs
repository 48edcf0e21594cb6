/*
 * A floating "+score" label. Init colours it, starts a 2.5s fade while moving its anchor to (0,
 * 200), and hands the object back to ResoucesLoading after 3.5s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CatDogScoreText : MonoBehaviour {

    Text m_score;
	
    public void Init(int _num)
    {
        m_score = transform.GetComponent<Text>();
        m_score.color = new Color(0, 255f, 0, 255f);
        m_score.text = "积分 + " + _num;

        m_score.DOFade(.0f, 2.5f);
        (base.transform as RectTransform).DOAnchorPos(new Vector2(0, 200), 2.5f);

        // Removal comes one second after both tweens finish, so the label is already invisible
        // when it goes.
        TimerUtil.In(3.5f, RemoveSelf);
    }

    void RemoveSelf()
    {
        ResoucesLoading.Instance.Remove(this.gameObject.transform);
    }
}
