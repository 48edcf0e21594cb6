/*
 * Flashes a hit image on the left or right screen edge when SHOW_ZOMBIE_ATTACK fires, then fades
 * it out. Awake hides four child images and registers ShowEffect, and OnDestroy unregisters it.
 * ShowEffect picks the image by enemy type and side, and plays a sound for the two small zombie
 * types.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 僵尸攻击的特效
/// </summary>
public class ZombiAttackEffect : MonoBehaviour {

	public Sprite grenadeWarningImage;
	public Sprite rpgWarningImage;
	/// <summary>
	/// The four images must exist as children named leftImage, rightImage, leftImageBig and
	/// rightImageBig, or the Find lookups in Awake fail.
	/// </summary>
	UnityEngine.UI.Image m_image_left;
	UnityEngine.UI.Image m_image_right;
	UnityEngine.UI.Image m_image_leftBig;
	UnityEngine.UI.Image m_image_rightBig;
	float m_hitHideMaxTime = 2f; // 受击图片显示时间

	void Awake()
	{
		m_image_left = transform.Find("leftImage").GetComponent<UnityEngine.UI.Image>();
		// Alpha starts at 0 so no image shows until an attack; ShowImage later sets it back to 1.
		m_image_left.color = new Color (1, 1, 1, 0);
		m_image_right = transform.Find("rightImage").GetComponent<UnityEngine.UI.Image>();
		m_image_right.color = new Color (1, 1, 1, 0);
		m_image_leftBig = transform.Find("leftImageBig").GetComponent<UnityEngine.UI.Image>();
		m_image_leftBig.color = new Color (1, 1, 1, 0);
		m_image_rightBig = transform.Find("rightImageBig").GetComponent<UnityEngine.UI.Image>();
		m_image_rightBig.color = new Color (1, 1, 1, 0);
		vp_GlobalEvent<EnemyModel , int , bool>.Register (EventName.SHOW_ZOMBIE_ATTACK,ShowEffect);
	}

	void OnDestroy()
	{
		vp_GlobalEvent<EnemyModel , int , bool>.Unregister (EventName.SHOW_ZOMBIE_ATTACK,ShowEffect);
	}

    //在指定方向根据指定半径显示攻击的特效
	void ShowEffect(EnemyModel e , int p ,bool isPlayer = true)
	{
        UnityEngine.UI.Image i;
        //攻击小怪
		if(e.enemy_type == (int)GameDefine.EN_EnemyType.ZOMBIE_3 || e.enemy_type == (int)GameDefine.EN_EnemyType.ZOMBIE_2)
		{
			// Only a p of 1 selects the left side; any other value, such as 0 or 2, selects the
			// right side.
			if(p == 1)
			{
				if(e.enemy_type == (int)GameDefine.EN_EnemyType.ZOMBIE_2)
				{
					AudioMusicManager.PlayEffectByID("Zombie_Male_Attack01",e.Audio);
				}
				else if(e.enemy_type == (int)GameDefine.EN_EnemyType.ZOMBIE_3)
				{
					AudioMusicManager.PlayEffectByID("Zombie_Female_Attack01",e.Audio);
				}
				i = m_image_left;
			}
			else
			{
				if(e.enemy_type == (int)GameDefine.EN_EnemyType.ZOMBIE_2)
				{
					AudioMusicManager.PlayEffectByID("Zombie_Male_Attack02",e.Audio);
				}
				else if(e.enemy_type == (int)GameDefine.EN_EnemyType.ZOMBIE_3)
				{
					AudioMusicManager.PlayEffectByID("Zombie_Female_Attack02",e.Audio);
				}
				i = m_image_right;
			}
		}
		else //攻击大怪
		{
			// Any enemy type other than ZOMBIE_2 or ZOMBIE_3 uses the big images and plays no
			// sound here.
			if(p == 1)
			{
				i = m_image_leftBig;
			}
			else
			{
				i = m_image_rightBig;
			}
		}
		// When isPlayer is false the attack sound still plays, but no image is shown.
		if(isPlayer)
		{
			ShowImage (i);
		}
	}
    
    //显示该effect
	void ShowImage (UnityEngine.UI.Image m_image)
	{
		m_image.color = new Color (1, 1, 1, 1);
		// The fade runs from the full alpha just set down to 0 over m_hitHideMaxTime, which is two
		// seconds.
		DOTween.Sequence ().Append (m_image.DOFade (0, m_hitHideMaxTime));
	}
}
