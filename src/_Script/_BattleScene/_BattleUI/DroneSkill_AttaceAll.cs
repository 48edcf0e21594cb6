/*
 * Flies one homing missile to an enemy and deals area damage on arrival. DroneSkill_Creator calls
 * init with the target and the damage. Update steers toward a point one unit above the target at
 * 20 units per second. Within 0.2 units it calls explosion, which damages enemies within 3 units,
 * swaps the bullet visual for the blast, and destroys the object 1.5 s later.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DroneSkill_AttaceAll : MonoBehaviour {
	GameObject bullet;
	GameObject explode;
	Transform m_EndPos;
	ObscuredFloat m_damage;
	bool isMove = true;
	Vector3 m_dir;
	Vector3 pos;
	PlayerData m_playerdata;
	
	
	void Awake () {
		bullet = transform.Find ("ef_wurenji_zidan").gameObject;
		explode = transform.Find ("ef_zhanlanwurenji").gameObject;
		// The missile stays still until init gives it a target.
		isMove = false;
		m_playerdata = vp_GlobalEventReturn<PlayerData>.Send (EventName.GETPLAYERDATA);
	}

	void OnEnable() {
		Reset ();
	}

	public void init(Transform endPos,ObscuredFloat _damage)
	{
		m_damage = _damage;
		m_EndPos = endPos;
		isMove = true;
		transform.rotation = transform.parent.transform.rotation;
	}

	public void Reset()
	{
		bullet.SetActive (true);
		explode.SetActive (false);
	}
	
	void Update()
	{
		if (isMove) {
			 pos = m_EndPos.position;
			pos.y += 1;

			if (Vector3.Distance(transform.position, pos) < 0.2f)
			{
				isMove = false;
				explosion();
			}
			else
			{
				transform.LookAt(pos);
				transform.Translate(Vector3.forward * Time.deltaTime * 20); 
			}
		}
	}

	private void explosion()
	{	
		float damage = m_damage;
		float range = 3.0f;
		// Only colliders on the Enemy layer are hit.
		int damageLayerMask = 1<<Layers.Enemy;
		DamageInfo.DamageType type = DamageInfo.DamageType.PlayerExplosion;
		DamageInfo damageInfo = new DamageInfo(m_playerdata.transform, type, transform, damage);
		BattleUtil.AttackMulti(damageInfo, range, damageLayerMask);
		
				
		bullet.SetActive (false);
		explode.SetActive (true);

		TimerUtil.In (1.5f, () => {
			Destroy (gameObject);
		});
	
	}
		
		
		
}
