/*
 * Hides a muzzle flash 0.1 seconds after it is enabled: OnEnable stamps the time and Update
 * deactivates the object once that interval has passed.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour
{
    private float m_showTime;
    private float m_lastTime;

    void Awake()
    {
        m_showTime = 0.1f;

    }
    void Update()
    {
        if (!gameObject.activeSelf || !gameObject.activeInHierarchy)
        {
            return;
        }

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
