/*
 * Acts as a ground hazard that checks each frame for a Police, Enemy or Partner collider within 1
 * unit. On the first contact it records the ids of the whole team that side belongs to. From then
 * on it broadcasts RANDOM_TOXIC with those ids every frame, plus the role event when the player
 * side stepped in. RANDOM_SPIKE_DIP deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroundSpike : MonoBehaviour {

	private bool isEnter;
	private float m_time;
	private bool m_StartSpikebool;
	private bool m_SpikeboolRole;
	private bool m_AddArraybool = true;
	List <string> m_IdList = new List<string>();
	// Use this for initialization
	void Awake() {
		vp_GlobalEvent.Register(EventName.RANDOM_SPIKE_DIP,DispearSpike);	
	}

	// Update is called once per frame
	void Update () {
		if (!isEnter){
			Ray ray = new Ray(this.transform.position,this.transform.forward);
			// The layer mask combines the three character layers, so only those colliders are
			// returned.
			Collider[] collisionResults = Physics.OverlapSphere(ray.origin, 1f ,1 << Layers.Police | 1 << Layers.Enemy |1 << Layers.Partner);
			foreach (Collider collider in collisionResults)
			{
				if(collider.gameObject.layer == Layers.Enemy){
					// The flag flips on the first match, so only the first contacting side's team
					// is recorded and the list never grows again.
					if(m_AddArraybool){
						foreach(var data in PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam])
						{
							m_IdList.Add (data.m_id.ToString());
						}
						m_AddArraybool = false;
						m_StartSpikebool = true;
					}
				}else if(collider.gameObject.layer == Layers.Partner || collider.gameObject.layer == Layers.Police){
					if(m_AddArraybool){
						foreach(var data in PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam])
						{
							m_IdList.Add (data.m_id.ToString());
						}
						m_AddArraybool = false;
						m_StartSpikebool = true;
						m_SpikeboolRole = true;
					}
				}

			}
			// After the first contact this block runs every frame while the object is active.
			if(m_StartSpikebool){
				vp_GlobalEvent<List<string>>.Send (EventName.RANDOM_TOXIC, m_IdList);
				if(m_SpikeboolRole){
					vp_GlobalEvent.Send (EventName.RANDOM_TOXIC_ROLE);
				}
			}
		}
	}
	void DispearSpike(){
		gameObject.SetActive (false);
		Debug.Log (gameObject);
	}
	void OnDestroy() {
		vp_GlobalEvent.Unregister(EventName.RANDOM_SPIKE_DIP,DispearSpike);

	}
}
