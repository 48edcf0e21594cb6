/*
 * Shows and hides one effect on the player's role in response to global effect events. Each
 * instance reacts only to events carrying its own m_curEffctType. Awake registers the handlers,
 * but they use the effect instance that Start creates, so Start must run before an event arrives.
 */
using UnityEngine;

public class EffectOnRole : MonoBehaviour 
{
	public GameObject m_EffectPrefeb;
	public GameDefine.E_EffectType m_curEffctType;

	private Vector3 m_orgPosition;
	private GameObject m_effect;
	void Awake()
	{
		vp_GlobalEvent<GameDefine.E_EffectType>.Register (EventName.ROLEEFFECT, EventResurgence);
		vp_GlobalEvent<GameDefine.E_EffectType>.Register (EventName.ROLEEFFECTCLOSE, EventEffectClose);
	}

	// Use this for initialization
	void Start ()
	{
		PlayerData player =  vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
		if (player == null)
		{
			Debug.Log("EffectOnRole Start failed !");
		}
		m_effect = Instantiate (m_EffectPrefeb, player.transform.position, this.transform.rotation) as GameObject;
		m_effect.SetActive (false);
		m_effect.transform.parent = this.transform;
		switch (m_curEffctType)
		{
		case GameDefine.E_EffectType.E_BulletLine: 
			// The bullet line sits one unit ahead on local Z, and this position is stored so each
			// show can reset the effect to it.
			m_orgPosition = new Vector3 (0, 0, 1);
			m_effect.transform.localPosition = m_orgPosition;
			break;
		default: break;
		}
	}

	void OnDestroy()
	{
              // Cancels a pending blink timer so that AlphUpdate is not called after this object
              // is gone.
              TimerUtil.CancelAll("AlphUpdate");

        vp_GlobalEvent<GameDefine.E_EffectType>.Unregister (EventName.ROLEEFFECT, EventResurgence);
		vp_GlobalEvent<GameDefine.E_EffectType>.Unregister (EventName.ROLEEFFECTCLOSE, EventEffectClose);
	}

	void EventResurgence(GameDefine.E_EffectType _value)
	{

		if(m_curEffctType == _value)
		{
			// Deactivating first restarts the effect's playback even when it is already showing.
			m_effect.SetActive (false);
			m_effect.SetActive (true);
		}

		if(m_curEffctType == _value)
		switch(_value)
		{
		case GameDefine.E_EffectType.E_BulletLine:
			m_effect.transform.localPosition = m_orgPosition;
			// Schedules AlphUpdate through TimerUtil, which makes the effect blink until the close
			// event or OnDestroy cancels the "AlphUpdate" timer.
			TimerUtil.InSchedule(0.0f, AlphUpdate, 0.0001f);
			break;
		case GameDefine.E_EffectType.E_ChangeWeapon:
			m_effect.transform.rotation = Quaternion.Euler (-90, 0, 0);
			break;
		}
	}

	void EventEffectClose(GameDefine.E_EffectType _value)
	{
		if(m_curEffctType == _value)
		{
			m_effect.SetActive (false);
		}
		if(m_curEffctType == _value)
		switch(_value)
		{
		case GameDefine.E_EffectType.E_BulletLine:
			m_effect.SetActive (false);
			TimerUtil.CancelAll("AlphUpdate");
			break;
		}
	}

	void AlphUpdate()
	{

		// Unity's bool check is false for a destroyed object, so a late timer tick does nothing.
		if (m_effect) {

			m_effect.SetActive (!m_effect.activeSelf);
		}
	}
}
