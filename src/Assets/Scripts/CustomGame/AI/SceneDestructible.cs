/*
 * A scene object that takes hits through target events, loses health and hides itself at zero.
 * Awake gathers child renderers, subscribes its handlers and adds itself to ColliderCache, and
 * OnDestroy removes the same subscriptions. An MSG_INITSCENEOBJDATA message sets both maximum and
 * current health. Each DAMAGE event recomputes the hit, subtracts it, and at zero sends
 * MSG_DESTORYSCENEOBJ to this object before disabling its renderers and collider.
 */
using UnityEngine;
using LogSystem;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class SceneDestructible : MonoBehaviour {

	public Renderer[] m_renders;
	public float m_MaxHealth = 10;
	/// <summary>
	/// Stays at 10 until SetData copies m_MaxHealth in, whatever value the inspector gives
	/// m_MaxHealth.
	/// </summary>
	private float m_CurrentHealth = 10;
	
	void Awake() {
		// Gathered once here, so renderers added later are not hidden by Disappear.
		m_renders = transform.GetComponentsInChildren<Renderer>();

		RegisterAllMessage();
		ColliderCache.Instance.Add (this.gameObject, this.gameObject);
	}
	
	void RegisterAllMessage() {
		vp_TargetEvent<GameDefine.MessageType,object>.Register(this.gameObject,"TargetMessageType",EventMessageHandle);
		vp_GlobalEvent.Register(EventName.NEWLEVEL, ResetBlidage);
		vp_TargetEvent<DamageInfo>.Register(this.gameObject, EventName.DAMAGE, Damage);
	}
	
	void OnDestroy() {
		UnRegisterAllMessage();
	}
	
	void UnRegisterAllMessage() {
		vp_TargetEvent<GameDefine.MessageType,object>.Unregister(this.gameObject,"TargetMessageType",EventMessageHandle);
		vp_GlobalEvent.Unregister(EventName.NEWLEVEL, ResetBlidage);
		vp_TargetEvent<DamageInfo>.Unregister(this.gameObject, EventName.DAMAGE, Damage);
	}
	
	void Start() {
		if (!Init())
		{
			Logger.LogError("Init failed !");
			return;
		}
	}
	
	bool Init()
	{		
		return true;
	}
	
	void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
	{	
		switch(_msgType){
		case GameDefine.MessageType.MSG_INITSCENEOBJDATA:
			SetData(_arg);
			break;
		}
	}
	void SetData(object _arg){
		// The argument must be a boxed float, because an unboxing cast throws if, for example, a
		// boxed int is sent.
		m_MaxHealth = (float)_arg;
		m_CurrentHealth = m_MaxHealth;
	}
	void ResetBlidage(){
		
	}
	
	public virtual void Damage(DamageInfo damage)
	{
		// A dead object ignores further hits, so the destroy message is not sent again.
		if (m_CurrentHealth<=0)
		{
			return;
		}
		
		BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
		// GetDamage overwrites DamageF on the passed DamageInfo, so the sender's value is replaced
		// by the one computed here.
		GetDamage(damage, attackStu);
		
		if (damage.DamageF > 0)
		{
			m_CurrentHealth = Mathf.Max(m_CurrentHealth - damage.DamageF, 0);
		}
		if (m_CurrentHealth<=0)
		{	
			vp_TargetEvent<GameDefine.MessageType,object>.Send(gameObject,"TargetMessageType" , GameDefine.MessageType.MSG_DESTORYSCENEOBJ,"1", vp_TargetEventOptions.DontRequireReceiver);
			Die();
			return;
		}
	}
	
	private void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
	{
		float defence = 0;
		BattleUtil.Instance.GetAttackStu(damage, attackStu);
		// With defence 0, an attack of 20, weight 1 and crit 1.5 gives 30 plus an integer from 0
		// to 4. Any attack below 1 counts as 1.
		float value = Mathf.Max(attackStu.attack - defence, 1) * attackStu.attackWeight * attackStu.critDamage + UnityEngine.Random.Range(0, 5);
		damage.DamageF = value;
	}
	
	public virtual void Die()
	{
		// Skips objects already destroyed or inactive, and disabled components.
		if(!gameObject || !this.enabled || !gameObject.activeSelf){
			return;
		}
		Disappear(gameObject);
	}
	
	private void Disappear(GameObject o)
	{
		for (int i=0;i<m_renders.Length;i++)
		{
			m_renders[i].enabled = false;
		}
		// The object stays in the scene but can no longer be hit or seen.
		o.collider.enabled = false;		
	}
	
}
