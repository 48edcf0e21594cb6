/*
 * Launches one drone missile at each active enemy. unfold takes the child template and works out
 * damage as the skill step times the drone level. For each enemy from GetActiveEnemys it
 * instantiates a copy, parents it to the given transform at zero local offset, activates it, and
 * calls init with that enemy and the damage.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class DroneSkill_Creator : MonoBehaviour {

	public Transform m_player;

	private List<Transform> m_target;

	public DroneSkill_AttaceAll management;

	public GameObject m_effects;
	

	public void unfold (Transform _player) {
		m_effects = transform.Find ("ef_DroneSkill_Attace").gameObject;

		int tempId = SaveManager.Instance.CurDrone (); //角色技能信息
		ObscuredString skill_id = uac.Instance().getById(tempId.ToString(),"uac_skill_active");
		ObscuredInt tarUacLv = SaveManager.Instance.LoadDroneData (tempId);
		ObscuredFloat m_activeEffect = uac_skill.Instance().getFloatById(skill_id,"uac_skill_active_step") * tarUacLv; //影响

		m_player = _player;

		m_target = EnemyBornManager.Instance.GetActiveEnemys ();
		for (int i=0; i<m_target.Count; i++) {
			m_effects = Instantiate (m_effects,m_player.position,transform.rotation) as GameObject;
			m_effects.transform.SetParent(m_player);
			// Activating before init lets the missile's Awake and OnEnable find and reset its
			// child visuals first. With no active enemies, nothing is spawned.
			m_effects.SetActive(true);
			m_effects.transform.localPosition = Vector3.zero;

			management = m_effects.GetComponent<DroneSkill_AttaceAll>();
			management.init(m_target[i],m_activeEffect);
		}


	}

}	
