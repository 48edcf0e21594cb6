/*
 * Shows a tip popup with an icon and a text. showTips puts the popup 20 units below where it sat
 * at Awake, makes both parts fully opaque, and slides it up 80 units. When that slide ends,
 * ActionSecond fades both parts out over 0.25 s while moving the popup up another 100 units.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShowTips : MonoBehaviour
{
    private Image m_itemImage;
    private Text m_tipstext;
    private Vector3 m_basePos;

    void Awake()
    {
        m_basePos = transform.localPosition;
        m_basePos.y -= 20;
        m_itemImage = transform.Find("ItemImage").GetComponent<Image>();
        m_tipstext = transform.Find("TipsText").GetComponent<Text>();
    }
    void OnDestroy() { }

    void Start () {
	
	}

    bool Init()
    {
        return true;
    }

    public void showTips(string _pic, string _text)
    {
        transform.localPosition = m_basePos;
        // A near-instant fade to 1 restores the opacity left at 0 by the previous run.
        m_itemImage.DOFade(1, 0.01f);
        m_tipstext.DOFade(1, 0.01f);
        m_itemImage.sprite = IconManager.Instance.GetSpriteByImgName(_pic);
        m_tipstext.text = _text;

        DOTween.Sequence().Append(transform.DOLocalMoveY(transform.localPosition.y + 80, 0.25f)).OnComplete(ActionSecond);
    }

    void ActionSecond()
    {
        m_tipstext.DOFade(0, 0.25f);
        m_itemImage.DOFade(0, 0.25f);
        DOTween.Sequence().Append(transform.DOLocalMoveY(transform.localPosition.y + 100, 0.25f).OnComplete(ActionComplite));
    }

    void ActionComplite()
    {
    }
}
