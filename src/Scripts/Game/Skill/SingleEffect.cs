/*
 * Gives a spawned effect a timed lifetime. A message supplies the lifetime and whether the object
 * is pooled, Update counts it down, and at zero the object is returned to ResoucesLoading or
 * destroyed. Until a message arrives the lifetime is 0, so the object never expires on its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleEffect : MonoBehaviour {
	public struct SingleEffectinfo{
		public float m_LifeTime;
		public bool m_IsPool;
	}
	private SingleEffectinfo m_SingleEffectinfo;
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
		// Both messages carry the same struct and are handled the same way. A later message
		// restarts the countdown.
		switch(_msgType){
		case GameDefine.MessageType.MSG_INITEFFECTDATA:
			m_SingleEffectinfo = (SingleEffectinfo)_arg;
			break;
		case GameDefine.MessageType.MSG_CREAFESKILLEFFECT:
			m_SingleEffectinfo = (SingleEffectinfo)_arg;
			break;
		default:break;
		}
	}

	void Update(){
		// Once the lifetime reaches zero or below, the countdown stops, so removal runs only once.
		if(m_SingleEffectinfo.m_LifeTime > 0.0f){
			m_SingleEffectinfo.m_LifeTime -= Time.deltaTime;
			if(m_SingleEffectinfo.m_LifeTime <= 0.0f){
				RemoveSelf();
			}
		}
	}

	void RemoveSelf(){
		if(m_SingleEffectinfo.m_IsPool){
			ResoucesLoading.Instance.Remove(gameObject.transform);
		}else{
			Destroy(gameObject);
		}
	}
}
