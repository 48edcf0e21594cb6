/*
 * Spawns a 3D collect effect when its per-object event brings a count, unless this object is
 * disabled or inactive. Create looks up the effect asset ID by the saved collect-drop ID and
 * instantiates the effect 1.5 units along this object's up axis. It then passes the count and
 * m_ground to the effect and calls Init on the effect's TicketEffectIn3D component.
 */
using UnityEngine;

public class TicketTarget : MonoBehaviour {
	
	private Vector3 m_ground = Vector3.zero;	// 地表高度
	
	void Awake()
	{
		vp_TargetEvent<int>.Register(gameObject, EventName.COLLECTITEMEFFECTCREATE, TicketEffectCreate);
	}
	
	void OnDestroy()
	{
		vp_TargetEvent<int>.Unregister(gameObject, EventName.COLLECTITEMEFFECTCREATE, TicketEffectCreate);
	}
	
	public virtual void TicketEffectCreate(int _num)
	{
		if(!gameObject || !enabled || !gameObject.activeSelf)
			return;

		Create(_num);
	}

	private void Create(int _num)
	{
		string effectID = active_collect_local.Instance().getById(SaveManager.Instance.GetCollectDropID().ToString(), "effect_id_3D");

		GameObject succeeeffect = ResoucesLoading.Instance.Instantiate (@effectID, gameObject.transform.position + gameObject.transform.up * 1.5f, gameObject.transform.rotation);

		vp_TargetEvent<int, Vector3>.Send(succeeeffect, EventName.SETCOLLECTDATA, _num, m_ground, vp_TargetEventOptions.DontRequireReceiver);

		TicketEffectIn3D succeeeffectIn = succeeeffect.GetComponent<TicketEffectIn3D>();

		succeeeffectIn.Init();
	}
	
	/// <summary>
	/// Depth-first walk that checks each child's name before descending into it and stores the
	/// position of the one named "Bip001 Footsteps" in m_ground; until that happens m_ground stays
	/// at the origin.
	/// </summary>
	private void Recursive(GameObject parentGameObject)
	{		
		foreach(Transform aa in parentGameObject.transform)
		{	
			if(aa.name == "Bip001 Footsteps")
			{
				m_ground = aa.position;
				break;
			}
			Recursive(aa.gameObject);
		}
	}
}
