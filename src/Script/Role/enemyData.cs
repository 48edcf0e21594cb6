/*
 * Data holder for a summoned spider: identity and level strings, HP, defence, AI tuning numbers,
 * and guide and wave bookkeeping. Most of these are public fields or pass-through properties.
 * EnemyType is fixed to SPIDER_SMALL, which SummonSpiderController uses to pick the behavior tree.
 * Setting Enemy_CurrentHp sends CHANGEENEMYHP to this GameObject, where HitHand listens. Each
 * per-part defence getter derives its value as Enemy_def times a private multiplier whenever the
 * stored value is not positive. InitData only resets State to Normal and stores the id.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SummonSpiderModel : MonoBehaviour
{
    public string Id;
    public string EnemyId;
    public string Level_ID;
    public string enemy_model;
    public string enemy_name;
    public string enemy_LV;
    public float enemy_HP;

    public EnemyModel.E_ENEMY_TYPE EnemyType
    {
        get
        {
            // Constant, regardless of EnemyId or InitData.
            return EnemyModel.E_ENEMY_TYPE.SPIDER_SMALL;
        }
    }

    private float enemy_CurrentHp;
    public float Enemy_HitRate { get; set; }

    private bool m_IsEscaped;

    public float Enemy_CurrentHp
    {
        get { return enemy_CurrentHp; }
        set
        {
            // Notifies when HP changes, and also whenever the new or old value is zero. Going from
            // 100 to 100 sends nothing, while setting 0 onto 0 still sends.
            if (value != enemy_CurrentHp || value == 0f || enemy_CurrentHp == 0f)
            {
                // Sent to this GameObject, where HitHand's ChangeHp handles it.
                vp_TargetEvent<float>.Send(gameObject, EventName.CHANGEENEMYHP, value, vp_TargetEventOptions.DontRequireReceiver);
            }
            enemy_CurrentHp = value;
        }
    }

    public string wpn_all_ID;
    public float enemy_atk;
    public string enemyAI_ID;
    public float aim_lowerlimit;
    public float aim_upperlimit;
    public float aim_reload;
    public float aim_move;
    public float reload_yes;
    public float reload_no;
    public float shot_lowerlimit;
    public float shot_upperlimit;
    public float shot_stay;
    public float shot_move;
    public float shot_fire;
    public float shot_other;
    public float gap_lowerlimit;
    public float gap_upperlimit;
    public float aim_crouch;
    public float shot_crouch;
    public float aim_delay_lowerlimit;
    public float aim_delay_upperlimit;
    public float idle_lowerlimit;
    public float idle_upperlimit;
    public float move_idle;
    public float aim_idle;
    public float hurt_dodge;
    public float atk_distance;
    private string m_arrived = "-1";
    private string m_killed = "-1";
    private int m_guideKilled = -1;
    private string m_guideId = "-1";
    private string m_guidfire = "-1";

    public float Enemy_def { get; set; }

    public float Enemy_speed { get; set; }

    private float enemy_def_head;

    ///防御值 =	enemy_def*   def_head
    public float Enemy_def_head
    {
        get
        {
            // Recomputed on each read while the stored value is zero or negative. Enemy_def 10
            // with def_head 1.5 gives 15, which is then kept.
            if (enemy_def_head <= 0)
            {
                enemy_def_head = Enemy_def * def_head;
            }
            return enemy_def_head;
        }
        set
        {
            // A positive value overrides the derived one; zero or less makes the next read derive
            // it again.
            enemy_def_head = value;
        }
    }

    private float enemy_def_body;

    ///	防御值 =	enemy_def*   def_body
    public float Enemy_def_body
    {
        get
        {
            // Same lazy rule as Enemy_def_head, using def_body.
            if (enemy_def_body <= 0)
            {
                enemy_def_body = Enemy_def * def_body;
            }
            return enemy_def_body;
        }
        set
        {
            enemy_def_body = value;
        }
    }

    private float enemy_def_limbs;

    public float Enemy_def_limbs
    {
        get
        {
            // Same lazy rule, using def_limbs; Enemy_def 10 with def_limbs 0.8 gives 8.
            if (enemy_def_limbs <= 0)
            {
                enemy_def_limbs = Enemy_def * def_limbs;
            }
            return enemy_def_limbs;
        }
        set
        {
            enemy_def_limbs = value;
        }
    }
    

    public string Arrived
    {
        get { return m_arrived; }
        set
        {
            m_arrived = value;
        }
    }

    public string Killed
    {
        get { return m_killed; }
        set
        {
            m_killed = value;
        }
    }

    public int guideKilled
    {
        get { return m_guideKilled; }
        set { m_guideKilled = value; }
    }

    public string guideId
    {
        get { return m_guideId; }
        set { m_guideId = value; }
    }

    public string GuidFire
    {
        get { return m_guidfire; }
        set
        {
            m_guidfire = value;
        }
    }

    private int m_guidBlood1;

    public int GuidBlood1
    {
        get { return m_guidBlood1; }
        set
        {
            m_guidBlood1 = value;
        }
    }

    private int m_guidBlood1_guide;

    public int GuidBlood1Guide
    {
        get { return m_guidBlood1_guide; }
        set
        {
            m_guidBlood1_guide = value;
        }
    }

    /// <summary>
    /// Starts as an empty array rather than null.
    /// </summary>
    private string[] m_borndelay = new string[0];

    public string[] Borndelay
    {
        get { return m_borndelay; }
        set
        {
            m_borndelay = value;
        }
    }

    private int m_wave;

    public int Wave
    {
        get
        {
            return m_wave;
        }
        set
        {
            m_wave = value;
        }
    }

    private bool m_isArrived = false;

    public bool IsArrived
    {
        get { return m_isArrived; }
        set { m_isArrived = value; }
    }

    public EnemyModel.E_ENEMY_STATE State { get; set; }

    #region	属性值

    /// <summary>
    /// Per-part multipliers used by the defence getters.
    /// </summary>
    private float def_head;

    private float def_body;

    private float def_limbs;

    #endregion

    public void InitData(string id)
    {
        // Leaves HP and the other fields untouched; SummonSpiderController sets HP in Awake.
        State = EnemyModel.E_ENEMY_STATE.Normal;
        EnemyId = id;
    }
}
