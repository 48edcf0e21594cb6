/*
 * Lets the intensities and shadow modes of four lights be typed in at runtime. Awake looks up six
 * input fields under child paths, and every frame Update parses each non-empty field and writes
 * the value to its matching light. Two of the fields set the shadow mode of the first two lights.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TestPlayLight : MonoBehaviour
{
    Transform _transform;
    Light m_FillLight;
    Light m_DLight1;
    Light m_DLight2;
    Light m_PLight;

    InputField m_fLightT;
    InputField m_dLight1T;
    InputField m_dLight1ShadowT;
    InputField m_dLight2T;
    InputField m_dLight2ShadowT;
    InputField m_pLightT;

    void Awake()
    {
        init();
    }

    void init()
    {
        _transform = transform;
        // Find returns null if a path is missing, so a renamed child makes GetComponent throw
        // here.
        m_fLightT = _transform.Find("TestPlayLight/fillLight/inputField").GetComponent(typeof(InputField)) as InputField;
        m_dLight1T = _transform.Find("TestPlayLight/dLight1/inputField").GetComponent(typeof(InputField)) as InputField;
        m_dLight1ShadowT = _transform.Find("TestPlayLight/dLight1Shadow/inputField").GetComponent(typeof(InputField)) as InputField;
        m_dLight2T = _transform.Find("TestPlayLight/dLight2/inputField").GetComponent(typeof(InputField)) as InputField;
        m_dLight2ShadowT = _transform.Find("TestPlayLight/dLight2Shadow/inputField").GetComponent(typeof(InputField)) as InputField;
        m_pLightT = _transform.Find("TestPlayLight/pLight/inputField").GetComponent(typeof(InputField)) as InputField;
    }

    void Update()
    {
        // Empty text leaves the light unchanged. Other text is parsed with the current culture, so
        // text such as "abc" makes Convert throw a FormatException on that frame.
        if (m_fLightT.text != string.Empty)
        {
            m_FillLight.intensity = (float)Convert.ToDouble(m_fLightT.text);
        }

        if (m_dLight1T.text != string.Empty)
        {
            m_DLight1.intensity = (float)Convert.ToDouble(m_dLight1T.text);
        }
        if (m_dLight1ShadowT.text != string.Empty)
        {
            // The integer is cast straight to LightShadows, so "2" gives Soft and "0" gives None,
            // and out-of-range numbers are not rejected.
            m_DLight1.shadows = (LightShadows)Convert.ToInt32(m_dLight1ShadowT.text);
        }

        if (m_dLight2T.text != string.Empty)
        {
            m_DLight2.intensity = (float)Convert.ToDouble(m_dLight2T.text);
        }
        if (m_dLight2ShadowT.text != string.Empty)
        {
            m_DLight2.shadows = (LightShadows)Convert.ToInt32(m_dLight2ShadowT.text);
        }
        if (m_pLightT.text != string.Empty)
        {
            m_PLight.intensity = (float)Convert.ToDouble(m_pLightT.text);
        }
    }
}
