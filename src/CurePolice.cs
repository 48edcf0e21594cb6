/*
 * Shows a healing effect whenever the global add-HP skill event fires. Start creates one hidden
 * effect at the player's hit point and parents it here, and AddHp only reveals it.
 */
using UnityEngine;

public class CurePolice : MonoBehaviour {
	public GameObject m_curePrefeb;
	private GameObject m_cureObj;
	// Use this for initialization
	void Start () {
		PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
		vp_GlobalEvent.Register (EventName.SKILLADDHPEFFECT,AddHp);
		
		m_cureObj = Instantiate (m_curePrefeb, player.HitPoint.transform.position, this.transform.rotation) as GameObject;
		m_cureObj.SetActive (false);
		m_cureObj.transform.parent = this.transform;
	}

	void AddHp()
	{
		m_cureObj.SetActive (true);
	}

	void OnDestroy()
	{
		// Removes the handler so the global event stops calling into this destroyed object.
		vp_GlobalEvent.Unregister (EventName.SKILLADDHPEFFECT,AddHp);
	}
}
