/*
 * Labels a debug slider. Start copies the value of the slider whose number appears in this
 * object's name, and UpdateLabel shows any value passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowSliderValue : MonoBehaviour
{
	void Start ()
    {
        Text label = GetComponent<Text>();

        // With several digits in the name, the last match sets the text; with none, the text is
        // left as it is.
        if (gameObject.name.Contains("1"))
        { 
            label.text = GameObject.Find("Slider_1").GetComponent<Slider>().value.ToString();
        }
        if (gameObject.name.Contains("2"))
        {
            label.text = GameObject.Find("Slider_2").GetComponent<Slider>().value.ToString();
        }
        if (gameObject.name.Contains("3"))
        {
            label.text = GameObject.Find("Slider_3").GetComponent<Slider>().value.ToString();
        }
        if (gameObject.name.Contains("4"))
        {
            label.text = GameObject.Find("Slider_4").GetComponent<Slider>().value.ToString();
        }
        if (gameObject.name.Contains("5"))
        {
            label.text = GameObject.Find("Slider_5").GetComponent<Slider>().value.ToString();
        }
        if (gameObject.name.Contains("6"))
        {
            label.text = GameObject.Find("Slider_6").GetComponent<Slider>().value.ToString(); 
        }
	}

	public void UpdateLabel(float value)
    {
        // Unlike Start, this tolerates a missing Text component.
        Text lbl = GetComponent<Text>();
        if (lbl != null)
        {
            lbl.text = value.ToString();
        }
	}
}
