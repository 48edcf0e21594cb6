/*
 * Sets up a zombie bomb when its targeted create event arrives. The event moves the bomb to the
 * given position and stores the item data and damage type. The bomb then fires one
 * explosion-create event on its own object, plays a death sound and schedules its return to the
 * resource loader 3.5 seconds later. DoContinuedHurtUpdate repeats the explosion event every
 * Shot_gap seconds for Shot_time seconds, and releases the bomb when that time is over.
 */
using UnityEngine;
using System.Collections.Generic;


public class ZombieBomb : MonoBehaviour {

	Transform m_transform;
	ItemUseData m_itemData = null;
	DamageInfo.DamageType m_damageType;

	private bool m_IsBurnning;
	private float m_totaltime;//totaltime
	private float m_checktime;//checktime
	private Callback m_CallBack;
	
	void Awake()
	{
		m_transform = transform;
		vp_TargetEvent<Vector3,DamageInfo.DamageType, ItemUseData>.Register(gameObject, EventName.ZOMBIEEXPLOSION_CREATE, CreateZombieBomb);
	}

	void OnDestroy()
	{
		vp_TargetEvent<Vector3,DamageInfo.DamageType, ItemUseData>.Unregister(gameObject, EventName.ZOMBIEEXPLOSION_CREATE, CreateZombieBomb);
	}

	void Start () {
	}

	void CreateZombieBomb(Vector3 _position,DamageInfo.DamageType damageType, ItemUseData data)
	{
		m_transform.position = _position;
		m_itemData = data;
		m_damageType = damageType;
		DoExplosion ();
	}
	


	void DoExplosion()
	{
		// Requires item data from CreateZombieBomb; the countdown starts at Shot_time.
		m_totaltime = m_itemData.Shot_time;
		m_IsBurnning = true;
		vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(m_transform.gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);

		int soundIndex = 1;
		// The sound id becomes "Zombie_Bomb_Dead1" and plays through this object's audio
		// component.
		AudioMusicManager.PlayEffectByID ("Zombie_Bomb_Dead"+soundIndex, audio);
		// Removal happens after a fixed 3.5 s, whatever the value of Shot_time.
		TimerUtil.In (3.5f, OnDestroyByCustom);
	}
	
	void FixedUpdate()
	{
	}
	
	
	void DoContinuedHurtUpdate()
	{
		if (m_IsBurnning)
		{
			if (m_totaltime > 0)
			{
				m_totaltime -= Time.deltaTime;
				if (m_checktime <= 0)
				{
					// Resets the gap before resending the event, so repeats are spaced Shot_gap
					// seconds apart.
					m_checktime = m_itemData.Shot_gap;
					vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(m_transform.gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
				}
				else
				{
					m_checktime -= Time.deltaTime;
				}
				
			}
			else
			{
				m_totaltime = m_itemData.Shot_time;
				m_IsBurnning = false;
				OnDestroyByCustom();
			}
		}
	}
	public delegate void Callback();
	
	public void OnDestroyByCustom()
	{
		ResoucesLoading.Instance.Remove(transform);
	}
	
}
