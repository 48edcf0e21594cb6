/*
 * Shows a flashing arrow image on the left or right edge of the screen when active enemies are
 * outside the main camera's view on that side. LateUpdate runs the check at most once every 0.1 s:
 * GetLeftRight projects each enemy to screen space and counts off-left and off-right enemies, plus
 * how many of each have enemy_type 7. Each side with at least one enemy gets a sprite
 * (tipSprites[1] if any counted enemy has type 7, otherwise tipSprites[0]) and a fade step. A side
 * with no enemies is hidden by setting alpha to 0. The two fade methods share m_isShow and
 * updateTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyLevelTips : MonoBehaviour
{
	/// <summary>
	/// Next Time.time at which LateUpdate may run its check; Start seeds it so the first check runs
	/// right away.
	/// </summary>
	private float m_time = 0.0f;
	private Image m_leftTipsSprite;
	private Image m_rightTipsSprite;
	/// <summary>
	/// Fade direction: true while fading in, false while fading out. Both sides read and write this
	/// one field.
	/// </summary>
	private bool m_isShow;
	/// <summary>
	/// Seconds into the current fade; reset to 0 whenever alpha reaches exactly 0 or 1.
	/// </summary>
	private float updateTime;
	/// <summary>
	/// Duration of one full fade. With 0.02 s frames, one fade step moves alpha by 0.02 / 0.1 =
	/// 0.2.
	/// </summary>
	private float m_flashTime = 0.1f;

	public Sprite[] tipSprites;

	void Start()
	{
		m_time = Time.time;
		m_leftTipsSprite = GameObject.Find("enemyTipsLeft").GetComponent<Image>();
		m_rightTipsSprite = GameObject.Find("enemyTipsRight").GetComponent<Image>();
	}

	/// <summary>
	/// Picks tipSprites[1] when at least one off-screen enemy on the left has type 7, otherwise
	/// tipSprites[0].
	/// </summary>
	void ChangeLeftSprite(int bustCount)
	{
		if (bustCount > 0)
		{
			if (tipSprites.Length > 0)
				m_leftTipsSprite.sprite = tipSprites[1];
		}
		else
		{
			if (tipSprites.Length > 0)
				m_leftTipsSprite.sprite = tipSprites[0];
		}
	}

	void ChangeRightSprite(int bustCount)
	{
		if (bustCount > 0)
		{
			if (tipSprites.Length > 0)
				m_rightTipsSprite.sprite = tipSprites[1];
		}
		else
		{
			if (tipSprites.Length > 0)
				m_rightTipsSprite.sprite = tipSprites[0];
		}
	}

	void LateUpdate()
	{
		if (Time.time < m_time)
			return;
		// Limits the enemy scan and the fade steps to one run every 0.1 s, not one per frame.
		m_time = Time.time + 0.1f;

		int[] leftRight = GetLeftRight();

		if (leftRight[0] > 0)
		{
			// leftRight[2] is the type-7 count among the left enemies, so it selects the sprite
			// for this side.
			ChangeLeftSprite(leftRight[2]);
			showLeftTipsEffect();
		}
		else
			m_leftTipsSprite.color = new Color(1, 1, 1, 0);
		if (leftRight[1] > 0)
		{
			ChangeRightSprite(leftRight[3]);
			showRightTipsEffect();
		}
		else
			m_rightTipsSprite.color = new Color(1, 1, 1, 0);
	}

	/// <summary>
	/// Gets the left/right.
	/// </summary>
	/// <returns>The left/right.</returns>
	/// int[0]:left; int[1]:right; int[2]:left bust; int[3]:right bust
	int[] GetLeftRight()
	{
		// Indexes: 0 = off-left count, 1 = off-right count, 2 = left type-7 count, 3 = right
		// type-7 count.
		int[] count = new int[4];
		System.Collections.Generic.List<Transform> enemys = EnemyBornManager.Instance.GetActiveEnemys();
		for(int index = 0; index < enemys.Count; ++index)
		{
			Transform obj = enemys[index];
			int enemy_type = obj.GetComponent<EnemyModel>().enemy_type;
			if(IsLeft(obj))
			{ 
				count[0] += 1;
				if (enemy_type == 7)
				{
					count[2] += 1;
				}
			}
				
			if(IsRight(obj))
			{ 
				count[1] += 1;
				if(enemy_type == 7)
				{
					count[3] += 1;
				}
			}
		}

		return count;
	}


	bool IsLeft(Transform enemyModel)
	{
		// WorldToScreenPoint returns pixel coordinates, so x < 0 means the enemy is past the left
		// edge of the screen.
		Vector3 pos = Camera.main.WorldToScreenPoint(enemyModel.transform.position);
		if (pos.x < 0)
		{
			return true;
		}
		return false;
	}

	bool IsRight(Transform enemyModel)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(enemyModel.transform.position);
		// Only x past Screen.width counts. An enemy exactly on the edge, or inside the screen, is
		// on neither side.
		if (pos.x > Screen.width)
		{
			return true;
		}
		return false;
	}
	bool CheckEnemyType(EnemyModel.E_ENEMY_TYPE eType)
	{
		if (eType == EnemyModel.E_ENEMY_TYPE.PEOPLE ||
			eType == EnemyModel.E_ENEMY_TYPE.FLEEPEOPLE ||
			eType == EnemyModel.E_ENEMY_TYPE.SURRENDERPEOPLE)
		{
			return true;
		}
		return false;
	}

	void showLeftTipsEffect()
	{
		Color leftColor = m_leftTipsSprite.color;
		// At full alpha the fade reverses to fade out, and at zero it reverses to fade in. Alpha
		// between the two keeps the current direction.
		if (leftColor.a == 1)
		{
			m_isShow = false;
			updateTime = 0.0f;
		}
		else if (m_leftTipsSprite.color.a == 0)
		{
			m_isShow = true;
			updateTime = 0.0f;
		}
		if (m_isShow == false)
		{
			updateTime += Time.deltaTime;
			// Mathf.Lerp clamps t to 0..1, so once updateTime passes m_flashTime the alpha stays
			// at the end value. That exact end value then triggers the next reversal.
			m_leftTipsSprite.color = new Color(1, 1, 1, Mathf.Lerp(1.0f, 0.0f, updateTime / m_flashTime));
		}
		else
		{
			updateTime += Time.deltaTime;
			m_leftTipsSprite.color = new Color(1, 1, 1, Mathf.Lerp(0.0f, 1.0f, updateTime / m_flashTime)); 
		}
	}

	void showRightTipsEffect()
	{
		Color rightColor = m_rightTipsSprite.color;

		if (rightColor.a == 1)
		{
			m_isShow = false;
			updateTime = 0.0f;
		}
		else if (m_rightTipsSprite.color.a == 0)
		{
			m_isShow = true;
			updateTime = 0.0f;
		}
		if (m_isShow == false)
		{
			updateTime += Time.deltaTime;
			m_rightTipsSprite.color = new Color(1, 1, 1, Mathf.Lerp(1.0f, 0.0f, updateTime / m_flashTime));
		}
		else
		{
			updateTime += Time.deltaTime;
			m_rightTipsSprite.color = new Color(1, 1, 1, Mathf.Lerp(0.0f, 1.0f, updateTime / m_flashTime));
		}
	}
}
