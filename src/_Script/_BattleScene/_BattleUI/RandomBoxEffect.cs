/*
 * Shows or hides one random-box effect under this object, keeping one cached instance: showing the
 * same prefab again reactivates it, showing a different one destroys it and instantiates the new
 * one, and hiding only deactivates it.
 */
using UnityEngine;

public class RandomBoxEffect : MonoBehaviour {

	public  GameObject m_HealingPrefab;

	public  GameObject m_DefencePerfab;

	public  GameObject m_AttackPrefab;

	private GameObject m_effectObj;
	private Transform  m_parent;
	private GameObject effectobj;
	private GameObject m_effectPrefab;

	/// <summary>
	/// True while no instance is held, so the next show must instantiate.
	/// </summary>
	private bool m_creatEffectBool=true;

	public void ShowRandomBoxEffect(GameDefine.RANDOMBOX _type, bool _show){
		switch (_type) {
		case GameDefine.RANDOMBOX.HEAL:
			effectobj = m_HealingPrefab;
			m_parent = transform;
			break;
		case GameDefine.RANDOMBOX.DEFENCE:		
			effectobj = m_DefencePerfab;
			m_parent = transform;
			break;
		case GameDefine.RANDOMBOX.ATTACK:	
			effectobj = m_AttackPrefab;
			m_parent = transform;
			break;
		}
		if (_show) {
			// Comparing with m_effectPrefab detects a type change; without this destroy, the old
			// instance would be left in the scene untracked.
			if (!m_creatEffectBool && m_effectPrefab != effectobj) {
				Destroy (m_effectObj);
				m_creatEffectBool = true;
			}
			if (m_creatEffectBool) {
				m_effectObj = Instantiate (effectobj, transform.position, transform.rotation) as GameObject;
				m_effectObj.transform.parent = m_parent;		
				m_effectPrefab = effectobj;
				m_creatEffectBool = false;
			} else {
				m_effectObj.SetActive (true);
			}
		} else {
			m_effectObj.SetActive (_show);
		}

	}
}
