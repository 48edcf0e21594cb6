/*
 * Sets up a breakable scene object from the scene_item table row keyed by SceneObjID. Awake
 * registers EventMessageHandle for TargetMessageType messages on its own GameObject, and OnDestroy
 * removes it. On Start the object computes its max HP and sends it to the same GameObject as
 * MSG_INITSCENEOBJDATA. When MSG_DESTORYSCENEOBJ later arrives with a non-empty argument, it
 * spawns the row's effect, plays its audio and grants the rewards in ShowRewoard.
 */
using UnityEngine;
using LogSystem;
using CodeStage.AntiCheat.ObscuredTypes;
using static ItemUseData;

public class SceneObjConfig : MonoBehaviour {

	public int SceneObjID;
	public int BuffID;
	private float m_MaxHP = 0;
	
	void Awake() {
		RegisterAllMessage();
	}
	
	void RegisterAllMessage() {
		vp_TargetEvent<GameDefine.MessageType,object>.Register(this.gameObject,"TargetMessageType",EventMessageHandle);
	}
	
	void OnDestroy() {
		UnRegisterAllMessage();
	}
	
	void UnRegisterAllMessage() {
		vp_TargetEvent<GameDefine.MessageType,object>.Unregister(this.gameObject,"TargetMessageType",EventMessageHandle);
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
		// Example: life 50, levelNum 3 and coefficient 1.2 give 50 * 3 * 1.2 = 180. The cast to
		// int truncates a fractional level number before it multiplies.
		m_MaxHP = scene_item.Instance().getFloatById(SceneObjID.ToString(), "life");
		m_MaxHP = m_MaxHP * (int)GlobalLevelData.Instance.levelNum * scene_item.Instance().getFloatById(SceneObjID.ToString(), "coefficient");
		// Only a negative result falls back to 10. A result of 0 passes through unchanged.
		if (m_MaxHP < 0)
		{
			m_MaxHP = 10;
		}
		// The message goes to this object's own receivers, which take m_MaxHP as their starting
		// HP. DontRequireReceiver lets the send go ahead when nothing is listening.
		vp_TargetEvent<GameDefine.MessageType,object>.Send(gameObject,"TargetMessageType" , GameDefine.MessageType.MSG_INITSCENEOBJDATA, m_MaxHP, vp_TargetEventOptions.DontRequireReceiver);
		return true;
	}
	
	void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
	{
		switch(_msgType){
		case GameDefine.MessageType.MSG_DESTORYSCENEOBJ:
		{
			// A null or empty argument ignores the destroy message, so no effect, sound or reward
			// is produced.
			if(_arg == null|| _arg.Equals(string.Empty))
			{
				return;
			}
			string effectpath = scene_item.Instance().getById(SceneObjID.ToString(), "effect");
			GameObject effectpre = Resources.Load("effect/" + effectpath) as GameObject;
			GameObject effect = Instantiate(effectpre, transform.position, transform.rotation) as GameObject;
			AudioMusicManager.PlayEffectByID(scene_item.Instance().getById(SceneObjID.ToString(), "audio"));
			ShowRewoard();
			// The spawned effect instance is removed after half a second whether or not it has
			// finished playing.
			Destroy(effect, 0.5f);
		}
			break;
		}
	}
	/// <summary>
	/// Pays the row's gold first, then applies the BuffID outcome. An ID of 0 or below skips both.
	/// </summary>
	private void ShowRewoard(){
		if(SceneObjID <= 0){
			return;
		}
		int gold = scene_item.Instance().getIntById(SceneObjID.ToString(), "gold");
		// A positive gold value fires the gold effect event, updates the player's money and the
		// battle UI by the same amount, and shows a 3D tip slightly above the object.
		if(gold > 0)
		{
			vp_TargetEvent<int>.Send(this.gameObject, EventName.GOLDEFFECTCREATE, gold, vp_TargetEventOptions.DontRequireReceiver);	
			PlayerDataManager.GetInstance().MoneyChange(gold);
			BattleUIManager.Instance.GoldChange(gold);
			GameObject tip3d = Resources.Load("battleui/ShowTips3D") as GameObject;
			GameObject tipobj = GameObject.Instantiate(tip3d, transform.position + transform.up*0.5f, transform.rotation) as GameObject;
			ShowTips3D.TipsInfo info = new ShowTips3D.TipsInfo();
			info.textinfo = "金币 * " + gold;
			vp_TargetEvent<GameDefine.MessageType,object>.Send(tipobj.gameObject,"TargetMessageType" , GameDefine.MessageType.MSG_SHOWTIPS3D, info, vp_TargetEventOptions.DontRequireReceiver);
		}
		
		// Any positive BuffID also raises the global E_ChangeWeapon role effect before the
		// specific case runs.
		if(BuffID > 0)
		{
			vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_ChangeWeapon);
		}
		switch(BuffID)
		{
		case 601:
			vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_UNLIMITBULLE ,string.Empty);
			break;
		case 604:
		{
			GameObject effectpre = Resources.Load("effect/ef_quanpingbaozha") as GameObject;
			GameObject effect = Instantiate(effectpre, transform.position, transform.rotation) as GameObject;
			DamageInfo.DamageType type = DamageInfo.DamageType.OilExplosion;
			// Damage values of 1000000 with range 100 are passed with the explosion event. The
			// receiver of EXPLOSION_CREATE on the effect object decides what they hit.
			ItemUseData data = new ItemUseData();
			data.Item_type = ItemType.QuanPingYinBao;
			data.Item_range = 100;
			data.Item_damage_lower = 1000000f;
			data.Item_damage_upper = 1000000f;
			vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(effect.gameObject, EventName.EXPLOSION_CREATE, type,data, vp_TargetEventOptions.DontRequireReceiver);
			Destroy(effect, 0.5f);
		}
			break;
		}
	}

}
