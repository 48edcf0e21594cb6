/*
 * Stores a single box state flag behind a static Internals accessor. The accessor creates an
 * instance when none has been assigned.
 */
using UnityEngine;

public class RanDomBoxMag : MonoBehaviour {
	private static RanDomBoxMag internals;
	private bool m_BoxHp;
	
	public static RanDomBoxMag Internals
	{
		get
		{
			if (ReferenceEquals(internals, null))
			{
				internals = new RanDomBoxMag();
			}
			return internals;
		}
		set { internals = value; }
	}
	public bool getBoxHp(){
		return m_BoxHp;
	}
	public void setBoxHp(bool _value){
		m_BoxHp = _value;
	}

}
