/*
 * Runs a hostile aircraft over the battle map. Initialize gathers patrol and focal point
 * transforms from a scene object, takes an aircraft from BattleDropMgr, attaches a health plate
 * and starts the first flight. Each flight runs patrol point, focal point, patrol point in
 * shuffled order. The aircraft's Drop callback is Attack, which turns the plane toward a random
 * target; OnStrComplete then fires two bombs before the plane turns back and resumes. Over starts
 * a new flight after each one until isOver is set, either by Damage when health reaches zero or by
 * Uninitialize.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using DG.Tweening;
public class BattleRandomEnemyComp : ModeCompBase {
	ParaDrop ParaDropAaircraft;
	public string BattleRandomEnemyObjName = "BattleRandomEnemyObj";
	public string PatrolPoints = "PatrolPoint";
	public string FocalPoints = "FocalPoint";

	List<Transform> m_PatrolPointlist;
	List<Transform> m_FocalPointlist;
	GameObject m_BattleRandomEnemyObj;

	Transform m_PatrolPoint;
	Transform m_FocalPoint;

	/// <summary>
	/// isStart stays false when the scene lacks the configuration object, and Update then does
	/// nothing.
	/// </summary>
	bool isStart;
	bool isOver;

	/// <summary>
	/// Holds the aircraft's Euler angles from before an attack turn, so it can rotate back
	/// afterwards.
	/// </summary>
	Vector3 netdir;
	Vector3 r = new Vector3 (0, 180, 0);
	Transform target;
	Vector3 targetPos;

	float Item_damage_lower;
	float Item_damage_upper;
	DamageInfo.DamageType damagerType;

	float m_health;
	float m_MaxHealth;

	Image m_bloodI;
	GameObject PlanePlate;
	public override void Initialize () {
		m_type = ModeComponentType.COMP_BattleRandomEnemyComp;
		isStart = true;
		m_BattleRandomEnemyObj = GameObject.Find ("BattleRandomEnemyObj");
		// Without the scene object nothing is set up and no flight starts.
		if (!m_BattleRandomEnemyObj) {
			TestInfoBoard.Log ("没有配置");
			isStart = false;
			return;
		}
		m_PatrolPoint = UnGfx.FindNode(m_BattleRandomEnemyObj , "PatrolPoint");
		m_FocalPoint = UnGfx.FindNode(m_BattleRandomEnemyObj , "FocalPoint");
		Transform[] trans = m_PatrolPoint.GetComponentsInChildren<Transform> ();
		m_PatrolPointlist = new List<Transform> ();
		m_FocalPointlist = new List<Transform> ();
		// GetComponentsInChildren includes the parent itself, so it is skipped and only the
		// transforms below it become route points.
		for (int i = 0; i < trans.Length; i++) {
			if (m_PatrolPoint != trans [i]) {
				m_PatrolPointlist.Add (trans [i]);
			}
		}
		trans = m_FocalPoint.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < trans.Length; i++) {
			if (m_FocalPoint != trans [i]) {
				m_FocalPointlist.Add (trans [i]);
			}
		}
		ParaDropAaircraft = BattleDropMgr.Ins.GetAaircraftAttack ();
		Paradrop ();
		isOver = false;
		vp_TargetEvent<DamageInfo>.Register (ParaDropAaircraft.gameObject, EventName.DAMAGE, new System.Action<DamageInfo>(Damage));
		ColliderCache.Instance.Add (ParaDropAaircraft.gameObject, ParaDropAaircraft.gameObject);

		m_MaxHealth = 20;
		m_health = m_MaxHealth;

		// The plate is parented at the aircraft's origin, and its Blood image's fill shows the
		// remaining health fraction.
		PlanePlate = Object.Instantiate(Resources.Load ("actor/common/PlanePlate")) as GameObject;
		RectTransform rect = (RectTransform)PlanePlate.transform;
		rect.SetParent (ParaDropAaircraft.transform);
		rect.localPosition = Vector3.zero;
		rect.localScale = Vector3.one;
		m_bloodI = PlanePlate.transform.Find ("namePlate/panel/Blood").GetComponent (typeof(Image)) as Image;
		m_bloodI.fillAmount = 1;
	}

	/// <summary>
	/// Health counts hits, not damage amounts: each DAMAGE event removes one point. With a maximum
	/// of 20, the plane survives 19 hits and explodes on the 20th.
	/// </summary>
	void Damage(DamageInfo obj){
		if (isOver == false) {
			m_health--;
			// For example, after 5 hits the fill is 15 / 20 = 0.75.
			m_bloodI.fillAmount = m_health / m_MaxHealth;
			if (m_health <= 0) {
				isOver = true;
				GameObject bombEffect = ResoucesLoading.Instance.Instantiate (ResoucesLoading.OIL_BOMB);
				bombEffect.transform.position = ParaDropAaircraft.transform.position;
				bombEffect.transform.rotation = ParaDropAaircraft.transform.rotation;
				bombEffect.transform.localRotation = ParaDropAaircraft.transform.rotation;
				bombEffect.SetActive (true);

				ParaDropAaircraft.gameObject.SetActive (false);
				vp_GlobalEvent.Send (EventName.PUBG_PLANE_BOMB);
				// The explosion effect is handed back to ResoucesLoading after half a second, if
				// it still exists.
				TimerUtil.In (0.5f, delegate {
					if(bombEffect){
						ResoucesLoading.Instance.Remove(bombEffect.transform);
					}
				});
			}
		}
	}

	/// <summary>
	/// Shuffles both point lists and takes the first patrol point, the first focal point and the
	/// second patrol point as the route. With fewer than two patrol points or no focal point it
	/// logs and returns without starting a flight, though the aircraft has already been activated.
	/// </summary>
	public void Paradrop(){
		List<Vector3> listV3 = new List<Vector3> ();
		ParaDropAaircraft.gameObject.SetActive (true);
		m_PatrolPointlist = UIHelper.RandomSequence(m_PatrolPointlist,0);
		m_FocalPointlist = UIHelper.RandomSequence(m_FocalPointlist,0);
		if (m_PatrolPointlist.Count < 2) {
			TestInfoBoard.Log ("配置巡逻点数量不够");
			return;
		}
		if (m_FocalPointlist.Count < 1) {
			TestInfoBoard.Log ("配置战斗点数量不够");
			return;
		}
		listV3.Add (m_PatrolPointlist[0].transform.position);
		listV3.Add (m_FocalPointlist[0].transform.position);
		listV3.Add (m_PatrolPointlist[1].transform.position);

		ParaDropAaircraft.m_speed = 15;
		ParaDropAaircraft.Drop = Attack;
		ParaDropAaircraft.Over = Over;
		ParaDropAaircraft.GetMoving (listV3);
	}

	/// <summary>
	/// Chains flights: each finished route starts a new shuffled one unless isOver is set.
	/// </summary>
	void Over(){
		if (isOver == false) {
			Paradrop ();
		}
	}

	/// <summary>
	/// Pauses the aircraft, then with even odds targets a random enemy or the player. Both cases
	/// use 5000 to 7500 damage; only the damage type differs.
	/// </summary>
	void Attack(Vector3 pos){
		ParaDropAaircraft.m_isPause = true;
		Transform tf = ParaDropAaircraft.transform;
		netdir = tf.eulerAngles;
		if (UIHelper.RandomExecute (0.5f)) {
			target = UIHelper.Random(EnemyBornManager.Instance.GetPubgenEnemy()).transform;
			Item_damage_lower = 5000;
			Item_damage_upper = 7500;
			damagerType = DamageInfo.DamageType.SkillBuffDamage;
		} else {
			target = vp_GlobalEventReturn<PlayerData>.Send (EventName.GETPLAYERDATA).transform;
			Item_damage_lower = 5000;
			Item_damage_upper = 7500;
			damagerType = DamageInfo.DamageType.EnemyExplosion;
		}
		targetPos = target.position + Vector3.up * 1.5f;
		// LookAt only computes the aiming rotation. The old angles are restored at once, so
		// DORotate turns the plane smoothly over one second.
		tf.LookAt (targetPos);
		Vector3 nextdir = tf.eulerAngles;
		tf.eulerAngles = netdir;
		var tween = tf.DORotate (nextdir, 1);
		tween.OnComplete (OnStrComplete);
	}

	/// <summary>
	/// targetPos is computed again after the turn because the target may have moved. Both bombs
	/// share the same damage data and aim point.
	/// </summary>
	void OnStrComplete(){
		ParaDropAaircraft.transform.LookAt(targetPos);
		ItemUseData param = new ItemUseData ();
		param.Item_range = 5;
		param.Item_damage_lower = Item_damage_lower;
		param.Item_damage_upper = Item_damage_upper;
		param.AddFactor = 1;

		GameObject shellBomb = ResoucesLoading.Instance.Instantiate (ResoucesLoading.AVATAR_BOMB);
		shellBomb.transform.position = ParaDropAaircraft.m_firePoint1.transform.position;
		shellBomb.SetActive (true);
		targetPos = target.position + Vector3.up * 1.5f;
		vp_TargetEvent<DamageInfo.DamageType, ItemUseData,Vector3>.Send (shellBomb,
			EventName.CREATE_AVATARBOMB, 
			damagerType,
			param,
			targetPos,
			vp_TargetEventOptions.DontRequireReceiver);

		shellBomb = ResoucesLoading.Instance.Instantiate (ResoucesLoading.AVATAR_BOMB);
		shellBomb.transform.position = ParaDropAaircraft.m_firePoint2.transform.position;
		shellBomb.SetActive (true);
		vp_TargetEvent<DamageInfo.DamageType, ItemUseData,Vector3>.Send (shellBomb,
			EventName.CREATE_AVATARBOMB, 
			damagerType,
			param,
			targetPos,
			vp_TargetEventOptions.DontRequireReceiver);

		// Turns back to the pre-attack angles over 1.5 seconds, and only then unpauses the
		// aircraft so it continues its route.
		var tween = ParaDropAaircraft.transform.DOLocalRotate(netdir, 1.5f);
		tween.OnComplete (OnEndComplete);
	}

	void OnEndComplete(){
		ParaDropAaircraft.m_isPause = false;
	}

	/// <summary>
	/// Setting isOver stops Over from starting new flights and stops Damage from counting hits.
	/// </summary>
	public override void Uninitialize () {
		isOver = true;
		if (ParaDropAaircraft) {
			vp_TargetEvent<DamageInfo>.Unregister (ParaDropAaircraft.gameObject, EventName.DAMAGE, new System.Action<DamageInfo>(Damage));
		}
	}

	/// <summary>
	/// Turns the plate to the camera each frame, then rotates it half a turn about Y so its facing
	/// is reversed.
	/// </summary>
	public override void Update () {
		if (isStart && Camera.main && PlanePlate) {
			PlanePlate.transform.LookAt (Camera.main.transform.position);
			PlanePlate.transform.Rotate (r);	
		}
	}
}
