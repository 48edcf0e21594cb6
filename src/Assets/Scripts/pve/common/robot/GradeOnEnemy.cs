/*
 * Dresses a PvP base. On enable it resets the treasury to its intact model and requests base info
 * over HTTP. The reply's experience sets a grade of 1 to 3, and that many fortress children are
 * shown. Damage events on the parent flash the treasury material red for 0.2 seconds, and a
 * show-destroy event swaps in the broken treasury. It expects children "Baolei_Lev_1" to
 * "Baolei_Lev_3", "Treasury" and "TreasuryDestroy", and an EnemyModel on its parent.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

/// <summary>
/// PVP基地等级
/// </summary>
public class GradeOnEnemy : MonoBehaviour
{
    /// <summary>
    /// Entry i holds the level i+1 fortress; OnBaseState activates the first grade entries.
    /// </summary>
    private List<Transform> m_fortressList;
    private EnemyModel m_enemyModel;
    private GameObject m_TreasuryDestroy; //宝库破损
    private GameObject m_Treasury; //宝库
    private Material m_TreasuryMeshRenderer;
    /// <summary>
    /// True while no red flash is running, so hits during the 0.2 s flash do not stack timers.
    /// </summary>
    private bool m_redFlag = true;

    void Awake()
    {
        m_fortressList = new List<Transform>();
        for (int i = 1; i <= 3; i++)
        {
            Transform baoLei = transform.FindChild("Baolei_Lev_" + i);
            m_fortressList.Add(baoLei);
        }
        m_enemyModel = this.transform.parent.GetComponent<EnemyModel>();
        m_TreasuryDestroy = transform.FindChild("TreasuryDestroy").gameObject;
        m_Treasury = transform.FindChild("Treasury").gameObject;
        // The treasury renderer's second material carries the "_main_color" property that flashes.
        m_TreasuryMeshRenderer = m_Treasury.GetComponent<MeshRenderer>().materials[1];
        vp_TargetEvent.Register(m_enemyModel, EventName.PVP_SHOW_TREASURYDESTROY, EventShowTreasuryDestroy);
        vp_TargetEvent<DamageInfo>.Register(transform.parent.gameObject, EventName.DAMAGE, Damage);
    }

    /// <summary>
    /// 受伤后提示宝库
    /// </summary>
    /// <param name="obj"></param>
    void Damage(DamageInfo obj)
    {
        if (m_redFlag)
        {
            m_redFlag = false;
            m_TreasuryMeshRenderer.SetColor("_main_color", Color.red);
            // SetTreasuryColor restores the colour and re-arms the flag after 0.2 s.
            TimerUtil.In(0.2f, SetTreasuryColor);
        }
    }

    private void SetTreasuryColor()
    {
        m_redFlag = true;
        m_TreasuryMeshRenderer.SetColor("_main_color", new Color(1f, 0.76f, 0f));
    }

    private void EventShowTreasuryDestroy()
    {
        m_TreasuryDestroy.SetActive(true);
        m_Treasury.SetActive(false);
    }

    void OnEnable()
    {
        // Resets the visuals on each enable, before the grade request returns.
        m_TreasuryDestroy.SetActive(false);
        m_Treasury.SetActive(true);
        GetBaseState();
    }

    void OnDestroy()
    {
        vp_TargetEvent.Unregister(m_enemyModel, EventName.PVP_SHOW_TREASURYDESTROY, EventShowTreasuryDestroy);
        vp_TargetEvent<DamageInfo>.Unregister(transform.parent.gameObject, EventName.DAMAGE, Damage);
    }

    /// <summary>
    /// 获取基地信息
    /// </summary>
    void GetBaseState()
    {
        uint _cmd = 100004u;
        pvp.QueryBaseInfoReq req = new pvp.QueryBaseInfoReq();
        HttpUtility.Instance.HttpRequest(3, false, false, _cmd, req, OnBaseState);
    }

    void OnBaseState(uint _cmd, byte[] _content)
    {
        pvp.QueryBaseInfoRes proto = Network.PackCodec.Deserialize<pvp.QueryBaseInfoRes>(_content);

        // A failed or undecodable response leaves the fortresses as they were.
        if (proto != null && proto.status == 0)
        {
            int exp = (int)proto.base_info.exp;
            int grade = TransferBaseGrade(PVP_PublicMethod.GetBaseLevel(exp));
            if (grade > 0)
            {
                m_enemyModel.enemy_LV = grade.ToString();
                for (int i = 0; i < m_fortressList.Count; i++)
                {
                    // Grade 2 activates Baolei_Lev_1 and Baolei_Lev_2 and hides Baolei_Lev_3.
                    if (i < grade)
                    {
                        m_fortressList[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        m_fortressList[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                Debug.Log("基地等级有误，基地的经验值为：" + exp);
            }
        }
    }

    /// <summary>
    /// 将PVP基地等级转化为要塞所在的游戏内等级
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    int TransferBaseGrade(int level)
    {
        // Levels up to 10, including zero or negative, map to 1; 11–20 map to 2; above 20 map to
        // 3. Level 15 gives 2.
        int grade = 0;
        if (level <= 10)
        {
            grade = 1;
        }
        else if (level > 10 && level <= 20)
        {
            grade = 2;
        }
        else if (level > 20)
        {
            grade = 3;
        }
        return grade;
    }
}
