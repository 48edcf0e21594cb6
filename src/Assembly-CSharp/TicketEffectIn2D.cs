/*
 * Plays the 2D pickup effect for a collected drop. SetData is reached through a per-object event
 * and stores the count. Init plays a landing sound, restarts the child animation and tweens the
 * object to the collect panel over 0.5 seconds. When the tween completes, the stored count is
 * broadcast globally and the object goes back to the resource loader, so SetData must arrive first
 * or 0 is sent.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class TicketEffectIn2D : MonoBehaviour {
	private int m_num = 0;
	
	void Awake()
	{
		vp_TargetEvent<int>.Register(gameObject, EventName.SETCOLLECTDATA, SetData);
	}
	
	void OnDestroy()
	{
		vp_TargetEvent<int>.Unregister(gameObject, EventName.SETCOLLECTDATA, SetData);
	}
	
	public void Init()
	{
		float m_dice = Random.Range(0f, 100f);

		// The roll is a float from 0 to 100, so each clip has about even odds; a roll of 37.2
		// picks the _02 clip.
		if( m_dice < 50 )
		{
			AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_02", audio, 0, false, false);
		}
		else
		{
			AudioMusicManager.PlayEffectByID("Gold_Fall_Ground_01", audio, 0, false, false);
		}

		if( transform.Find("ef_Gold_collect") )
		{
			Animation anim = transform.Find("ef_Gold_collect").GetComponent<Animation>();
			if( anim )
			{
				anim.Stop();
				anim.Play();
			}
		}

		CllectAction();
	}
	
	void SetData( int _num)
	{
		m_num = _num;
	}
	
	private void CllectAction()
	{
		DG.Tweening.Sequence seq = DOTween.Sequence();
        seq.Append(transform.DOMove(BattleUIManager.Instance.GetCollectPanelPosition(), 0.5f));
		seq.OnComplete (RemoveSelf);

	}

	private void RemoveSelf()
	{
		vp_GlobalEvent<ObscuredInt>.Send(EventName.COLLECTDROPITEM, m_num);
		ResoucesLoading.Instance.Remove( gameObject.transform );
	}
}
