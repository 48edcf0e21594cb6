/*
 * Handles a breakable random box. It takes hits through the DAMAGE target event, and once its 60
 * HP reach 0 it hides itself, records whether an enemy or a player/partner broke it and shows a
 * buff message. Awake rolls one of six outcomes into m_ChoseMessage. After the break, Update runs
 * that outcome every frame, fills team id lists once and broadcasts global healing, defence,
 * attack, toxic or cover events for a limited time. The flags OnceSpikeBool and
 * OnceSpikeMessageBool serve several outcomes, which works because each instance follows a single
 * outcome.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

using LogSystem;
using Ionic.Zip;

public class BoxDamage : MonoBehaviour{
	
	/// <summary>
	/// The serialized value is replaced by 60 in Start.
	/// </summary>
	[SerializeField]
	private float m_maxHp;
	[SerializeField]
	private float m_currentHp;

	private GameObject m_boomEffect;	// boom效果
	private AudioSource m_audio;
	private char m_attackId;
	private bool m_BoxHp = true;
	private  string m_DamageSource;
	/// <summary>
	/// Becomes true when the box breaks. Until then Update does nothing.
	/// </summary>
	private bool m_startSendbool;
	/// <summary>
	/// The default of 6 is replaced by a random roll in Awake.
	/// </summary>
	private int m_ChoseMessage = 6;
	/// <summary>
	/// Seconds since the outcome started, advanced by every Update case. m_time2 advances only in
	/// cases 4 and 5 and controls when RandomSTEffect hides its spawned objects.
	/// </summary>
	private float m_time;
	private float m_time2;
	/// <summary>
	/// Ensures m_IdList is filled only once. Without it, the team ids would be appended again every
	/// frame.
	/// </summary>
	private bool m_AddArraybool = true;
	private bool m_AddArrayEffectbool = true;
	private DamageInfo m_damage;
	/// <summary>
	/// Filled once by RandomBoxEnemy or RandomboxPlayer, then sent unchanged each frame while the
	/// outcome's time window lasts.
	/// </summary>
	public List<string> m_IdList = new List<string>();
	public List<string> m_EffectIdList = new List<string> ();
	private bool m_RandomDeadBool;				
	public GameObject GroundspikePrefab;
	public GameObject ToxicPrefab;
	private GameObject Groundspike;
	private bool OnceSpikeBool = true;					//生成地刺的一次性判断
	private bool OnceSpikeMessageBool = true; 			//发送信息的一次性判断
	/// <summary>
	/// Holds the hazard instances spawned by RandomSTEffect so they can be deactivated together
	/// later.
	/// </summary>
	List<Object> GroundspikeCom = new List<Object> ();
	private string content ;
	char[] m_idArray;

	public bool BoxHp { get { return m_BoxHp; } set { m_BoxHp = value; } }

	private static BoxDamage internals;
	public static BoxDamage Internals
	{
		get
		{
			if (ReferenceEquals(internals, null))
			{
				internals = new BoxDamage();
			}
			return internals;
		}
		set { internals = value; }
	}

	public float MaxHp
	{
		get { return m_maxHp; }
		set { m_maxHp = value; }
	}

	public float CurrentHp
	{
		get { return m_currentHp; }
		set { m_currentHp = value; }
	}

	public char m_AttackId {
		get { return m_attackId; } 
		set { m_attackId = value; }
	}

	void Awake() {
		vp_GlobalEvent<string>.Register(EventName.RANDOM_SPIKE_BLOOD,GroundspikeWay);
		vp_TargetEvent<DamageInfo>.Register(this.gameObject, EventName.DAMAGE, Damage);
		m_audio = GetComponentInParent<AudioSource>();
		ColliderCache.Instance.Add (this.gameObject, this.gameObject);
		m_time = 0f;
		m_time2 = 0f;
		// The int overload excludes the upper bound, so the roll is 1 to 6, one value for each
		// switch case in Damage and Update.
		m_ChoseMessage = UnityEngine.Random.Range (1,7);
	}
	
	void Start() {
		// HP is fixed here regardless of inspector values, so the box starts at 60/60.
		m_maxHp = 60f;
		m_currentHp = m_maxHp;
		// This child must exist under the box. It is the burst effect activated when the box
		// breaks.
		m_boomEffect = this.gameObject.transform.Find ("ef_yanti_posui").gameObject;
		vp_GlobalEvent.Send (EventName.RANDOM_RESET_TIME);
		// Hides the skill text three seconds after the box appears.
		TimerUtil.In(3f, () => {
			vp_GlobalEvent<ObscuredBool, ObscuredString>.Send(EventName.SHOW_DRONE_SKILL_TEXT, false, string.Empty);
		});
	}
	
	public virtual void Damage(DamageInfo damage)
	{
		// Once broken, further hits return here, so the break logic and message run only once.
		if (m_currentHp<=0)
		{
			return;
		}
		Transform attackTransform = damage.AttackItem;
		vp_TargetEvent<DamageInfo>.Send(attackTransform, EventName.SHOW_BULLETEFFECT, damage, vp_TargetEventOptions.DontRequireReceiver);
		BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
		// GetDamage overwrites damage.DamageF, so the incoming amount is replaced by the locally
		// computed one before it is applied.
		GetDamage(damage, attackStu);
		
		if (damage.DamageF > 0)
		{
			// HP is clamped at 0. Example: 10 HP minus a 32 hit gives 0, not -22.
			m_currentHp = Mathf.Max(m_currentHp - damage.DamageF, 0);
		}
			if (m_currentHp<=0)
		{
			m_damage = damage;
			SaveManager.Instance.SetBoxHp(false);
			AudioMusicManager.Play3DEffectByID("fight_stone_broken", m_audio, false);
			m_boomEffect.SetActive(true);
			m_boomEffect.GetComponent<ParticleSystem>().Play();
			// Only the collider and renderer are disabled. The component stays alive so Update can
			// keep running the chosen outcome.
			Disappear(this.gameObject);
			string attackSource = damage.AttackSource.ToString();
			if(DamageInfo.IsEnemy(damage.AttackSource)){
				Debug.Log("Is Enemy");
				m_DamageSource = "Enemy";
				m_startSendbool = true;						
			}
			// PVP partners count as "Player". If a source matches both checks, this later
			// assignment wins.
			if(DamageInfo.IsPlayer(damage.AttackSource)||DamageInfo.IsPvpPartner(damage.AttackSource)){
				Debug.Log("Is Player");
				m_DamageSource = "Player";
			}	
			// Outcomes 1 to 3 name the breaker's side as the one receiving the buff. Outcomes 4 to
			// 6 name the opposite side, because those effects hit the breaker's opponents.
			switch(m_ChoseMessage){
			case 1:
				m_startSendbool = true;

				if(m_DamageSource.Equals("Player")){
					content = "己方";
				}else{
					content = "敌方";
				}
				content += "获得回血Buff";
				break;
			case 2:
				m_startSendbool = true;

				if(m_DamageSource.Equals("Player")){
					content = "己方";
				}else{
					content = "敌方";
				}
				content += "获得防御Buff";
				break;
			case 3:
				m_startSendbool = true;

				if(m_DamageSource.Equals("Player")){
					content = "己方";
				}else{
					content = "敌方";
				}
				content += "获得攻击Buff";
				break;
			case 4:
				m_startSendbool = true;

				if(m_DamageSource.Equals("Player")){
					content = "敌方";
				}else{
					content = "己方";
				}
				content += "受到毒雾攻击";
				break;
			case 5:

				m_startSendbool = true;

				if(m_DamageSource.Equals("Player")){
					content = "敌方";
				}else{
					content = "己方";
				}
				content += "受到地刺攻击";
				break;
			case 6:
				m_startSendbool = true;

				if(m_DamageSource.Equals("Player")){
					content = "敌方";
				}else{
					content = "己方";
				}
				content += "全部掩体毁灭";
				break;
			}			 
			// Shows the outcome text, and the timer below clears it after three seconds.
			vp_GlobalEvent<ObscuredBool, ObscuredString>.Send(EventName.SHOW_DRONE_SKILL_TEXT, true, content);
			TimerUtil.In(3f, () => {
				vp_GlobalEvent<ObscuredBool, ObscuredString>.Send(EventName.SHOW_DRONE_SKILL_TEXT, false, string.Empty);
			});
		}
		else
		{
			// A hit that does not break the box schedules HitVoice for 0.25 s later.
			TimerUtil.In(0.25f, HitVoice);
		}
	}
	
	private void GroundspikeWay(string _DamageSource){

	}

	void Update() {
		if(m_startSendbool){
			switch(m_ChoseMessage){	
			// Healing goes to the breaker's own team ids for 21 s. The local role receives it too
			// when the player side broke the box.
			case 1:
				m_time += Time.deltaTime;
				RandomBoxEnemy ();
				if (m_time <= 21f) {
					vp_GlobalEvent<List<string>>.Send (EventName.RANDOM_HEALING, m_IdList);
					if(m_DamageSource.Equals("Player")){
						vp_GlobalEvent.Send (EventName.RANDOM_HEALING_ROLE);
					}
				}
				break;
			// Same as healing but defence, with a 25 s window.
			case 2:
				m_time += Time.deltaTime;
				RandomBoxEnemy ();
				if (m_time <= 25f) {
					vp_GlobalEvent<List<string>>.Send (EventName.RANDOM_DEFENCE, m_IdList);
					if(m_DamageSource.Equals("Player")){
						vp_GlobalEvent.Send (EventName.RANDOM_DEFENCE_ROLE);
					}
				}
				break;
			// RandomboxPlayer puts the opponents in m_IdList, and RandomboxEffect puts the
			// breaker's team in m_EffectIdList. Both lists are broadcast for 25 s, and a role
			// event is chosen by which side broke the box.
			case 3:
				m_time += Time.deltaTime;
				RandomboxPlayer ();
				RandomboxEffect ();
				if (m_time < 25f) {
					vp_GlobalEvent<List<string>>.Send (EventName.RANDOM_EFFECT_ATTACK, m_EffectIdList);
					vp_GlobalEvent<List<string>>.Send (EventName.RANDOM_ATTACK, m_IdList);
					if(m_DamageSource.Equals("Player")){
						vp_GlobalEvent.Send (EventName.RANDOM_EFFECT_ATTACK_ROLE);
					}
					if(m_DamageSource.Equals("Enemy")){
						vp_GlobalEvent.Send (EventName.RANDOM_ATTACK_ROLE);
					}
				}
				break;
			// Toxic damage targets the opponents' ids for 21 s. The local role is included when an
			// enemy broke the box. RandomSTEffect then spawns the toxic prefabs and hides them
			// after 20 s.
			case 4:
				m_time += Time.deltaTime;
				m_time2 += Time.deltaTime;
				RandomboxPlayer ();
				if (m_time < 21f) {
					vp_GlobalEvent<List<string>>.Send (EventName.RANDOM_TOXIC, m_IdList);
					if(m_DamageSource.Equals("Enemy")){
						vp_GlobalEvent.Send (EventName.RANDOM_TOXIC_ROLE);
					}
				}
				RandomSTEffect (ToxicPrefab,EventName.RANDOM_TOXIC_DIP);
				break;
			// Sends the same toxic events as case 4 but spawns the ground spike prefab instead.
			case 5:
				m_time += Time.deltaTime;
				m_time2 += Time.deltaTime;
				RandomboxPlayer ();
				if (m_time < 21f) {
					vp_GlobalEvent<List<string>>.Send (EventName.RANDOM_TOXIC, m_IdList);
					if(m_DamageSource.Equals("Enemy")){
						vp_GlobalEvent.Send (EventName.RANDOM_TOXIC_ROLE);
					}
				}
				RandomSTEffect (GroundspikePrefab,EventName.RANDOM_SPIKE_DIP);
				break;
			// Sends the cover-damage event once with the breaker's side. After 20 s the
			// OnceSpikeBool flag is cleared.
			case 6:
				m_time += Time.deltaTime;
				if(OnceSpikeMessageBool){
					vp_GlobalEvent<string,bool>.Send (EventName.RANDOM_BLINDAGE_DAMAGE,m_DamageSource,false);
					OnceSpikeMessageBool = false;
				}
				if(m_time >= 20f && OnceSpikeBool){
					OnceSpikeBool = false;
				}	
				break;
			}

		}
	}
	void RandomboxDead(){
		m_RandomDeadBool = true;
	}

	/// <summary>
	/// Collects the breaker's own team. Example: with source "Enemy", the ids of
	/// PvpTeamDic[EnemyTeam] are added.
	/// </summary>
	void RandomBoxEnemy(){
		if (m_AddArraybool) {

			if(m_DamageSource.Equals("Enemy")){
				foreach(var data in PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam])
				{
					m_IdList.Add (data.m_id.ToString());
				}
			}else if(m_DamageSource.Equals("Player")){
				foreach(var data in PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam])
				{
					m_IdList.Add (data.m_id.ToString());
				}
			}
			m_AddArraybool = false;
		}
	}
	/// <summary>
	/// Spawns one prefab at each of four cover centers of the breaker's opponents: enemy covers
	/// when the player broke the box, player covers when an enemy did. After m_time2 reaches 20 s,
	/// every spawned object that still exists is deactivated, once.
	/// </summary>
	private void RandomSTEffect (GameObject _Prefab,string _EventName){
		if(m_DamageSource.Equals("Player")){
			if (OnceSpikeBool) {
				OnceSpikeBool = false;
				for (int i = 0; i < 4; i++) {
					Vector3 point = CoversManager.Instance.GetCoverCenterPointByIndex (i, EnemyModel.E_TEAM.Enemy);
					Vector3 Groundpoint = new Vector3 (point.x -0.5f, point.y, point.z);
					Quaternion rotation = CoversManager.Instance.GetCoverCenterRotationByIndex (i, EnemyModel.E_TEAM.Enemy);
					Object obj = GameObject.Instantiate (_Prefab, point, rotation);
					GroundspikeCom.Add (obj);
				}		
			}			
			if(m_time2 >= 20f && OnceSpikeMessageBool){
				OnceSpikeMessageBool = false;
				for(int i = 0; i < GroundspikeCom.Count ; i++){
					// The Unity object bool check skips entries whose objects have already been
					// destroyed.
					if(GroundspikeCom[i]){
						(GroundspikeCom[i] as GameObject).SetActive(false);
					}
				}

			}
		}else if(m_DamageSource.Equals("Enemy")){
			if (OnceSpikeBool) {
				OnceSpikeBool = false;
				for (int i = 0; i < 4; i++) {
					Vector3 point = CoversManager.Instance.GetCoverCenterPointByIndex (i, EnemyModel.E_TEAM.Player);
					Vector3 Groundpoint = new Vector3 (point.x +0.5f, point.y, point.z);
					Quaternion rotation = CoversManager.Instance.GetCoverCenterRotationByIndex (i, EnemyModel.E_TEAM.Player);
					Object obj = GameObject.Instantiate (_Prefab, point, rotation);
					GroundspikeCom.Add (obj);
				}		
			}			
			if(m_time2 >= 20f && OnceSpikeMessageBool){
				OnceSpikeMessageBool = false;
				for(int i = 0; i < GroundspikeCom.Count ; i++){
					if(GroundspikeCom[i]){
						(GroundspikeCom[i] as GameObject).SetActive(false);
					}
				}
				
			}
		}

	}
	/// <summary>
	/// Collects the opposing team. Example: with source "Enemy", the ids of PvpTeamDic[PlayerTeam]
	/// are added.
	/// </summary>
	void RandomboxPlayer(){
		if (m_AddArraybool) {
			
			if(m_DamageSource.Equals("Enemy")){
				foreach(var data in PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam])
				{
					m_IdList.Add (data.m_id.ToString());
				}
			}else if(m_DamageSource.Equals("Player")){
				foreach(var data in PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam])
				{
					m_IdList.Add (data.m_id.ToString());
				}
			}
			m_AddArraybool = false;
		}
	}
	/// <summary>
	/// Collects the breaker's own team into the effect list. It is gated by its own flag so it can
	/// run alongside RandomboxPlayer in case 3.
	/// </summary>
	void RandomboxEffect(){
		if (m_AddArrayEffectbool) {
			
			if(m_DamageSource.Equals("Enemy")){
				foreach(var data in PvpManager.PvpTeamDic[PvpManager.PVP_Team.EnemyTeam])
				{
					m_EffectIdList.Add (data.m_id.ToString());
				}
			}else if(m_DamageSource.Equals("Player")){
				foreach(var data in PvpManager.PvpTeamDic[PvpManager.PVP_Team.PlayerTeam])
				{
					m_EffectIdList.Add (data.m_id.ToString());
				}
			}
			m_AddArrayEffectbool = false;
		}	
	}
	/// <summary>
	/// Defence is fixed at 0, so the raw attack is floored at 1, scaled by weight and crit, then
	/// given 0 to 4 extra. Example: attack 20, weight 1, crit 1.5 gives 30 to 34, so two hits break
	/// the 60 HP box.
	/// </summary>
	private void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
	{
		float defence = 0;
		BattleUtil.Instance.GetAttackStu(damage, attackStu);
		float value = Mathf.Max(attackStu.attack - defence, 1) * attackStu.attackWeight * attackStu.critDamage + UnityEngine.Random.Range(0, 5);
		damage.DamageF = value;
	}

	private void HitVoice()
	{
	}

	/// <summary>
	/// Requires a BoxCollider and a MeshRenderer on the given object.
	/// </summary>
	private void Disappear(GameObject o)
	{
		o.GetComponent<BoxCollider>().enabled = false;
		o.GetComponent<MeshRenderer>().enabled = false;
	}

	/// <summary>
	/// Removes both handlers registered in Awake.
	/// </summary>
	void OnDestroy() {
		vp_TargetEvent<DamageInfo>.Unregister(this.gameObject, EventName.DAMAGE, Damage);
		vp_GlobalEvent<string>.Unregister(EventName.RANDOM_SPIKE_BLOOD,GroundspikeWay);
	}
}
