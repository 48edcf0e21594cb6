/*
 * Hides its game object three seconds after it starts or is re-enabled, and Start tilts it -90
 * degrees about its local X axis once.
 */
using UnityEngine;

public class CureCtrl : MonoBehaviour
{
    private float m_cureTimeCount;           //生命周期
    private float m_cureTime;                //记录开始的时间
    // Use this for initialization
    void Start()
    {


        transform.rotation = transform.rotation * Quaternion.Euler(-90, 0, 0);
        m_cureTimeCount = 3;
        m_cureTime = Time.time;

    }
    void Update()
    {
        if (Time.time - m_cureTime > m_cureTimeCount)
        {
            gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        gameObject.SetActive(true);
        // Restarting the clock lets a reused object run another full three seconds each time it is
        // shown.
        m_cureTime = Time.time;
    }
}
