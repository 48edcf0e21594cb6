/*
 * Prepares the skill effect for the current drone and shows it when the drone skill event fires.
 * Start picks a prefab by drone ID, instantiates it inactive at the player's position, parents it,
 * and registers ShowEffect. Drone 204 instead loads the creator effect from Resources and parents
 * it to the drone. If no drone answers GET_DRONE, it falls back to the player.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//技能全屏特效
public class DroneSkillEffect : MonoBehaviour {

	public GameObject m_drone1Prefeb;
	public GameObject m_drone2Prefab;
	public GameObject m_drone3Prefab;
	public GameObject m_drone4Prefab;
	public GameObject m_drone5Prefab;

	private GameObject m_effectObj;
	private Transform m_parent;
	
	private Transform m_player;

	
	// Use this for initialization
	void Start () {

		PlayerData playerdata = vp_GlobalEventReturn<PlayerData>.Send (EventName.GETPLAYERDATA);
		vp_GlobalEvent<ObscuredBool>.Register(EventName.SHOW_DRONE_SKILL_EFFECT,ShowEffect);

		GameObject tmp = null;
		// With no drone (ID 0) nothing is created, and m_effectObj stays null.
		if (SaveManager.Instance.CurDrone () != 0) {
			switch (SaveManager.Instance.CurDrone ()) {
			case 101:			
				m_parent = transform;
				m_player = playerdata.transform;
				tmp = m_drone1Prefeb;
				break;
			case 201:
				m_parent = transform;
				m_player = playerdata.transform;
				tmp = m_drone2Prefab;
				break;
			case 202:
				m_parent = transform;
				m_player = playerdata.transform;
				tmp = m_drone3Prefab;
				break;
			case 203:
				m_parent = transform;			
				m_player = playerdata.transform;
				tmp = m_drone4Prefab;
				break;
			case 204:
				m_player = vp_GlobalEventReturn<Transform>.Send(EventName.GET_DRONE);
				if(m_player == null) {
					m_player = playerdata.transform;
				}
				m_parent = m_player;
				tmp = Resources.Load("effect/ef_DroneSkill_Creator",typeof(GameObject)) as GameObject;			
				break;
			}
			m_effectObj = Instantiate (tmp, m_player.position, transform.rotation) as GameObject;
			m_effectObj.SetActive(false);
			m_effectObj.transform.parent = m_parent;
		}
	}
	
	private void ShowEffect(ObscuredBool _show) {
		// For drone 204 the flag is not used: every event calls unfold, which launches a new round
		// of missiles.
		if(SaveManager.Instance.CurDrone () == 204) {
			DroneSkill_Creator tmp = m_effectObj.GetComponent<DroneSkill_Creator>();
			tmp.unfold(m_player);
		} else {
			m_effectObj.SetActive(_show);
		}
	}

	void OnDestroy() {
		vp_GlobalEvent<ObscuredBool>.Unregister(EventName.SHOW_DRONE_SKILL_EFFECT,ShowEffect);
	}
}
