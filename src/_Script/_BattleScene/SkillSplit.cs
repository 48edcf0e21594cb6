/*
 * Fires a fan of skill bullets toward the aim point for five seconds, then destroys itself. The
 * handler waits for a create-effect message carrying a SkillInfo and keeps it. Half a second later
 * it moves to the release transform and starts the CreateWaves coroutine. Each volley re-aims at
 * the sight point and spawns a fan of bullets, and each bullet is given the same SkillInfo. A
 * break or split-destroy message destroys the object at any time, which ends the coroutine with
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using LogSystem;
using UnityEngine;

public class SkillSplit : MonoBehaviour {

	private List<GameObject> m_EfBullets;
	/// <summary>
	/// Total width of the fan in degrees, shared out over m_lineNums bullets; see GetAnglesByTag.
	/// </summary>
	private float m_Angles;
	private int m_lineNums;
	private SkillInfo m_skillInfo;

	void Awake () {
		m_Angles = 30;
		m_lineNums = 6;
		RegisterAllMessage();
	}

	void RegisterAllMessage() {
		vp_TargetEvent<GameDefine.MessageType,object>.Register(gameObject,"TargetMessageType",EventMessageHandle);
	}

	void OnDestroy() {
		UnRegisterAllMessage();
	}

	void UnRegisterAllMessage() {
		vp_GlobalEvent<GameDefine.MessageType,object>.Unregister("GlobalMessageType",EventMessageHandle);
		vp_TargetEvent<GameDefine.MessageType,object>.Unregister(gameObject,"TargetMessageType",EventMessageHandle);
	}

	void EventMessageGlobalHandle(GameDefine.MessageType _msgType,object _arg) {
		Debug.Log ("EventMessageGlobalHandle");
	}

	void Start () {
		vp_GlobalEvent<GameDefine.MessageType,object>.Register("GlobalMessageType", EventMessageHandle);
		if (!Init ()) {
			LogSystem.Logger.LogError ("Init failed !");
		}
	}
	
	bool Init() {
		Vector3 tmpPos = vp_GlobalEventReturn<Vector3>.Send (EventName.GETSIGHTPOINT);
		// Faces the point returned by the global GETSIGHTPOINT query, so the object is aimed
		// before the first volley.
		transform.forward = (tmpPos - transform.position).normalized;
		return true;
	}

	void StopAction() {
		StopCoroutine (CreateWaves ());
	}

	private void ActEffect() {
		if (m_skillInfo != null) {
			if (m_skillInfo.m_ReleaseTransform != null) {
				transform.position = m_skillInfo.m_ReleaseTransform.position;
			}
		}
		StartCoroutine (CreateWaves ());
	}
	
	void EventMessageHandle(GameDefine.MessageType _msgType,object _arg) {
		GameDefine.MessageType curMsgType = _msgType;
		switch (curMsgType) {
		case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:		
			// Kept for every later volley. A null value is only logged; ActEffect then skips the
			// move to the release point.
			m_skillInfo = (SkillInfo)_arg;
			if (m_skillInfo == null) {
				Debug.Log("MSG_CREAFESKILLEFFECT m_skillInfo is null");
			}
			// The delay goes through TimerUtil, so the waves start 0.5 s after the message, not at
			// once.
			TimerUtil.In(0.5f,ActEffect);
			break;
		case GameDefine.MessageType.MSG_BREAKSKILL:
		case GameDefine.MessageType.MSG_SPLITDESTORY:
			RemoveSelf();
			break;
		default:
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	//散射伤害
	IEnumerator CreateWaves() {
		// timing counts down the five-second life, and decTim collects frame time until a volley
		// is due. A volley fires once decTim passes 0.15, and decTim then drops to zero, so
		// leftover time is lost. At 60 fps the tenth frame (about 0.167 s) fires, which gives
		// roughly 30 volleys in five seconds.
		float timing = 5f;
		float decTim = 0;

		while(timing>0) {
			decTim += Time.deltaTime;
			timing -= Time.deltaTime;
			if(decTim > 0.15f) {
				CreateWavesDamage();
				decTim = 0;
			}
			yield return null;
		}
		RemoveSelf ();
	}

	private void CreateWavesDamage() {
		Vector3 tmpPos = vp_GlobalEventReturn<Vector3>.Send (EventName.GETSIGHTPOINT);
		transform.forward = (tmpPos - transform.position).normalized;
		GameObject wavesobj;
		// Each bullet is created at the origin with its fan rotation, then moved to this object's
		// position and sent MSG_INITDAMAGEDATA with the stored SkillInfo.
		for(int i=0;i<m_lineNums;i++) {
			wavesobj = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SKILLBULLET,Vector3.zero
			                                                ,GetAnglesByTag(i));
			wavesobj.transform.position = transform.position;
			vp_TargetEvent<GameDefine.MessageType,object>.Send(wavesobj.gameObject,"TargetMessageType",GameDefine.MessageType.MSG_INITDAMAGEDATA
			                                                ,m_skillInfo,vp_TargetEventOptions.DontRequireReceiver);
		}
	}

	private Quaternion GetAnglesByTag(int _tag) {
		Vector3 tmp = transform.eulerAngles;
		// The yaw offset is -m_Angles/2 plus m_Angles/m_lineNums per index. With 30 and 6 this
		// gives -15, -10, -5, 0, 5 and 10 degrees for indexes 0 to 5; pitch and roll keep their
		// current values.
		return Quaternion.Euler (new Vector3(tmp.x,transform.eulerAngles.y - m_Angles*0.5f + m_Angles/m_lineNums*_tag, transform.eulerAngles.z));
	}

	private void RemoveSelf() {
		Destroy (gameObject);
	}
}
