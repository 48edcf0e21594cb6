/*
 * Shows a lightning beam from its own position to a target point and damages enemies there, then
 * destroys itself after a lifetime taken from the skill's duration, or 0.5 seconds if no skill
 * data set it. A creation message aims at the global sight point and hits one enemy at a point. If
 * that finds an enemy, it spawns the skill's effect prefab at the enemy's body point and sends it
 * the same skill data. A single-chain message instead aims at the skill's stored target position
 * and damages enemies in a sphere, without spawning further links. Both paths first create a
 * short-lived hit effect and skip all damage if that effect cannot be loaded.
 */
using UnityEngine;

public class ChainLightning : MonoBehaviour {
	private Vector3 m_OrgPos,m_TarPos;
	private Transform m_transform;
	private SkillInfo m_skillInfo;
	private LineRenderer[] lineArr;
	private float m_lifeTime = 0.5f;
	private bool m_IsShowSplitChain;

	private float m_Radius;
	private bool m_IsShow;
	private Vector3 m_pos = Vector3.zero;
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
		vp_TargetEvent<GameDefine.MessageType,object>.Unregister(gameObject,"TargetMessageType", EventMessageHandle);
	}
	
	void Start () {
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
	/// Both messages carry a SkillInfo. They differ only in m_IsShowSplitChain and in which show
	/// method runs, and that flag decides later whether a point hit spawns a new link.
	/// </summary>
	private void EventMessageHandle(GameDefine.MessageType _msgType,object _arg){
		switch(_msgType){
		case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:
			m_skillInfo = (SkillInfo)_arg;
			if(m_skillInfo == null){
				Debug.Log("m_skillInfo is null");
			}
			if(m_skillInfo != null){
				m_lifeTime = m_skillInfo.m_skill_duration;
			}
			m_IsShowSplitChain = true;
			ShowEffect();
			break;
		case GameDefine.MessageType.MSG_SINGLELIGHTCHAIN:
			m_skillInfo = (SkillInfo)_arg;
			if(m_skillInfo == null){
				Debug.Log("m_skillInfo is null");
			}
			if(m_skillInfo != null){
				m_lifeTime = m_skillInfo.m_skill_duration;
			}
			m_IsShowSplitChain = false;
			ShowEffectPosAtkScope(transform.position,m_skillInfo.m_tarPosition);
			break;
		default:break;
		}
	}
	
	void ShowEffect(){
		Vector3 pt = vp_GlobalEventReturn<Vector3>.Send(EventName.GETSIGHTPOINT);
		
		
		
		ShowEffectByPositions(transform.position,pt);
		// When FunctionSwitch.m_isDebug is on, the target point and damage radius are kept so that
		// OnDrawGizmos can draw them as a wire sphere.
		if(FunctionSwitch.m_isDebug){
			m_IsShow = true;
			m_pos = pt;
			m_Radius = m_skillInfo.m_damage_scale;
		}
	}

	void ShowEffectPosAtkScope(Vector3 _org ,Vector3 _tar){
		if(FunctionSwitch.m_isDebug){
			m_IsShow = true;
			m_pos = _tar;
			m_Radius = m_skillInfo.m_damage_scale;
		}
		// Schedules RemoveSelf after m_lifeTime seconds, so the lifetime has to be set before this
		// call; both message handlers set it first.
		TimerUtil.In(m_lifeTime,RemoveSelf);
		m_transform.forward = (_tar - m_transform.position).normalized;
		
		// The beam faces the target, and each line's second point is pushed length units along
		// local Y so that it ends at the target.
		float length = Vector3.Distance(m_transform.position , _tar);
		for(int i = 0 ; i < lineArr.Length ; i++){

			lineArr[i].SetPosition(1,new Vector3(0,length,0));

		}
		// The hit effect is created before damage is applied, and its result doubles as the gate
		// for DoDamageOneSphere.
		DoDamageOneSphere (_tar, CreateHitEffect (m_skillInfo, _tar));

	}


	void ShowEffectByPositions(Vector3 _org ,Vector3 _tar){
		TimerUtil.In(m_lifeTime,RemoveSelf);
		m_transform.forward = (_tar - m_transform.position).normalized;
		
		float length = Vector3.Distance(m_transform.position , _tar);
		for(int i = 0 ; i < lineArr.Length ; i++){
		
			lineArr[i].SetPosition(1,new Vector3(0,length,0));
			
		}
		DoDamageOnePoint(_tar,CreateHitEffect(m_skillInfo,_tar));
	}

	/// <summary>
	/// Attacks one enemy with the enemy layer mask and a range of m_damage_scale × 100. Only on the
	/// split-chain path does a hit turn into a new linked effect at that enemy's first body point.
	/// </summary>
	void DoDamageOnePoint(Vector3 _pos,GameObject _releaseObj){
		if(m_skillInfo == null || _releaseObj == null){
			Debug.Log("DoDamage m_skillInfo | _releaseTra is null !");
			return;
		}
		
		int layer = 1 << Layers.Enemy;

		DamageInfo.DamageType type = DamageInfo.DamageType.PlayerExplosion;
		DamageInfo info = new DamageInfo(transform,type, transform,(int)m_skillInfo.m_skill_damage);
		GameObject obj = BattleUtil.AttackOnePoint(info, m_skillInfo.m_damage_scale * 100 ,layer);
		if(m_IsShowSplitChain && obj != null)
		{
			// The attack returns the collider's object, which may be a child of the enemy, so it
			// is resolved to the enemy's body point before the link is spawned.
			obj = GetBodypoint(obj);
			if(obj == null){
				Debug.Log("GetBodypoint failed !");
			}else{
				CreateEffect(m_skillInfo,obj.transform.position);
			}
		}
		AudioMusicManager.PlayEffectByID(m_skillInfo.mres_Hit_body_sound);
	}

	/// <summary>
	/// Unlike the point attack, the damage source here is the hit effect's transform, and
	/// m_damage_scale is passed to AttackMulti unscaled.
	/// </summary>
	void DoDamageOneSphere(Vector3 _pos,GameObject _releaseObj){
		if(m_skillInfo == null || _releaseObj == null){
			Debug.Log("DoDamage m_skillInfo | _releaseTra is null !");
			return;
		}
		
		int layer = 1 << Layers.Enemy;
		DamageInfo.DamageType type = DamageInfo.DamageType.PlayerExplosion;
		DamageInfo info = new DamageInfo(_releaseObj.transform,type, _releaseObj.transform,(int)m_skillInfo.m_skill_damage);
		BattleUtil.AttackMulti (info, m_skillInfo.m_damage_scale, layer);
		AudioMusicManager.PlayEffectByID(m_skillInfo.mres_Hit_body_sound);
	}


	void Update () {
	
	}


	
	//创建特效
	public GameObject CreateEffect(SkillInfo _efinfo,Vector3 _orgPt){
		// An empty VFX name is only logged. The load still runs and returns null when no prefab
		// exists under effect/.
		if(_efinfo.mres_skill_VFX.Equals(string.Empty)){
			Debug.Log("prefab name is null !");
		}
		GameObject ef_res = Resources.Load("effect/" + _efinfo.mres_skill_VFX) as GameObject;
		if(ef_res == null)
		{
			Debug.Log("ef_res is null !");
			return null;
		}
		GameObject ef_Obj = Instantiate(ef_res) as GameObject;
		if(ef_Obj == null){
			Debug.Log("ef_Obj is null !");
			return null;
		}
		
		
		ef_Obj.transform.position = _orgPt;
		// This writes the beam as the release transform onto the same SkillInfo this component
		// holds, and that object is then handed to the new effect.
		_efinfo.m_ReleaseTransform = m_transform;
		vp_TargetEvent<GameDefine.MessageType,object>.Send(ef_Obj.gameObject,"TargetMessageType",GameDefine.MessageType.MSG_CREAFESKILLEFFECT,(object)_efinfo, vp_TargetEventOptions.DontRequireReceiver);
		return ef_Obj;
	}

	public GameObject CreateHitEffect(SkillInfo _efinfo,Vector3 _orgPt){
		if(_efinfo.mres_Hit_body_VFX.Equals(string.Empty)){
			Debug.Log("prefab name is null !");
		}
		GameObject ef_res = Resources.Load("effect/" + _efinfo.mres_Hit_body_VFX) as GameObject;
		if(ef_res == null)
		{
			Debug.Log("ef_res is null !");
			return null;
		}
		GameObject ef_Obj = Instantiate(ef_res) as GameObject;
		if(ef_Obj == null){
			Debug.Log("ef_Obj is null !");
			return null;
		}
		
		
		ef_Obj.transform.position = _orgPt;
		SingleEffect.SingleEffectinfo se;
		// The hit effect removes itself after 0.2 seconds and is destroyed rather than pooled, as
		// handled by SingleEffect.
		se.m_LifeTime = 0.2f;
		se.m_IsPool = false;
		vp_TargetEvent<GameDefine.MessageType,object>.Send(ef_Obj.gameObject,"TargetMessageType",GameDefine.MessageType.MSG_INITEFFECTDATA,(object)se, vp_TargetEventOptions.DontRequireReceiver);
		return ef_Obj;
	}

	void RemoveSelf(){
		Destroy(gameObject);
	}
	/// <summary>
	/// 拆分连锁闪电特效
	/// </summary>
	GameObject GetBodypoint(GameObject _Obj){
		// Checks the hit object for an EnemyModel first, then the root found through
		// ColliderCache. It returns the first body point, or null when neither has an EnemyModel.
		EnemyModel em = _Obj.GetComponent<EnemyModel>();
		if(em != null){
			return em.BodyPoint[0].gameObject;
		}

		GameObject rootObj  = ColliderCache.Instance.GetRootDamages(_Obj);
		if(rootObj != null){
			em = rootObj.GetComponent<EnemyModel>();
			if(em != null){
				return em.BodyPoint[0].gameObject;
			}
		}
		return null;
	}

	void OnDrawGizmos(){
		// Draws only after a debug-mode show has set m_IsShow.
		if(m_IsShow){
			Gizmos.color = Color.blue;
			Gizmos.DrawWireSphere(m_pos,m_Radius);
		}
	}
}
