/*
 * Answers the global "PlayerGun" query with its own GameObject when m_tag equals 1, and with null
 * otherwise.
 */
using UnityEngine;
public class PlayerGun : MonoBehaviour
{
        #region Attributes
	public float m_tag;
        #endregion

      #region Methods
	private void Awake()
	{
		vp_GlobalEventReturn<GameObject>.Register("PlayerGun", GetPlayerGun);
	}
	 void OnDestroy( )
	{
		vp_GlobalEventReturn<GameObject>.Unregister("PlayerGun", GetPlayerGun);
	}
	private GameObject GetPlayerGun()
	{
		if (m_tag == 1)
		{
			return gameObject;
		}
		return null;
	}
	#endregion
}
