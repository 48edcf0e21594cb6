/*
 * Drives a Unity Animator through three integer parameters: "states", "upstates" and "upstates2".
 * State is read back either from those integers or from the current state name on layers 0, 1 and
 * 2. The setters write only when the value changes. For some one-shot statuses they also start a
 * coroutine that waits the time stored in m_timers and then sets the parameter back to Empty.
 * Awake stores the static instance and fills the timer table, so Instance() returns null until an
 * AiUtil has woken, and the last one to wake replaces the earlier ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AiUtil : MonoBehaviour
{
	public enum EN_StatusEffect
	{
		Empty = 0,
		Walk = 1,
		Run = 2,
		Rpg_Aimed = 3,
		Stand_Aimed = 4,
		Crouch_Aimed = 7,

		Idle = 13,
		Machi_Idle = 14,
	}

	public enum EN_UpStatusEffect
	{
		Empty  	= 0,
		Fire    = 2,
		GrenadeReady  = 3,
		GrenadeFire  = 4,
		Light  	= 5,
		Heavy  	= 6,
		Aim		= 7,
		Summon01 = 8,
		Summon02 = 9,
		Rpg_Aimed = 10,
		Stand = 11,
		Crouch = 12,
		StandReload = 13,
		CrouchReload = 14,
	}

	#region status enum string
	public static readonly string S_IDLE = "Base.Idle";
	public static readonly string S_WALK = "Base.Walk";
	public static readonly string S_RUN = "Base.Run";
	public static readonly string S_RPG_AIMED = "Base.RpgAimed";
	public static readonly string S_CROUCH_AIMED = "Base.CrouchAimed";
	public static readonly string S_STAND_AIMED = "Base.StandingAimed";
	public static readonly string S_fire_gun_right2 = "DownMask.fire_gun_right2";
	public static readonly string S_aim_crouch_grenade_right3 = "DownMask.aim_crouch_grenade_right3";
	public static readonly string S_fire_grenade_right4 = "DownMask.fire_grenade_right4";
	public static readonly string S_light5 = "DownMask2.light5";
	public static readonly string S_heavy6 = "DownMask2.heavy6";
	public static readonly string S_RELOAD_1 = "DownMask.Reload1";
	public static readonly string S_Empty20 = "DownMask2.Empty0";
	public static readonly string S_Empty0 = "DownMask.Empty0";
	public static readonly string S_STATES = "states";
	public static readonly string S_UPSTATES = "upstates";
	public static readonly string S_UPSTATES2 = "upstates2";
	#endregion

	/// <summary>
	/// Keys are EN_UpStatusEffect values cast to int, and values are wait times in seconds. GetTime
	/// and both reset coroutines index this directly, so a status with no entry, such as Fire or
	/// Rpg_Aimed, throws KeyNotFoundException there.
	/// </summary>
	private Dictionary<int, float> m_timers;

	private static AiUtil m_aiUtil;
	public static AiUtil Instance()
	{
		return m_aiUtil;	
	}

	void Awake()
	{
		m_aiUtil = this;

		if(m_timers == null)
		{
			m_timers = new Dictionary<int, float>();

			// For example, Light maps to 0.333, so SetEmpty2 returns upstates2 to Empty about a
			// third of a second after Light is set.
			m_timers.Add((int)EN_UpStatusEffect.Aim			, 1);
			m_timers.Add((int)EN_UpStatusEffect.Light		, 0.333f);
			m_timers.Add((int)EN_UpStatusEffect.Heavy		, 1.033f);
			m_timers.Add((int)EN_UpStatusEffect.GrenadeFire	, 1);
			m_timers.Add((int)EN_UpStatusEffect.Summon01	, 1);
			m_timers.Add((int)EN_UpStatusEffect.Summon02	, 1.667f);
			m_timers.Add((int)EN_UpStatusEffect.Stand		, 1);
			m_timers.Add((int)EN_UpStatusEffect.Crouch		, 1);
			m_timers.Add((int)EN_UpStatusEffect.CrouchReload, 1.467f);
			m_timers.Add((int)EN_UpStatusEffect.StandReload	, 1.1f);
		}
	}

	public void SetStates(Animator animator, EN_StatusEffect status)
	{
		int statusId = (int)status;
		// Because the value is written only on change, calling this with the status already set
		// does nothing.
		if(animator.GetInteger(S_STATES) != statusId)
		{
			animator.SetInteger(S_STATES, statusId);
		}
	}

	public bool IsStatus(Animator animator, EN_StatusEffect status)
	{
		bool ret = false;

		int statusId = (int)status;
		int value = animator.GetInteger(S_STATES);

		if(value == statusId)
		{
			ret = true;
		}

		return ret;
	}

	
	public bool IsStatus(Animator animator, string status)
	{
		return animator.GetCurrentAnimatorStateInfo(0).IsName(status);
	}


	public void SetUpStates2(Animator animator, EN_UpStatusEffect status)
	{
		int statusId = (int)status;
		if(animator.GetInteger(S_UPSTATES2) != statusId)
		{
			animator.SetInteger(S_UPSTATES2, statusId);

			// Only these statuses are timed back to Empty. Since this check runs only on change,
			// setting the same status again while it is active does not restart its timer.
			if(
				status == EN_UpStatusEffect.CrouchReload ||
				status == EN_UpStatusEffect.StandReload ||
				status == EN_UpStatusEffect.Light ||
				status == EN_UpStatusEffect.Heavy ||
				status == EN_UpStatusEffect.Summon01 ||
				status == EN_UpStatusEffect.Summon02
				)
			{
				// The coroutine runs on this component and is started by method name. Renaming
				// SetEmpty2 therefore breaks it without a compile error, and the coroutine stops
				// if this GameObject is deactivated.
				StartCoroutine("SetEmpty2", new object[]{animator, status});	
			}
		}
	}
	
	IEnumerator SetEmpty2(object o)
	{
		object[] os = o as object[];
		
		Animator animator = os[0] as Animator;
		EN_UpStatusEffect status = (EN_UpStatusEffect)((int)os[1]);
		
		yield return new WaitForSeconds(m_timers[(int)status]);
		
		// The reset runs after the wait whatever upstates2 holds by then, so a status set during
		// the wait is cleared as well. Empty is not in the timed list, so the reset starts no new
		// timer.
		SetUpStates2(animator, EN_UpStatusEffect.Empty);
	}

	public float GetTime(EN_UpStatusEffect status)
	{
		return m_timers[(int)status];
	}

	public bool IsUpStatus2(Animator animator, EN_UpStatusEffect status)
	{
		bool ret = false;
		
		int statusId = (int)status;
		if(animator.GetInteger(S_UPSTATES2) == statusId)
		{
			ret = true;
		}
		
		return ret;
	}
	
	public bool IsUpStatus2(Animator animator, string status)
	{
		// This overload reads layer 2, while IsStatus reads layer 0 and IsUpStatus reads layer 1.
		return animator.GetCurrentAnimatorStateInfo(2).IsName(status);
	}

	public void SetUpStates(Animator animator, EN_UpStatusEffect status)
	{
		int statusId = (int)status;
		if(animator.GetInteger(S_UPSTATES) != statusId)
		{
			animator.SetInteger(S_UPSTATES, statusId);

			if(
				status == EN_UpStatusEffect.GrenadeFire
				)
			{
				// Only GrenadeFire sends upstates back to Empty, after its 1 second entry.
				StartCoroutine("SetEmpty", new object[]{animator, status});	
			}
		}
	}

	IEnumerator SetEmpty(object o)
	{
		object[] os = o as object[];
		
		Animator animator = os[0] as Animator;
		EN_UpStatusEffect status = (EN_UpStatusEffect)((int)os[1]);
		
		yield return new WaitForSeconds(m_timers[(int)status]);
		
		SetUpStates(animator, EN_UpStatusEffect.Empty);
	}

	public bool IsUpStatus(Animator animator, string status)
	{
		return animator.GetCurrentAnimatorStateInfo(1).IsName(status);
	}

	public bool IsUpStatus(Animator animator, EN_UpStatusEffect status)
	{
		bool ret = false;
		
		int statusId = (int)status;
		if(animator.GetInteger(S_UPSTATES) == statusId)
		{
			ret = true;
		}
		
		return ret;
	}
}
