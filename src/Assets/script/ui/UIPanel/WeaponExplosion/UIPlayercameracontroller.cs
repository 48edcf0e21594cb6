/*
 * Eases the attached camera's field of view between 40 and 50 over half a second whenever the
 * global "UICameraMoveFov" event fires: true narrows it to 40, and false widens it to 50.
 */
using UnityEngine;
using System.Collections;

public class UIPlayercameracontroller : MonoBehaviour
{
    private Camera m_camera;

    private float m_maxfov = 50.0f;

    private float m_minfov = 40.0f;

    void Awake()
    {
        vp_GlobalEvent<bool>.Register("UICameraMoveFov", MoveFov);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<bool>.Unregister("UICameraMoveFov", MoveFov);
    }

    void Start()
    {
        m_camera = this.GetComponent<Camera>();
    }

    public void MoveFov(bool _value)
    {
        float speed = m_maxfov - m_minfov;

        float fov = m_maxfov;

        if (_value)
        {
            speed = speed * -1;
            fov = m_minfov;
        }

        StartCoroutine(this.MoveFovStep(fov, speed, 0.5f, m_maxfov, m_minfov));
    }

    /// <summary>
    /// Each frame adds speed × deltaTime / 0.5, so the full 10-degree range is covered in half a
    /// second (0.4 degrees at a deltaTime of 0.02). Clamping keeps the value within 40 to 50.
    /// </summary>
    private IEnumerator MoveFovStep(float _targetFov, float speed, float _time, float maxfov, float minfov)
    {
        float tim = _time;

        float curFov = m_camera.fieldOfView;

        while (tim > 0.0f)
        {
            tim -= Time.deltaTime;

            curFov += speed * Time.deltaTime / _time;

            curFov = Mathf.Clamp(curFov, minfov, maxfov);

            m_camera.fieldOfView = curFov;

            yield return null;
        }
    }
}
