/*
 * Watches a boss EnemyModel each frame once it has loaded, and raises guide events from its
 * health. While health is above zero and under the blood1 percent threshold, it sends GUIDE_START.
 * Each time health changes, it broadcasts "enemyID|percent". On level 1, for one enemy type, it
 * also makes the boss invincible once and signals a player-down action.
 */
using UnityEngine;

public class LevelBoosAk : MonoBehaviour
{
    private EnemyModel m_model;
    private int blood1;
    private int blood1_guide;
    private string enemyID = string.Empty;
    private bool m_inspecial;

    private float m_saveHp;

    void Awake()
    {
        m_model = GetComponent<EnemyModel>();
    }

    private void OnDestroy()
    {
    }

    public void setEnemyID(string id)
    {
        this.enemyID = id;
    }


    /// <summary>
    /// blood1 is a percent of max HP: with blood1 = 30 and enemy_HP = 1000, the guide event fires
    /// while current HP is between 1 and 299.
    /// </summary>
    public void setBlood(int blood1, int blood1_guide)
    {
        this.blood1 = blood1;
        this.blood1_guide = blood1_guide;
    }

    private void LateUpdate()
    {
        if (!m_model.Loaded)
        {
            return;
        }

        if (m_model.Enemy_CurrentHp > 0 && m_model.Enemy_CurrentHp < blood1*0.01*m_model.enemy_HP)
        {
            int id = GuideManager.Instance().GetCurrentID();
            // This is sent on every LateUpdate while the boss stays inside the HP band, not only
            // once.
            vp_GlobalEvent<int>.Send("GUIDE_START", blood1_guide); 
        }
        // m_saveHp starts at 0, so the first loaded frame with nonzero HP also sends a report.
        if (m_saveHp != m_model.Enemy_CurrentHp)
        {
            m_saveHp = m_model.Enemy_CurrentHp;
            // The percent is truncated: 456 of 1000 HP gives 45, sent as "enemyID|45".
            int ret = (int)((m_model.Enemy_CurrentHp / (float)m_model.enemy_HP) * 100);

            vp_GlobalEvent<string,string>.Send("GuideSystemEventName", "BloodZonePrecent", this.enemyID + "|" + ret.ToString());
        }

        // 商城引导BOSS特殊处理
        if (m_model.Enemy_CurrentHp > 0 && m_model.Enemy_CurrentHp < 0.099999994f * m_model.enemy_HP && !m_inspecial && (int)GlobalLevelData.Instance.levelNum == 1 && GuideSystem.m_level1BossIsShow && m_model.enemy_type == 13) {
            // Clearing the static flag and setting m_inspecial makes this branch run at most once
            // per boss, and not again while the flag stays false.
            GuideSystem.m_level1BossIsShow = false;
            m_inspecial = true;
            m_model.State = EnemyModel.E_ENEMY_STATE.Invincible;
            m_model.BehaviorTree.SetVariableValue("m_guidspecial", 1);
            vp_GlobalEvent.Send(EventName.PLAYER_DOWN_ACTION);
        }
    }
}
