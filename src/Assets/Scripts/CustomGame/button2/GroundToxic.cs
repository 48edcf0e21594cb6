/*
 * Shows a toxic area that registers in Start and deactivates itself on RANDOM_TOXIC_DIP. It
 * unregisters only when it is destroyed.
 */
using UnityEngine;

public class GroundToxic : MonoBehaviour {

	private bool Destorybool = true;
	// Use this for initialization
	void Awake () {
	
	}
	void Start () {
		vp_GlobalEvent.Register(EventName.RANDOM_TOXIC_DIP,DispearToxic);	
	}
	void DispearToxic(){

		gameObject.SetActive (false);
	}
	void OnDestroy() {
		Destory();
	}
	void Destory() {
		vp_GlobalEvent.Unregister(EventName.RANDOM_TOXIC_DIP,DispearToxic);
		
	}
}
