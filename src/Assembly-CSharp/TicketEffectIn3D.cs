/*
 * A 3D collect effect that receives a count and ground point through a targeted event, plays a
 * falling-coin sound, spawns a matching 2D effect on the joystick UI and then removes itself. Its
 * data must arrive through SetData before Play2D runs, since Play2D forwards the stored count to
 * the new 2D effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class TicketEffectIn3D : MonoBehaviour {
	
	private GameObject m_gameObject = null;
	private int m_num = 0;
	private Vector3 m_ground = new Vector3(0, 0, 0);
	
	void Awake()
	{
		m_gameObject = gameObject;
		// Registering here and unregistering in OnDestroy ties the handler to this object's
		// lifetime.
		vp_TargetEvent<int, Vector3>.Register(gameObject, EventName.SETCOLLECTDATA, SetData);
	}
	
	void OnDestroy()
	{
		vp_TargetEvent<int, Vector3>.Unregister(gameObject, EventName.SETCOLLECTDATA, SetData);
	}
	
	public void Init()
	{
		m_gameObject.SetActive(true);

		// The roll lies in [0, 100), so values below 50 pick the second clip and the rest pick the
		// first, giving about even odds.
		float m_dice = Random.Range(0f, 100f);
		
		if( m_dice < 50 )
		{
			AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_02", audio, 0, false, false);
		}
		else
		{
			AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_01", audio, 0, false, false);
		}

		// Play2D runs 0.8 s after Init and removal follows 0.5 s later, so the 2D effect is
		// spawned while this object still exists.
		TimerUtil.In(0.8f, Play2D);
		TimerUtil.In(1.3f, RemoveSelf);
	}
	
	void SetData( int _num, Vector3 _ground)
	{
		m_num = _num;
		m_ground = _ground;
	}

	private void RemoveSelf()
	{
		ResoucesLoading.Instance.Remove( gameObject.transform );
	}
	
	private void Play2D()
	{
		string effectID = active_collect_local.Instance().getById(SaveManager.Instance.GetCollectDropID().ToString(), "effect_id_2D");

		GameObject suceeAd = ResoucesLoading.Instance.Instantiate(@effectID);
		
		suceeAd.transform.position = gameObject.transform.position + transform.up * 15;
		suceeAd.transform.rotation = gameObject.transform.rotation;
		suceeAd.transform.parent = BattleUIManager.Instance.GetJoystick().transform;
		suceeAd.transform.localScale = new Vector3(1, 1, 1);

		// The main camera projects the 3D position to screen pixels, and the joystick camera maps
		// those pixels back into UI space; z is zeroed to keep the effect on the UI plane.
		Vector3 nowPos = transform.position;
		Vector3 woptobi = Camera.main.WorldToScreenPoint(nowPos);
		Vector3 pos = BattleUIManager.Instance.GetJoystickCamera().ScreenToWorldPoint(woptobi);
		pos.z = 0;
		suceeAd.transform.position = pos;
		
		vp_TargetEvent<int>.Send(suceeAd, EventName.SETCOLLECTDATA, m_num, vp_TargetEventOptions.DontRequireReceiver);
		
		TicketEffectIn2D adInComponent = suceeAd.GetComponent<TicketEffectIn2D>();

		adInComponent.Init();
	}
}
