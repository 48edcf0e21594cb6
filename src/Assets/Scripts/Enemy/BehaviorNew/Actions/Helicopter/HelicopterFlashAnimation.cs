/*
 * Fades the alpha of this mesh's first material to make a flash. Alpha rises at speed 2 (about 0.5
 * s to full), holds for a delay read from boss_skill, then falls at speed 0.5 (about 2 s). The
 * component disables itself at each end. A timer callback re-enables it to start the fade-out.
 */
using UnityEngine;

public class HelicopterFlashAnimation : MonoBehaviour 
{
	private MeshRenderer m_renderer;
	
	private Color m_color;
	
	private float m_alpha;
	
	private bool m_showFlag;
	
	// Use this for initialization
	void Start () 
	{
		m_showFlag = true;
		
		m_alpha = 0.0f;
		
		m_color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		
		m_renderer = transform.GetComponent<MeshRenderer>();
		
		m_renderer.materials[0].color = m_color;
	}
	
	void OnDestroy()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_showFlag)
		{
			// add is +1 while fading in and −1 while fading out, scaled by speed.
			SetAlphaValue(1, 2.0f);
		}
		else
		{
			SetAlphaValue(-1, 0.5f);
		}
	}
	
	void SetAlphaValue(int add, float speed)
	{
		// For example, deltaTime 0.02 at speed 2 adds 0.04 per frame.
		m_alpha += Time.deltaTime * add * speed;
		
		// At full alpha, Update stops and SetShowFlag is scheduled after the delay from the fixed
		// boss_skill id and column.
		if(m_alpha >= 1.0f)
		{
			m_alpha = 1.0f;      
			SetScriptEnable(false);
			float flashdelaytime = boss_skill.Instance().getFloatById("10103", "param_3");
			TimerUtil.In(flashdelaytime,SetShowFlag);
		}
		else if(m_alpha <= 0.0f)
		{
			m_alpha = 0.0f;
			
			// Resets the flag so the next time the component is enabled it fades in again.
			m_showFlag = true;
			
			SetScriptEnable(false);
		}
		
		m_color.a = m_alpha;
		
		m_renderer.materials[0].color = m_color;
	}
	
	void SetShowFlag()
	{
		m_showFlag = false;
		SetScriptEnable(true);
	}
	
	/// <summary>
	/// Enabling or disabling the component starts or stops Update and so the fade.
	/// </summary>
	internal void SetScriptEnable(bool value)
	{
		this.enabled = value;
	}
}
