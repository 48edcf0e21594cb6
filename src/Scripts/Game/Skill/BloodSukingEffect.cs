/*
 * Drives a beam effect that, once it gets its skill data, attaches to the player's gun fire point.
 * For the skill's duration it aims at the sight point every frame, stretches its child line
 * renderers to reach it and at fixed intervals damages one enemy there. A hit also sends a global
 * message carrying a heal amount derived from the damage. Targeted messages are registered in
 * Awake and global ones in Start, and both are removed in OnDestroy. The object destroys itself
 * when the duration runs out or a break message arrives.
 */
using UnityEngine;

public class BloodSukingEffect : MonoBehaviour {
	private Transform m_transform;
	private SkillInfo m_skillInfo;
	private LineRenderer[] lineArr;

	void Awake(){
		m_transform = transform;
		lineArr = transform.GetComponentsInChildren<LineRenderer> ();
		RegisterAllMessage ();
	}

	private void RegisterAllMessage(){
		vp_TargetEvent<GameDefine.MessageType,object>.Register(gameObject,"TargetMessageType", EventMessageHandle);
	}

	void OnDestroy(){
		UnRegisterAllMessage();
	}

	void UnRegisterAllMessage(){
		vp_GlobalEvent<GameDefine.MessageType,object>.Unregister("GlobalMessageType", EventMessageHandle);
		vp_TargetEvent<GameDefine.MessageType,object>.Unregister(gameObject,"TargetMessageType", EventMessageHandle);
	}

	void Start () {
		vp_GlobalEvent<GameDefine.MessageType,object>.Register("GlobalMessageType", EventMessageHandle);
		if (!Init ()) {
			LogSystem.Logger.LogError("Init failed !");
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	bool Init(){
		return true;
	}

	/// <summary>
	/// The creation message sets both countdowns from the skill data. The break message destroys
	/// the effect at once, whatever time is left.
	/// </summary>
	private void EventMessageHandle(GameDefine.MessageType _msgType,object _arg){
		switch(_msgType){
		case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:
			m_playerdata = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
			m_skillInfo = (SkillInfo)_arg;
			if(m_skillInfo == null){
				Debug.Log("m_skillInfo is null");
			}
			m_transform.SetParent(m_playerdata.m_GunFirePoint.transform);

			m_transform.localPosition = Vector3.zero;
			m_CheckTime = m_skillInfo.m_damage_space;
			m_timeCount = m_skillInfo.m_skill_duration;
			// A non-positive duration falls back to 5 seconds, so a skill with duration 0 still
			// shows the beam for 5 seconds.
			if(m_timeCount <= 0)
				m_timeCount = 5.0f;
			break;
		case GameDefine.MessageType.MSG_BREAKSKILL:
			ActionComplete();
			break;
		default:break;
		}
	}

	private float m_timeCount;
	private float m_CheckTime;
	void Update () {
		// Update does nothing until a creation message has set m_timeCount above zero.
		if(m_timeCount > 0){
			m_timeCount -= Time.deltaTime;
			Vector3 pt = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
			m_transform.forward = (pt - m_transform.position).normalized;

			float length = Vector3.Distance(m_transform.position , pt);
			for(int i = 0 ; i < lineArr.Length ; i++){

				// Point 1 of each line is set length units along the local Y axis, so the beam's
				// length tracks the distance to the sight point every frame.
				lineArr[i].SetPosition(1,new Vector3(0,length,0));
				
			}
			// m_CheckTime is a repeating countdown. With m_damage_space 0.5 and duration 3, damage
			// lands about every half second, roughly six times, and the first hit comes only after
			// the first interval.
			m_CheckTime -= Time.deltaTime;
			if(m_CheckTime <= 0){
				DoDamage(pt);
				m_CheckTime = m_skillInfo.m_damage_space;
			}
			
			if(m_timeCount <= 0){
				m_timeCount = 0;
				ActionComplete();
			}
		}
	}

	PlayerData m_playerdata;
	void DoDamage(Vector3 _pos){
		if(m_skillInfo == null){
			Debug.Log("DoDamage m_skillInfo is null !");
			return;
		}
		
		int layer = 1 << Layers.Enemy;

		DamageInfo.DamageType type = DamageInfo.DamageType.PlayerExplosion;
		DamageInfo info = new DamageInfo(transform,type, transform,(int)m_skillInfo.m_skill_damage);
		// The enemy layer mask limits the hit to enemies, and the range passed is m_damage_scale
		// times 100, so 0.3 becomes 30.
		GameObject obj = BattleUtil.AttackOnePoint(info, m_skillInfo.m_damage_scale * 100 ,layer);
		if(obj != null)
		{
			vp_GlobalEvent.Send(EventName.SKILLADDHPEFFECT);
			// The heal amount is info.DamageF times m_parm1, truncated to an int. For example, 200
			// × 0.15 gives 30.
			vp_GlobalEvent<GameDefine.MessageType,object>.Send("GlobalMessageType",GameDefine.MessageType.MSG_SUCKINGBLOOD,(int)(info.DamageF * m_skillInfo.m_parm1));//吸血
		}
		AudioMusicManager.PlayEffectByID(m_skillInfo.mres_Hit_body_sound);

	}
	/// <summary>
	/// 动作结束后销毁
	/// </summary>
	void ActionComplete(){
		Destroy(gameObject);
	}
}
