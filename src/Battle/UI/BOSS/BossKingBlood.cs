/*
 * Shows a boss health bar as four stacked sliders, each covering 25 percentage points, along with
 * the boss's name and a layer count. Awake collects the child sliders and finds the text children.
 * Init sets Max, which refills every slider and sets the count to 3, and then sets Name. Each
 * assignment to Cur turns health into a percentage and drains the layers from the top down.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossKingBlood : MonoBehaviour 
{
	enum SliderColor
	{
		Red,
		Org,
		Yel,
		Green,
		Num
	}

	Dictionary<int, UnityEngine.UI.Slider> m_dSlider = new Dictionary<int, UnityEngine.UI.Slider>();
	UnityEngine.UI.Text m_name;
	string m_names;
	UnityEngine.UI.Text m_count;
	float count;
	float m_max;
	float m_cur;

	public string Name 
	{ 
		get { return m_names; }
		set
		{
			m_names = value;
			m_name.text = m_names;
		}
	}
	public float Count 
	{ 
		get { return count; }
		set 
		{
            count = value;
            // Shows the count with a leading star, for example "*3".
            m_count.text = "*"+count; 
			
		}
	}
	
	public float Max 
	{
		get { return m_max; }
		set
		{
			m_max = value;
			ResetSlider();
		}
	}

	public float Cur 
	{ 
		get { return m_cur; }
		set
		{
			m_cur = value;
			SetValue();
		}
	}

	void Awake()
	{
		for (int i = 0; i < transform.childCount; i++ )
		{
			Transform child = transform.GetChild(i);
			UnityEngine.UI.Slider slider = child.GetComponent<UnityEngine.UI.Slider>();
			if (slider != null)
			{
				// The key is the child index minus one, so a slider at child index 1 gets key 0,
				// which is Red in SliderColor.
				m_dSlider.Add(i-1, slider);
			}
		}

		m_count = transform.Find("SliderCount").GetComponent<UnityEngine.UI.Text>();
		m_name = transform.Find("BossName").GetComponent<UnityEngine.UI.Text>();
	}

	void ResetSlider()
	{
		foreach (KeyValuePair<int, UnityEngine.UI.Slider> item in m_dSlider)
		{
			// Each layer holds 25 units, matching the 25-point bands in SetValue.
			item.Value.maxValue = 25;
			item.Value.value = item.Value.maxValue;
		}
		
		Count = 3;
	}

	public void Init(float max, string name)
	{
		Max = max;
		Name = name;
	}

	void SetValue()
	{
		int num = 0;
		// With Cur 60 and Max 100, temp is 60: Green is set to 0, Yellow to 10, and the count to
		// 2. Lower layers are not written in the upper branches, so they keep their earlier
		// values.
		float temp = (Cur  * 100 ) / Max;
		if (temp > 75 && temp <= 100)
		{
			num = 3;
			m_dSlider[(int)SliderColor.Green].value = temp - 75;
		}
		else if (temp > 50 && temp <= 75)
		{
			num = 2;
			m_dSlider[(int)SliderColor.Green].value = 0;
			m_dSlider[(int)SliderColor.Yel].value = temp - 50;
		}
		else if (temp > 25 && temp <= 50)
		{
			num = 1;
			m_dSlider[(int)SliderColor.Green].value = 0;
			m_dSlider[(int)SliderColor.Yel].value = 0;
			m_dSlider[(int)SliderColor.Org].value = temp - 25;
		}
		else if (temp > 0 && temp <= 25)
		{
			num = 0;
			m_dSlider[(int)SliderColor.Green].value = 0;
			m_dSlider[(int)SliderColor.Yel].value = 0;
			m_dSlider[(int)SliderColor.Org].value = 0;
			m_dSlider[(int)SliderColor.Red].value = temp;
		}
		else
		{
			m_dSlider[(int)SliderColor.Green].value = 0;
			m_dSlider[(int)SliderColor.Yel].value = 0;
			m_dSlider[(int)SliderColor.Org].value = 0;
			m_dSlider[(int)SliderColor.Red].value = 0;
		}

		Count = num;
	}
}
