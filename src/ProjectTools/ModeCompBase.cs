/*
 * ModeCompBase is an abstract base for mode components, with optional Initialize, Update and
 * Uninitialize hooks and a stored type tag. ModeCompMag holds these components in insertion order
 * and forwards each lifecycle call to all of them. Uninitialize tears down every component, drops
 * the list and clears the static Ins reference.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ModeCompBase {
	protected ModeComponentType m_type;
	public virtual void Initialize () {}
	public virtual void Update () {}
	public virtual void Uninitialize () {}
	public ModeComponentType GetComponentType () {
		return m_type;
	}
}

public class ModeCompMag {
	static ModeCompMag ins;
	List<ModeCompBase> m_listModeComp = new List<ModeCompBase> ();

	public ModeCompMag(){
		// Each new manager replaces the static reference, so Ins returns the most recently
		// constructed one until Uninitialize clears it.
		ins = this;
		m_listModeComp = new List<ModeCompBase> ();
	}

	public static ModeCompMag Ins { 
		get{ 
			return ins; 
		} 
	}

	public void AddMode (ModeCompBase modelComp) {
		m_listModeComp.Add (modelComp);
	}

	public void RemoveMode (ModeCompBase modelComp) {
		if (m_listModeComp.Contains (modelComp)) {
			// Uninitialize runs only for components already in the list, so removing an unknown
			// component does nothing.
			modelComp.Uninitialize ();
			m_listModeComp.Remove (modelComp);
		}
	}

	public void Initialize () {
		for (int i = 0; i < m_listModeComp.Count; i++) {
			m_listModeComp [i].Initialize ();
		}
	}

	public void Uninitialize () {
		if (m_listModeComp != null) {
			for (int i = 0; i < m_listModeComp.Count; i++) {
				if (m_listModeComp [i] != null) {
					m_listModeComp [i].Uninitialize ();
					m_listModeComp [i] = null;
				}
			}
			m_listModeComp.Clear();
			// From here the list is null: Update skips its work, but AddMode, RemoveMode,
			// Initialize and GetModeComp would throw.
			m_listModeComp = null;
		}
		if(ins != null){
			ins = null;
		}
	}

	public void Update () {
		if (m_listModeComp != null) {
			for (int i = 0; i < m_listModeComp.Count; i++) {
				if (m_listModeComp [i] != null) {
					m_listModeComp [i].Update ();
				}
			}
		}
	}

	/// <summary>
	/// Returns the first component with a matching type, in insertion order, or null when none
	/// matches.
	/// </summary>
	public ModeCompBase GetModeComp (ModeComponentType type) {
		ModeCompBase ret = null;
		for (int i = 0; i < m_listModeComp.Count; i++) {
			if (m_listModeComp [i] != null
			    && m_listModeComp [i].GetComponentType () == type) {
				ret = m_listModeComp [i];
				break;
			}
		}
		return ret;
	}
}
