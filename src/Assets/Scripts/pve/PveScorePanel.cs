/*
 * Shows each team member's name and score in one child row of this panel. Names are filled once in
 * Awake, and scores are rewritten whenever the PVE_REFRESH_SCORE global event fires, until the
 * panel is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PveScorePanel : MonoBehaviour
{
    private Text[] m_names = new Text[3];
    private Text[] m_scores = new Text[3];

    private void Awake()
    {
        for (int i = 0; i < base.transform.childCount; i++)
        {
            this.m_scores[i] = base.transform.GetChild(i).Find("Score").GetComponent<Text>();
            this.m_names[i] = base.transform.GetChild(i).Find("Name").GetComponent<Text>();
            // Row i is paired with PlayerTeam[i] by index, so the child order must match the team
            // order.
            this.m_names[i].text = PveManager.Instance.PlayerTeam[i].m_name;
        }
        this.Refresh();
        vp_GlobalEvent.Register(EventName.PVE_REFRESH_SCORE, new vp_GlobalCallback(this.Refresh));
    }

    private void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.PVE_REFRESH_SCORE, new vp_GlobalCallback(this.Refresh));
    }

    private void Refresh()
    {
        for (int i = 0; i < this.m_scores.Length; i++)
        {
            this.m_scores[i].text = string.Format("分数：{0}", PveManager.Instance.PlayerTeam[i].m_score);
        }
    }
}
