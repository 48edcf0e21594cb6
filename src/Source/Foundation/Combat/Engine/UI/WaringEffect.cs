/*
 * Shows one warning image for four global alerts: grenade, RPG, zombie self-destruct and zombie
 * raid. Each handler swaps in its sprite, resizes the image, makes it fully opaque and fades it
 * out over 5, 5, 8 or 4 seconds. The grenade alert also schedules a delayed call that starts the
 * tutorial guide.
 */
using UnityEngine;
using DG.Tweening;

public class WaringEffect : MonoBehaviour {

	public Sprite grenadeWarningImage;
	public Sprite rpgWarningImage;
	public Sprite zombieBombWaring;
	public Sprite zombieHandWaring;
	UnityEngine.UI.Image m_image;
	/// <summary>
	/// Each handler sets this just before its fade, so it holds the duration of the last warning
	/// shown.
	/// </summary>
	float m_hitHideMaxTime; // 受击图片显示时间

	void Awake()
	{
		// These registrations are paired with the unregistrations in OnDestroy, so no handler
		// stays on the global events once this object is destroyed.
		vp_GlobalEvent.Register (EventName.GRENDALERT, showGrenadeWarningEffect);
		vp_GlobalEvent.Register (EventName.RPGALERT, showRPGWarningEffect);
		vp_GlobalEvent.Register (EventName.ZOMBIEBOME,ShowZombieBombWarning);
		vp_GlobalEvent.Register (EventName.ZOMBIEHAND,ShowZombieHandWarning);
		m_image = GetComponent<UnityEngine.UI.Image> ();
	}

	void OnDestroy()
	{
		vp_GlobalEvent.Unregister(EventName.GRENDALERT, showGrenadeWarningEffect);
		vp_GlobalEvent.Unregister(EventName.RPGALERT, showRPGWarningEffect);
		vp_GlobalEvent.Unregister (EventName.ZOMBIEBOME,ShowZombieBombWarning);
		vp_GlobalEvent.Unregister (EventName.ZOMBIEHAND,ShowZombieHandWarning);
	}
	
	void showGrenadeWarningEffect(){
		//延迟一帧避免被动新手引导卡住（手雷飞出了之后出的）
		TimerUtil.In (1, delayShowGrenadeWarning);

		m_image.sprite = grenadeWarningImage;
		// SetNativeSize resizes the image rect so that each sprite shows at its own pixel size.
		m_image.SetNativeSize ();
		m_image.color = new Color (1, 1, 1, 1);
		m_hitHideMaxTime = 5f;
		DOTween.Sequence ().Append (m_image.DOFade (0, m_hitHideMaxTime));
	}

	void showRPGWarningEffect(){
		m_image.sprite = rpgWarningImage;
		m_image.SetNativeSize ();
		m_image.color = new Color (1, 1, 1, 1);
		m_hitHideMaxTime = 5f;
		DOTween.Sequence ().Append (m_image.DOFade (0, m_hitHideMaxTime));
	}

	//僵尸自爆赋予玩家的提示
	void ShowZombieBombWarning()
	{
		m_image.sprite = zombieBombWaring;
		m_image.SetNativeSize ();
		m_image.color = new Color (1, 1, 1, 1);
		m_hitHideMaxTime = 8f;
		// DORestart rewinds and replays the tweens already targeting this image before the new
		// fade is added.
		m_image.DORestart (true);
		m_image.DOFade (0, m_hitHideMaxTime);
	}

	//僵尸突袭赋予的提示
	void ShowZombieHandWarning()
	{
		m_image.sprite = zombieHandWaring;
		m_image.SetNativeSize ();
		m_image.color = new Color (1, 1, 1, 1);
		m_hitHideMaxTime = 4f;
		m_image.DORestart (true);
		m_image.DOFade (0, m_hitHideMaxTime);
	}

	void delayShowGrenadeWarning()
	{
		//触发一次新手引导
		vp_GlobalEvent<int>.Send("GUIDE_START", 12);
		// The guide value 12 is always sent; 54 is sent only when GuideManager reports isCanMove.
		if (GuideManager.Instance().isCanMove()){
			vp_GlobalEvent<int>.Send("GUIDE_START", 54);
		}
	}
}
