/*
 * Links a 0 to 1 slider to a 0 to 100 touch sensitivity. Start loads the stored m_TouchSen divided
 * by m_max. The buttons step the slider by 0.01 and push value * 100 to CameraRootController, so a
 * sensitivity of 50 shows as 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseSliderManager : MonoBehaviour
{
    private float m_max = 100f;
    void Start()
    {
        // The int cast keeps only the whole-number part before dividing by m_max.
        GetComponent<Slider>().value = (int)PlayerDataManager.GetInstance().P_playerinfo.m_TouchSen / m_max;
    }

    public void AddButtonPress()
    {
        // Unity's Slider clamps value to its range, so steps stop at the ends. The speed is then
        // re-sent.
        GetComponent<Slider>().value = GetComponent<Slider>().value + 0.01f;
        setCameraSpeed(GetComponent<Slider>().value);
    }

    public void MinButtonPress()
    {
        GetComponent<Slider>().value = GetComponent<Slider>().value - 0.01f;
        setCameraSpeed(GetComponent<Slider>().value);
    }

    public void setCameraSpeed(float value)
    {
        GameObject.Find("CameraRoot").GetComponent<CameraRootController>().CameraMoveSpeed = value * m_max;
    }
}
