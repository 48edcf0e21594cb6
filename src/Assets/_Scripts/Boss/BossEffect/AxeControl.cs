/*
 * Throws a boss axe along an arc to a target point, then applies area damage where it lands.
 * ThrowAxe starts two tweens together: the root moves linearly to the target while the first child
 * rises and falls. The end of the child's sequence calls DoHit, which deals damage, gives feedback
 * and releases the axe.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

class AxeControl : MonoBehaviour {
	float m_radius;
	float m_damage;
	Transform m_core;
	PlayerData m_playerData ;
	Vector3 m_target;

	float lobHeight = 2.0f;
	float lobTime = 5.0f;

	void Awake()
	{
		// Child 0 carries the vertical lob offset, so the object needs a child.
		m_core = gameObject.transform.GetChild (0);
	}

	public void ThrowAxe(Vector3 target, float radius, float damage, float time){
		m_radius = radius;
		m_damage = damage;
		// Each half of the arc takes time/2, so a time of 2 gives 1 second up and 1 second down.
		lobTime = time;
		m_target = target;
		AudioMusicManager.Play3DEffectByID("BOSS_dw_axe_fly", GetComponent<AudioSource>(), true);

		//子物体运动
		Sequence mySequence = DOTween.Sequence();
		//先向上
		mySequence.Append(m_core.DOBlendableMoveBy(new Vector3(0, lobHeight, 0), lobTime/2.0f ).SetEase(Ease.OutQuad));
		//再向下
		mySequence.Append(m_core.DOBlendableMoveBy(new Vector3(0, -lobHeight, 0), lobTime/2.0f ).SetEase(Ease.InCubic));
		// The hit fires when the child sequence ends. Both tweens last lobTime, so this matches
		// the moment the parent reaches the target.
		mySequence.OnComplete(CleanUp);

		//父物体运动
		transform.DOMove(target, lobTime).SetEase(Ease.Linear);

	}

	void CleanUp(){
		DoHit ();
	}

	void DoHit(){
		DamageInfo.DamageType damage = DamageInfo.DamageType.EnemyAxe;



		// PvE hits the robot-blocker layers; other modes hit only the Police layer.
		int mask = GlobalLevelData.Instance.IsPve() ? Layers.Mask.RobotBlockers :  1 << Layers.Police;
		DamageInfo info = new DamageInfo (this, damage, transform, m_damage);
		BattleUtil.AttackMulti (info, m_radius, mask);

		if (info.Hit != null) {

			vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 2, transform.position);

			m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
			
			AudioMusicManager.Play3DEffectByID ("BOSS_dw_blade-2", m_playerData.audio);

			if (GlobalLevelData.Instance.IsPve ()) { 
				// In PvE the UI axe effect plays once for each cover point within 2.5 of the
				// target that is owned by Player. It may therefore play several times or not at
				// all.
				List<CoversManager.CoverPointEntry> coversPoint = CoversManager.Instance.GetNearbyCover (m_target, 2.5f);

				for(int i = 0; i < coversPoint.Count; i++){
					List<string> Owners = coversPoint[i].GetOwners();
					if(Owners.Contains("Player"))
					{
						
						BattleUIManager.Instance.BossUIMgr.SetAxeEff();
					}
				
				};
			}
			else{
				BattleUIManager.Instance.BossUIMgr.SetAxeEff();
			}
		} 

		// Runs whether or not anything was hit.
		ResoucesLoading.Instance.Remove(transform);
	}
}
