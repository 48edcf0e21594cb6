/*
 * Hides a muzzle flash 0.1 seconds after each enable by comparing Time.time with the stamp taken
 * in OnEnable; Shoot also hides it at once for the count 10000.
 */
using UnityEngine;

public class MuzzleFlashFriend : MonoBehaviour
{
    private float m_showTime;
    private float m_lastTime;

    void Awake()
    {
        m_showTime = 0.1f;
    }

    private void Shoot(int shootCount)
    {
        if (shootCount == 10000)
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {

        if (Time.time - m_lastTime > m_showTime)
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        m_lastTime = Time.time;
    }
}
