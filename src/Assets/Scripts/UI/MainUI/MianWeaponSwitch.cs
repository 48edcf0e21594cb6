/*
 * On click, opens the weapon page for the player's weapon in slot m_index if its unique id is
 * positive, otherwise the shop's weapon goods. Either way it then sends EXITEQUIPMODEL.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MianWeaponSwitch : MonoBehaviour, IPointerClickHandler 
{
	public int m_index;
	
	protected AudioSource  m_Audio;
	
	void Start()
	{
		m_Audio = gameObject.GetComponent<AudioSource>();
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		AudioMusicManager.PlayEffectByID("UI_button");
		
		int weaponId = (int)PlayerDataManager.GetInstance().P_weaponData[m_index].m_UniqueID;
		
		if(weaponId > 0)
		{
			MainFunc.gotoWeapon((int)PlayerDataManager.GetInstance().P_weaponData[m_index].m_weaponID);
		}
		else
		{
			MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
		}

        vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
	}
	
	
} // ------------ class end --------------
