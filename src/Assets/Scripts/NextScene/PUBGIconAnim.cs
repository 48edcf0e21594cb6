/*
 * Plays the lock icon's Animation when the object is enabled during local hour 12 or 18 and stops
 * it otherwise. The check runs only on enable, so the state does not change while the object stays
 * active.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/*
 * 按时间触发锁旋转时锁图标的动画
 * */

public class PUBGIconAnim : MonoBehaviour
{
    private System.DateTime m_localTime;
    private Animation m_anim;

    //锁的第一个刷新时间
    private ObscuredInt m_lockTime_1 = 12;

    //锁的第二个刷新时间
    private ObscuredInt m_lockTime_2 = 18;

    //解锁第一个刷新时间
    private ObscuredInt m_unlockTime_1 = 13;

    //解锁第二个刷新时间
    private ObscuredInt m_unlockTime_2 = 19;

    private void Awake()
    {
        m_anim = GetComponent<Animation>();
    }

    /// <summary>
    /// 刷新解锁状态
    /// </summary>
    private void OnEnable()
    {
        mReset();
    }

    //重置时间锁的状态
    private void mReset()
    {
        m_localTime = System.DateTime.Now;
        // Hour is local time from 0 to 23, so any time from 12:00 to 12:59 matches.
        if (m_localTime.Hour == m_lockTime_1 || m_localTime.Hour == m_lockTime_2)
        {
            m_anim.Play();
        }
        else
        {
            m_anim.Stop();
        }
    }
}
