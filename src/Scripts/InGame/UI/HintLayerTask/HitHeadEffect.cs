/*
 * Shows a shrinking, fading hit banner each time the enemy-dead event fires. Awake subscribes to
 * the event, hides both images and caches eight sprites. OnDestroy unsubscribes. The handler picks
 * a sprite, counts head hits in the statistics and animates both images.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class HitHeadEffect : MonoBehaviour {
    private Image m_image;
    private Image m_imageBg;

    /// <summary>
    /// Keys "Dead_1" to "Dead_7" and "Head_1" map to sprites loaded in Awake, and the handler casts
    /// them back to Sprite.
    /// </summary>
    private Hashtable m_imgs = new Hashtable();

	void Awake()
    {
        vp_GlobalEvent<EnemyModel, int, int>.Register(EventName.ENEMYDEAD_SHOW2, showHitDeadEffect);
        m_image = transform.Find("hitHeadImg").GetComponent<Image>();
        // Alpha zero keeps the image hidden until the first event.
        m_image.color = new Color(1, 1, 1, 0f);
        m_imageBg = transform.Find("hitHeadBg").GetComponent<Image>();
        m_imageBg.color = new Color(1, 1, 1, 0f);
        for(int i = 1; i <= 7; i++)
        {
            m_imgs.Add("Dead_" + i, IconManager.Instance.GetSpriteByImgName("battleUI/hitDead_" + i));
        }
        m_imgs.Add("Head_1", IconManager.Instance.GetSpriteByImgName("battleUI/hitHead_1"));
	}
	void OnDestroy()
    {
        vp_GlobalEvent<EnemyModel, int, int>.Unregister(EventName.ENEMYDEAD_SHOW2, showHitDeadEffect);
	}

    void showHitDeadEffect(EnemyModel model, int head, int count)
    {
        if (head == 1)
        {
            GameStatistics.addHitHeadCount(1, model.enemy_type);
        }
        // Clamps count to 1..7 so the "Dead_" key exists, for example 0 becomes 1 and 12 becomes
        // 7.
        count = Mathf.Max(count, 1);
        count = Mathf.Min(count, 7);
        if(head == 1)
        {
            m_image.sprite = (Sprite)m_imgs["Head_1"];
        }
        else
        {
            m_image.sprite = (Sprite)m_imgs["Dead_" + count];
        }
        m_image.SetNativeSize();
        m_image.color = new Color(1, 1, 1, 0.8f);
        // Starts at 3.5 times size and shrinks to 1 in 0.2 seconds, while alpha rises from 0.8 to
        // 1 over one second and then fades to 0 in 0.5 seconds.
        m_image.rectTransform.localScale = Vector3.one * 3.5f;
        m_image.rectTransform.DOScale(1f, 0.2f);
        DOTween.Sequence().Append(m_image.DOFade(1, 1f)).Append(m_image.DOFade(0, 0.5f));


        // The background runs the same animation, but its sprite is never changed here.
        m_imageBg.SetNativeSize();
        m_imageBg.color = new Color(1, 1, 1, 0.8f);
        m_imageBg.rectTransform.localScale = Vector3.one * 3.5f;
        m_imageBg.rectTransform.DOScale(1f, 0.2f);
        DOTween.Sequence().Append(m_imageBg.DOFade(1, 1f)).Append(m_imageBg.DOFade(0, 0.5f));
    }
}
