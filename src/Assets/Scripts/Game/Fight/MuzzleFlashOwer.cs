/*
 * Caches child MuzzleFlash components, then on Shoot shows or hides itself by attack count and
 * reactivates every cached flash. Count -1 hides it and any other value shows it. SetMuzzleFlash
 * must run first, or the flashes are skipped.
 */
using UnityEngine;
public class MuzzleFlashOwer : MonoBehaviour
{
        #region Attributes
	/// <summary>
	/// 枪口特效
	/// </summary>
	private MuzzleFlash[] m_flash;
        #endregion

      #region Methods
	public void SetMuzzleFlash()
	{
		m_flash = GetComponentsInChildren<MuzzleFlash> (true);
	}

	public void Shoot(int attackCount)
	{
		if (attackCount == -1)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
		
		if (m_flash != null)
		{
			for (int i = 0; i<m_flash.Length; i++)
			{
				m_flash[i].gameObject.SetActive(true);
			}
		}
	}
	#endregion
}
