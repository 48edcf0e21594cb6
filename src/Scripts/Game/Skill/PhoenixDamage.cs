/*
 * Damages enemies that enter this object's trigger, using skill data delivered by an init-damage
 * message. It then spawns a pooled hit effect at the target when the target belongs to an enemy.
 * It keeps no record of targets, so every trigger entry attacks again. Damage is credited to the
 * skill's release transform, and nothing happens until both the skill data and that transform are
 * set.
 */
using UnityEngine;
public class PhoenixDamage : MonoBehaviour {
	private SkillInfo m_skillInfo;
	void Awake(){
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
	
	private void EventMessageHandle(GameDefine.MessageType _msgType,object _arg){
		switch(_msgType){
		case GameDefine.MessageType.MSG_INITDAMAGEDATA:
			m_skillInfo = (SkillInfo)_arg;
			if(m_skillInfo == null){
				Debug.Log("m_skillInfo is null");
			}
			break;
		default:break;
		}
	}
	/// <summary>
	/// collision触发怪物
	/// </summary>
	/// <param name="collision">Collision.</param>
	void OnCollisionEnter(Collision collision){
		// Only logs. Damage comes from trigger entries alone.
		Debug.Log("OnCollisionEnter" + m_skillInfo.m_skill_damage);
	}
	
	void OnTriggerEnter(Collider other) {


		DoDamage(other.gameObject.transform);

    }
	
	/// <summary>
	/// 计算伤害
	/// </summary>
	/// <param name="_target">Target.</param>
	void DoDamage(Transform _target){
		int layer = 1 << Layers.Enemy;
		DamageInfo.DamageType type = DamageInfo.DamageType.PlayerExplosion;
		if(m_skillInfo == null || m_skillInfo.m_ReleaseTransform == null || _target == null){
			return;
		}
		// The release transform becomes the damage source, with the entered collider as the
		// target.
		DamageInfo info = new DamageInfo(m_skillInfo.m_ReleaseTransform,type, _target,(int)m_skillInfo.m_skill_damage);
		BattleUtil.AttackOneScope(info,m_skillInfo.m_damage_scale,layer,0.01f);
		PlayHurtEffect(_target);
	}

	/// <summary>
	/// 命中后播放特效
	/// </summary>
	/// <param name="_target">Target.</param>
	void PlayHurtEffect(Transform _target){
		// The effect is only shown when the collider resolves through ColliderCache to a root that
		// carries an EnemyModel.
		GameObject rootObj = ColliderCache.Instance.GetRootDamages(_target.gameObject);

		if(rootObj!=null)
		{
			EnemyModel em = rootObj.GetComponent<EnemyModel>();
			if(em == null){
				return;
			}
		}else{
			return;
		}
		
		// The hit effect comes from ResoucesLoading with no rotation. It is told to last 1 second
		// and then return to the pool through SingleEffect's removal path.
		GameObject effectObj = ResoucesLoading.Instance.Instantiate(m_skillInfo.mres_Hit_body_VFX,_target.position,Quaternion.Euler(0,0,0));
		SingleEffect.SingleEffectinfo se;
		se.m_LifeTime = 1.0f;
		se.m_IsPool = true;
		vp_TargetEvent<GameDefine.MessageType,object>.Send(effectObj,"TargetMessageType",GameDefine.MessageType.MSG_INITEFFECTDATA,(object)se,vp_TargetEventOptions.DontRequireReceiver);
	}
}
