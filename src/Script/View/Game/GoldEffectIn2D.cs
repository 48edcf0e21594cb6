/*
 * Plays one of two landing sounds at random, restarts the collect animation, then tweens this gold
 * piece to the battle UI gold position in half a second; on arrival it broadcasts its amount and
 * is removed. The amount comes earlier through a SETDATA event registered on this object.
 */
using UnityEngine;
using DG.Tweening;

public class GoldEffectIn2D : MonoBehaviour
{
    /// <summary>
    /// Sent on arrival; stays 0 if no SETDATA event came first.
    /// </summary>
    private int m_num;

    private void Awake()
    {
        vp_TargetEvent<int>.Register(this.gameObject, EventName.SETDATA, SetData);
    }

    void OnDestroy()
    {
        vp_TargetEvent<int>.Unregister(this.gameObject, EventName.SETDATA, SetData);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Init()
    {
        //添加放落地声音
        float mRandom = Random.Range(0.00f, 100f);
        // A roll of 37.2 picks clip 02.
        if (mRandom <50.0f)
        {
            AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_02",audio);
        }
        else
        {
            AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_01",audio);
        }
        if (this.transform.Find("ef_Gold_collect"))
        {
            Animation curAni = this.transform.Find("ef_Gold_collect").GetComponent<Animation>();

            if (curAni)
            {
                curAni.Stop();
                curAni.Play();
            }
        }

        CllectAction();
    }

    void SetData(int _num)
    {
        m_num = _num;
    }

    void CllectAction()
    {
        Sequence sequence = DOTween.Sequence();

        // The target is read once, when the tween is built.
        sequence.Append(gameObject.transform.DOMove(BattleUIManager.Instance.GetGoldPosition(), 0.5f)).
            OnComplete(RemoveSelf);
    }

    void RemoveSelf()
    {
        vp_GlobalEvent<int>.Send(EventName.GOLDEFFECTADD, m_num);
        ResoucesLoading.Instance.Remove(gameObject.transform);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
