/*
 * On click, plays the button sound, reports guide progress and opens the weapon page for slot
 * m_index, using an index derived from that slot's weapon id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainWeaponLevelUp : MonoBehaviour, IPointerClickHandler 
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
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 35);
       
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "Imagefuc2");
		// Id 305123 gives 305123/1000 = 305, then 305 % 100 = 5, minus 1 = 4. An id of 0 gives -1,
		// so the page is not opened. Any m_index other than 1 or 2 uses the first slot.
		int weaponId = PlayerDataManager.GetInstance().GetFirstWeaponIDs()/1000%100 - 1;
		
		if(m_index == 1)
		{
			weaponId = PlayerDataManager.GetInstance().GetSecondWeaponIDs()/1000%100 - 1;
		}
		else if(m_index == 2)
		{
			weaponId = PlayerDataManager.GetInstance().GetThirdWeaponIDs()/1000%100 - 1;
		}
		
		if(weaponId >= 0)
		{
			MainFunc.gotoWeapon(m_index,weaponId);
		}

        vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
	}
	
} // ------------ class end --------------
