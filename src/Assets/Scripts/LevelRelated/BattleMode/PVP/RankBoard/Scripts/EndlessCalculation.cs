/*
 * Keeps endless-mode score totals from events. Each enemy death adds a score and sends it on for
 * display, and SETSCORE overwrites the total.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class EndlessCalculation : MonoBehaviour {

    private static EndlessCalculation m_instance;

    private ObscuredInt m_totalScore;
    private ObscuredInt m_killScore;
    private ObscuredInt m_headCount;
    private ObscuredInt m_comboMax;

    public static EndlessCalculation Instance
    {
        get { return m_instance; }
    }

	public ObscuredInt TotalScore
    {
        get { return m_totalScore; }
    }

    public ObscuredInt HeadCount
    {
        get { return m_headCount; }
    }

    public ObscuredInt ComboMax
    {
        get { return m_comboMax; }
    }


	// Use this for initialization
	void Awake () {
        // The static instance points at the last object to wake and is null until one does.
        m_instance = this;
        m_totalScore = 0;
        m_killScore = 0;
        vp_GlobalEvent<EnemyModel, int, int>.Register(EventName.ENEMYDEAD_SHOW2, EventEnemyDead);
        vp_GlobalEvent<int>.Register(EventName.SETSCORE, SetScore);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.SETSCORE, SetScore);
        vp_GlobalEvent<EnemyModel, int, int>.Unregister(EventName.ENEMYDEAD_SHOW2, EventEnemyDead);
    }

    void SetScore(int score)
    {
        m_totalScore = score;
    }

    void EventEnemyDead(EnemyModel model, int head, int count)
    {
        m_killScore = enemy.Instance().getIntById(model.enemy_ID, "enemy_points");

        ObscuredFloat hRate = 1;
        if (head == 1)
        {
            m_headCount++;
            hRate = 1.5f;
        }
        m_comboMax = Mathf.Max(m_comboMax, count);
        // The score is base points times the headshot rate, truncated, plus 20 per combo count;
        // e.g. 200 points, a headshot and a count of 3 give 300 + 60 = 360.
        int sore = (int)((int)m_killScore * (float)hRate) + 20 * count;
        // Kills of non-boss enemies are capped at 4000 points; boss kills have no cap.
        if (sore >= 4000 && !model.IsBoss())
        {
            sore = 4000;
        }
        vp_GlobalEvent<EnemyModel, int, int>.Send(EventName.SCORE_SHOW, model, head, sore);
        m_totalScore += sore;
    }
}
