/*
 * Deals area damage when something enters this object's trigger, at most once per enemy. Skill
 * data arrives through an init-damage or creation message, and until it does, hits are only
 * logged. Each newly seen enemy triggers an area attack sourced from this object. If the skill's
 * buff ID is positive, it also sends a debuff message to the enemy's root object, adding a
 * DebufDamage component first if the root has none.
 */
using UnityEngine;
using System.Collections.Generic;
public class CollisionDamage : MonoBehaviour {
	private SkillInfo m_skillInfo;
	/// <summary>
	/// Holds the enemies already hit. It is only added to, so each enemy is damaged once for this
	/// object's lifetime.
	/// </summary>
	private List<EnemyModel> m_targetList = new List<EnemyModel>();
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
		case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:
			m_skillInfo = (SkillInfo)_arg;
			if(m_skillInfo == null){
				Debug.Log("m_skillInfo is null");
			}
			break;
		default:break;
		}
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		// CheckIsHurt returns false only the first time a given enemy is seen. Repeated entries by
		// the same enemy, and colliders with no EnemyModel root, cause no damage.
		if(!CheckIsHurt(other.gameObject.transform))
			DoDamage(other.gameObject.transform);
    }

	public void DoDamage(Transform _target){
		if(m_skillInfo == null){
			Debug.Log("m_skillInfo is null !");
			return;
		}

		int layer = 1 << Layers.Enemy;
		DamageInfo.DamageType type = DamageInfo.DamageType.PlayerExplosion;
		// The attack uses this object's transform as its source. _target is used only for the
		// buff.
		DamageInfo info = new DamageInfo(transform,type, transform,(int)m_skillInfo.m_skill_damage);
		BattleUtil.AttackMulti (info, m_skillInfo.m_damage_scale, layer);
		AudioMusicManager.PlayEffectByID(m_skillInfo.mres_Hit_body_sound);
		CreateBuff(_target);
	}

	/// <summary>
	/// 创建增益效果
	/// </summary>
	/// <param name="_target">Target.</param>
	void CreateBuff(Transform _target){
		if((int)m_skillInfo.m_skill_buffID <= 0){
			return;
		}

		GameObject rootObj  = ColliderCache.Instance.GetRootDamages(_target.gameObject);
		if(rootObj != null){
			EnemyModel em = rootObj.GetComponent<EnemyModel>();
			if(em != null){
				// DebufDamage is added only when it is missing, so repeated buffs on one enemy add
				// no extra components.
				if(rootObj.GetComponent<DebufDamage>() == null){
					DebufDamage dm = rootObj.AddComponent<DebufDamage>();
					if(dm == null){
						Debug.Log("get DebufDamage failed !");
					}
				}
				// Enemies with 0 HP or less get no debuff message.
				if(em.Enemy_CurrentHp > 0){
					DamageInfo info = new DamageInfo(transform,DamageInfo.DamageType.SkillBuffDamage, _target,(int)m_skillInfo.m_skill_damage);
					vp_TargetEvent<DamageInfo,object>.Send(rootObj,EventName.DEBUFF_CREATE,info,m_skillInfo,vp_TargetEventOptions.DontRequireReceiver);
				}
			}
		}
	}

	bool CheckIsHurt(Transform _target){
		GameObject rootObj  = ColliderCache.Instance.GetRootDamages(_target.gameObject);
		if(rootObj != null){
			EnemyModel em = rootObj.GetComponent<EnemyModel>();
			if(em != null){
				for(int i = 0 ; i < m_targetList.Count ; i++){
					// Enemies are matched by EnemyModel.ID rather than by collider, so several
					// colliders of one enemy count as a single target.
					if(m_targetList[i].ID == em.ID){
						return true;
					}
				}
				m_targetList.Add(em);
				return false;
			}
		}
		return true;
	}
}
