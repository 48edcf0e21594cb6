/*
 * Flashes a boss's skinned mesh on BOSS_HURT by setting the shader's _HitFlg to 0.5, then Update
 * restores it to 1 once 0.1 seconds have passed since the latest hit.
 */
using UnityEngine;

public class BossDamageEffect : MonoBehaviour
{
    public SkinnedMeshRenderer  m_renderer;
    bool                        m_bModifyParam;
    float                       m_fBeginTime;
    float                       m_fModifyLastTime = 0.1f;

    private static readonly int s_hitflg = Shader.PropertyToID("_HitFlg");

    void Awake() {
        vp_TargetEvent.Register(gameObject, EventName.BOSS_HURT, OpenModifyParam);
    }

    void OnDestroy() {
        vp_TargetEvent.Unregister(gameObject, EventName.BOSS_HURT, OpenModifyParam);
    }

	void Update () {
        UpdateModify();
	}

    public void OpenModifyParam() {
        // The start time is refreshed even while already flashing, so hits at 1.00 s and 1.05 s
        // keep the flash on until 1.15 s.
        m_fBeginTime = Time.time;
        if (m_bModifyParam)
            return;
        if (m_renderer != null)
            m_renderer.material.SetFloat(s_hitflg, 0.5f);
        m_bModifyParam = true;
    }

    void CloseModify() {
        m_bModifyParam = false;
        if (m_renderer != null)
            m_renderer.material.SetFloat(s_hitflg, 1);
    }

    void UpdateModify() {
        if (!m_bModifyParam)
            return;
        float flg = (Time.time - m_fBeginTime) / m_fModifyLastTime;
        if (flg > 1)
            CloseModify();
    }
}
