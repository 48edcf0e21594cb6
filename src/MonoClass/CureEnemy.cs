/*
 * Shows a healing effect on an enemy when target events heal it: Start spawns the effect once at
 * the enemy's hit point as a hidden child, and AddHp or FullHP switch it on.
 */
using UnityEngine;

public class CureEnemy : MonoBehaviour
{


    public GameObject m_curePrefeb;
    GameObject m_cureObj;
    EnemyModel m_enemyModel;
    void Start()
    {

        vp_TargetEvent<float>.Register(this.gameObject, EventName.ADDENEMYHP, AddHp);//  2017/8/4 14:38:31 为怪物加血

        //满血
        vp_TargetEvent.Register(this.gameObject, EventName.FULL_ROBOT_HP, FullHP); //  2017/9/30 15:52:59 为怪物加血



        m_enemyModel = this.gameObject.GetComponent<EnemyModel>();
        m_cureObj = Instantiate(m_curePrefeb, m_enemyModel.HitPoint.transform.position, transform.rotation) as GameObject;
        m_cureObj.transform.parent = this.transform;
        m_cureObj.SetActive(false);
    }

    /// <summary>
    /// Heals a fraction of max HP, capped at max: with max 1000, current 700 and hpp 0.5 the result
    /// is min(1000, 1200) = 1000.
    /// </summary>
    void AddHp(float hpp)
    {
        //加血需要给予怪物一个特效   2017/8/4 14:39:28
        
        m_enemyModel.Enemy_CurrentHp = Mathf.Min(m_enemyModel.enemy_HP, m_enemyModel.Enemy_CurrentHp + m_enemyModel.enemy_HP * hpp);
        m_cureObj.SetActive(true);

    }

    /// <summary>
    /// Only the effect is shown here; HP is not changed.
    /// </summary>
    void FullHP()
    {
        //加血需要给予怪物一个特效   2017/8/4 14:39:28
        m_cureObj.SetActive(true);

    }


    void OnDestroy()
    {
        vp_TargetEvent<float>.Unregister(this.gameObject, EventName.ADDENEMYHP, AddHp);//  2017/8/4 14:38:31 为怪物加血
        vp_TargetEvent.Unregister(this.gameObject, EventName.FULL_ROBOT_HP, FullHP); //  2017/9/30 15:52:59 为怪物加血
    }
}
