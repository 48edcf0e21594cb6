/*
 * Makes an object a damage target: Awake registers it in the collider cache and for targeted
 * damage events. Each hit only sends a gold-effect request with the value 2 to the same object,
 * and subclasses can change this by overriding Damage.
 */
using UnityEngine;

public class BaseDamage : MonoBehaviour {

	public float m_MaxHealth = 1.0f;

	float m_CurrentHealth = 1.0f;

	void Awake()
	{
		vp_TargetEvent<DamageInfo>.Register(gameObject, EventName.DAMAGE , Damage);
		ColliderCache.Instance.Add(gameObject,gameObject);
	}

	void OnDestroy()
	{
		vp_TargetEvent<DamageInfo>.Unregister(gameObject, EventName.DAMAGE , Damage);
	}

	void Start () {

	}

	public virtual void Damage(DamageInfo damage)
	{
		vp_TargetEvent<int>.Send (gameObject, EventName.GOLDEFFECTCREATE, 2, vp_TargetEventOptions.DontRequireReceiver);
	}

}
