/*
 * Ties a target-message subscription to this object's lifetime, adding it in Awake and removing it
 * in OnDestroy.
 */
using UnityEngine;
using LogSystem;

public class DestoryEffect : MonoBehaviour {

	void Awake() {
		RegisterAllMessage();
	}
	
	void RegisterAllMessage() {
		vp_TargetEvent<GameDefine.MessageType,object>.Register(this.gameObject,"TargetMessageType",EventMessageHandle);
	}
	
	void OnDestroy() {
		UnRegisterAllMessage();
	}
	
	void UnRegisterAllMessage() {
		// Needs the same object, event name and handler passed to Register so that the matching
		// subscription is removed.
		vp_TargetEvent<GameDefine.MessageType,object>.Unregister(this.gameObject,"TargetMessageType",EventMessageHandle);
	}
	
	void Start() {
		if (!Init())
		{
			Logger.LogError("Init failed !");
			return;
		}
	}
	
	bool Init()
	{
		return true;
	}
	
	void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
	{
		switch(_msgType){
		
		}
	}
	
	void Update () {
	
	}

}
