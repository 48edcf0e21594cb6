/*
 * Slides this object along local x from -44 to 44 at 13 units per second, then jumps it back to
 * -44 and counts the wrap. The light is shown only on passes whose count appears in m_loopList,
 * and it is hidden again at the next wrap. Showing or hiding goes through SwitchShowState, which
 * toggles mesh, collider, effect and hit ability together. While the light is shown, FixedUpdate
 * looks for Police-layer colliders. One within 10 units sends a single guide event. One within
 * 0.75 units applies damage, camera shake and a brief hit image, then blocks further hits for that
 * pass.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
public class SubwayLight : MonoBehaviour
{
    private Transform m_trans;
    private MeshRenderer m_mesh;
    private Collider m_collider;
    private GameObject m_ef;
    private GameObject m_HitScreenImg;
    private Vector3 m_target;
    private float m_speed = 13;
    private float m_width = 44;
    public bool m_canHitHead = true;
    private List<int> m_loopList = new List<int>();
    /// <summary>
    /// Wrap counts on which the light appears. The count becomes 1 at the first wrap, so the light
    /// is visible on passes 1, 3, 5, 7, 11, 15, 16 and 20 and hidden on every pass after 20.
    /// </summary>
    int[] m_loopListValueArray = { 1, 3, 5, 7, 11, 15, 16, 20};
    int m_loopTime;
    int m_loopIndex;
    float m_time;
    public bool m_isCheck = true;

	void Awake () 
    {
        m_trans = transform;
        m_mesh = m_trans.GetComponent<MeshRenderer>();
        m_collider = m_trans.GetComponent<BoxCollider>();
        m_ef = m_trans.Find("ef_baojing_shanshuo").gameObject;
        m_target = new Vector3(m_width, -3.4f, 6.4f);
        m_HitScreenImg = m_trans.Find("Canvas/HitHeavyImg").gameObject;
        for (int i = 0; i < m_loopListValueArray.Length; i++)
        {
            m_loopList.Add(m_loopListValueArray[i]);
        }
        // Starts hidden, and nothing shows until a wrap count matches the first entry.
        SwitchShowState(false);
	}

    void Update()
    {
        if (m_loopList.Count > 0)
        {
            m_trans.localPosition = Vector3.MoveTowards(transform.localPosition, m_target, m_speed * Time.deltaTime);
            if (m_trans.localPosition.x >= m_target.x)
            {
                m_trans.localPosition = new Vector3(-m_width, -3.4f, 6.4f);
                if (m_mesh.enabled)
                {
                    SwitchShowState(false);
                }
                // Counting stops once the value passes the last entry (20), so it settles at 21
                // and no further match is possible.
                if (m_loopTime <= m_loopList[m_loopList.Count - 1])
                {
                    m_loopTime++;
                }
            }
            if (m_loopIndex < m_loopList.Count)
            {
                // This check runs right after a wrap, so a matching pass is visible from its -44
                // start.
                if (m_loopTime == m_loopList[m_loopIndex])
                {
                    SwitchShowState(true);
                    m_loopIndex++;
                }
            }

        }
    }
    
	void FixedUpdate () 
    {
        GameDefine.RoleActionType cur_roleState = vp_GlobalEventReturn<GameDefine.RoleActionType>.Send(EventName.ROLESTATE);

        // No checks run while the role is dead or has won.
        if (cur_roleState == GameDefine.RoleActionType.E_Dead || cur_roleState == GameDefine.RoleActionType.E_Vectory)
        {
            return;
        }


        if (m_canHitHead)
        {
            Ray ray = new Ray(transform.position, transform.forward);
            int layerMask = 1 << Layers.Police;
            Collider[] hitArray = Physics.OverlapSphere(ray.origin, 10, layerMask);
            for (int j = 0; j < hitArray.Length; j++)
            {
                // A hidden light triggers nothing, even when Police colliders are in range.
                if (m_mesh.enabled)
                {
                    if (hitArray[j].gameObject.layer == Layers.Police)
                    {
                        if (m_isCheck)
                        {
                            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "LightArrived", string.Empty);
                            m_isCheck = false;
                        }
                    }
                }
            }

            // The 0.75 radius is the contact check. The break limits damage to one collider per
            // step, and m_canHitHead stays false until SwitchShowState(true) on a later shown
            // pass.
            Collider[] hitArray1 = Physics.OverlapSphere(ray.origin, 0.75f, layerMask);
            for (int i = 0; i < hitArray1.Length; i++)
            {
                if (m_mesh.enabled)
                {
                    if (hitArray1[i].gameObject.layer == Layers.Police)
                    {
                        m_canHitHead = false;
                        vp_GlobalEvent<int,Vector3>.Send(EventName.SHAKECAMERA, 1, hitArray1[i].transform.position);
                        m_HitScreenImg.SetActive(true);
                        TimerUtil.In(0.5f, () => { m_HitScreenImg.SetActive(false); });
                        vp_GlobalEvent<ObscuredInt>.Send(EventName.DAMAGE_LIGHT, 20);
                        vp_GlobalEvent.Send(EventName.PLAYER_HURT);
                        Hit hit = new Hit();
                        hit.hit = hitArray1[i];
                        hit.hit_pos = hitArray1[i].transform.position;
                        hit.hit_normal = ray.origin;
                        break;
                    }
                }      
            }
        }
	}

    /// <summary>
    /// Keeps mesh, collider, effect and m_canHitHead in step, so a hidden light can never deal
    /// damage.
    /// </summary>
    void SwitchShowState(bool _show)
    {
        m_mesh.enabled = _show;
        m_collider.enabled = _show;
        m_ef.SetActive(_show);
        m_canHitHead = _show;
    }
}
