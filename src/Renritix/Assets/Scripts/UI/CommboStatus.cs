/*
 * Kill-combo display. Each ENEMYDEAD_SHOW event refills a 15 second window and counts the kill and
 * the headshot streak, while FixedUpdate drains a fill bar. When the window runs out, the counters
 * reset and the display turns transparent. Each counted kill is offered as a new maximum and
 * forwarded as ENEMYDEAD_SHOW2.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommboStatus : MonoBehaviour
{
    private bool m_isCommboTimeStart;
    private float m_maxCommboTime;
    private float m_commboTime;
    private int m_headCount;
    private int m_commboCount;
    private Text m_commboText;
    private Image m_commboProgress;
    private Image m_image;
    private ParticleSystem ef_kill_guanxiao;
    private Animator m_animator;
    public float m_audioRandom = 0.5f;
    private string[] m_commbos = new string[] { "combo_1", "combo_3", "combo_4" };

    void Awake()
    {
        vp_GlobalEvent<EnemyModel, int>.Register(EventName.ENEMYDEAD_SHOW, commboShow);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<EnemyModel, int>.Unregister(EventName.ENEMYDEAD_SHOW, commboShow);
    }

    void Start()
    {
        m_isCommboTimeStart = false;
        m_maxCommboTime = 15f;
        m_commboTime = m_maxCommboTime;
        m_commboCount = 0;
        m_headCount = 0;
        m_animator = GetComponent<Animator>();
        m_image = GetComponent<Image>();
        m_commboText = GameObject.Find("comboText").GetComponent<Text>();
        m_commboProgress = GameObject.Find("commboProgress").GetComponent<Image>();
        ef_kill_guanxiao = transform.Find("commboProgress/ef_kill_guangxiao").GetComponent<ParticleSystem>();
    }

    void FixedUpdate()
    {
        if (m_isCommboTimeStart)
        {
            showCommboProgress();
        }
    }

    private void commboShow(EnemyModel model, int head)
    {
        // After Start the timer is always positive here, because expiry refills it. Before Start
        // it is 0, and the kill goes uncounted.
        if (m_commboTime > 0)
        {
            m_commboCount++;
            // head == 1 extends the headshot streak; any other kill ends it.
            if (head == 1)
            {
                m_headCount++;
            }
            else
            {
                m_headCount = 0;
            }
        }

        m_commboTime = m_maxCommboTime;
        m_isCommboTimeStart = true;

        if (m_commboCount > 0)
        {
            GameStatistics.setMaxCommboCount(m_commboCount);
            showCommboCount(m_commboCount);

            // The forwarded number is the headshot streak when there is one. Body, head, head
            // sends 2 on the third kill, while two body shots send 2 from the combo count.
            int showCount = m_commboCount;
            if (m_headCount > 0)
            {
                showCount = m_headCount;
            }
            vp_GlobalEvent<EnemyModel, int, int>.Send(EventName.ENEMYDEAD_SHOW2, model, head, showCount);
        }
    }

    private void showCommboProgress()
    {
        // Time.deltaTime inside FixedUpdate is the fixed step, so the bar empties over 15 s of
        // game time; 7.5 s in, fillAmount is 0.5.
        m_commboTime -= Time.deltaTime;
        m_commboProgress.fillAmount = m_commboTime / m_maxCommboTime;
        if (m_commboTime <= 0)
        {
            m_isCommboTimeStart = false;
            disableCommboCount();
            m_commboProgress.color = new Color(1, 1, 1, 0);
        }
    }

    private void showCommboCount(int commboCount)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // A first kill is silent. Later kills play one of the three m_commbos sounds with chance
        // m_audioRandom.
        if (commboCount != 1)
        {
            float random = Random.Range(0f, 1f);
            if (random < m_audioRandom && m_commbos.Length > 1)
            {
                int index = Random.Range(0, m_commbos.Length);
                AudioMusicManager.PlayEffectByID(m_commbos[index], GetComponent<AudioSource>(), 0.25f, false, false);
            }
        }

        m_image.color = new Color(1, 1, 1, 1);
        m_commboProgress.color = new Color(1, 1, 1, 1);
        m_commboText.color = new Color(1, 1, 1, 1);
        m_commboText.text = commboCount.ToString();
        m_animator.enabled = true;
        m_animator.SetBool("combo", true);
        ef_kill_guanxiao.Play();
        // Two seconds later the combo flag is cleared. ResetAni checks the state first, because
        // the object or animator may have been turned off in the meantime.
        TimerUtil.In(2f, ResetAni);
    }

    private void ResetAni()
    {
        if (gameObject.activeInHierarchy && m_animator.enabled)
        {
            m_animator.SetBool("combo", false);
        }
    }

    private void disableCommboCount()
    {
        m_headCount = 0;
        m_commboCount = 0;
        m_commboTime = m_maxCommboTime;
        m_commboText.color = new Color(1, 1, 1, 0);
        m_image.color = new Color(1, 1, 1, 0);
        m_commboProgress.color = new Color(1, 1, 1, 0);
        m_animator.enabled = false;
    }
}
