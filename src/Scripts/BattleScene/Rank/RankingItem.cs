/*
 * Shows one leaderboard row by copying the rank, name and score strings of a RankInfo into three
 * child Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingItem : MonoBehaviour
{

    private Transform _transform;

    private Text m_numT;
    private Text m_nameT;
    private Text m_rankingT;

    void Awake()
    {
        init();
        RegisterAllMessages();
        executeInit();
    }

    void OnDestroy()
    {
        UnregisterAllMessages();
    }

    private void init()
    {
        // Caching is keyed on _transform, so repeated init calls find the children only once.
        if (_transform == null)
        {
            _transform = transform;
            m_numT = _transform.Find("Num").GetComponent(typeof(Text)) as Text;
            m_nameT = _transform.Find("Name").GetComponent(typeof(Text)) as Text;
            m_rankingT = _transform.Find("Ranking").GetComponent(typeof(Text)) as Text;
        }
    }

    private void RegisterAllMessages()
    {

    }

    private void UnregisterAllMessages()
    {

    }

    private void executeInit()
    {

    }

    public void executeInit(PopGiftManager.ActiveQueryRank.RankInfo itme)
    {
        // init is repeated here so the row can be filled even if Awake has not run yet.
        init();
        m_rankingT.text = itme.m_ranking;
        m_nameT.text = itme.m_nanel;
        m_numT.text = itme.m_score;
    }
}
