/*
 * Drives one tuned camera parameter from a slider. The applied value is the slider value times the
 * unit DebugUIManager reports for this object's name. That product is written both to the game and
 * to this object's Text, if it has one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowDebugValue : MonoBehaviour
{
    float m_editorVal;
    /// <summary>
    /// Stays 5 when the name contains no digit from 1 to 6.
    /// </summary>
    float m_progressVal = 5.0f;


	void Start () 
    {
        // Later checks overwrite earlier ones, so the last digit present picks the slider.
        if (gameObject.name.Contains("1"))
        { 
        m_progressVal = GameObject.Find("Slider_1").GetComponent<Slider>().value;
        }
        if (gameObject.name.Contains("2"))
        {
        m_progressVal = GameObject.Find("Slider_2").GetComponent<Slider>().value;
        }
        if (gameObject.name.Contains("3"))
        {
        m_progressVal = GameObject.Find("Slider_3").GetComponent<Slider>().value;
        }
        if (gameObject.name.Contains("4"))
        {
        m_progressVal = GameObject.Find("Slider_4").GetComponent<Slider>().value;
        }
        if (gameObject.name.Contains("5"))
        {
        m_progressVal = GameObject.Find("Slider_5").GetComponent<Slider>().value;
        }
        if (gameObject.name.Contains("6"))
        {
        m_progressVal = GameObject.Find("Slider_6").GetComponent<Slider>().value; 
        }


        m_editorVal = float.Parse(DebugUIManager.GetEditorDefaultInfo(this.transform.name));
        UpdateLabel();
	}

    public void setProgressVal(float value)
    {
        m_progressVal = value;
        UpdateLabel();
    }

    public void setEditorVal(string value)
    {
        m_editorVal = float.Parse(value);
        UpdateLabel();
    }

    public void UpdateLabel()
    {
        // Example: a slider value of 2 and a unit of 30 apply and show 60.
        DebugUIManager.SetGameInfo(this.transform.name, m_progressVal * m_editorVal);

        Text lbl = GetComponent<Text>();
        if (lbl != null)
        {
            lbl.text = (m_progressVal * m_editorVal).ToString();
        }
    }
}
