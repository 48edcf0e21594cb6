/*
 * Fills one ranking row's Num, Name and Ranking Text children from a PopGiftManager rank record.
 * executeInit runs the child lookup itself, so it works even if it is called before Awake.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class GoldenRankingItem : MonoBehaviour {

    private Text m_NumT;
    private Text m_NameT;
    private Text m_RankingT;
    private ObscuredBool m_isAwake =false;

    private void Awake()
    {
        init();
    }

    private void init()
    {
        // m_isAwake makes the Find lookups run once, whichever of Awake or executeInit comes
        // first.
        if (m_isAwake == true) return;
        
        m_NumT = transform.Find("Num").GetComponent(typeof(Text)) as Text;
        m_NameT = transform.Find("Name").GetComponent(typeof(Text)) as Text;
        m_RankingT = transform.Find("Ranking").GetComponent(typeof(Text)) as Text;
        m_isAwake = true;
    }

    public void executeInit(PopGiftManager.ActiveQueryRank.RankInfo itme)
    {
        init();
        m_RankingT.text = itme.m_ranking;
        m_NameT.text = itme.m_nanel;
        m_NumT.text = itme.m_score;
    }
}
