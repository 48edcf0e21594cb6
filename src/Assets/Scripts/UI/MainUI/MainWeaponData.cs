/*
 * Fills one weapon slot card on the main screen each time it is enabled. The slot index set in the
 * inspector picks the player's weapon. A positive unique id draws the weapon's name, icon, power
 * and stars from the gun data and weapon config. Zero or less shows a cover and a no-weapon
 * message instead.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainWeaponData : MonoBehaviour
{
	private Text m_textTypeName;
	private Text m_textName;		
	private Text m_textPower;	
	private Image m_imgWeaponIcon;
	
	public int m_weaponIndexId;
	private Text m_textLevel;
	
	private GameObject m_panelCover;

	private Text m_textNoWeapon2;

    private Image[] m_star;

	void Awake()
	{
		m_textTypeName = transform.Find("goodName").GetComponent<Text>();
		m_textName = transform.Find("gunName").GetComponent<Text>();
		m_textPower = transform.Find("TextWpower2").GetComponent<Text>();	
		m_imgWeaponIcon = transform.Find("goodIcon").GetComponent<Image>();
		m_textLevel = transform.Find("lvText").GetComponent<Text>();
		m_panelCover = transform.Find("PanelCover").gameObject;
		
		m_textNoWeapon2 = transform.Find("TextNoWeapon2").GetComponent<Text>();
		m_textTypeName.text = string.Empty;

        m_star = transform.Find("ImageStar").GetComponentsInChildren<Image>();
		
		// The level text is switched off here, and nothing in this script turns it back on.
		m_textLevel.enabled = false;
	}
	void OnEnable()
	{
		UpdateUi();
	}
	private void UpdateUi()
	{
        // All stars and the cover are reset first, because the same card is redrawn, possibly for
        // a different weapon, each time it is enabled.
        for (int i = 0; i < m_star.Length; i++)
        {
            m_star[i].enabled = false; 
        }
		m_panelCover.SetActive(false);
		int id = (int)PlayerDataManager.GetInstance().P_weaponData[m_weaponIndexId].m_UniqueID;
		
		
		if(id > 0)
		{
			GunData gunData = GunDataManager.Instance.QueryGun(id);
			
			m_textName.text = wpnConfig.Instance().getById(gunData.WeaponID.ToString(),"wpn_name");
			m_imgWeaponIcon.enabled = true;
			
			string icon = wpnConfig.Instance().getById(gunData.WeaponID.ToString(),"wpn_config");
			
			m_imgWeaponIcon.sprite = IconManager.Instance.GetSpriteByImgName(icon);
			
			m_imgWeaponIcon.SetNativeSize();
			
			// Scaling after SetNativeSize shrinks the sprite's native size to 70 percent.
			m_imgWeaponIcon.transform.localScale = Vector3.one*0.7f;
			
			// Power is truncated to a whole number, e.g. 1234.8 shows as 1234.
			int power = (int)(float)PlayerDataManager.GetInstance().m_weaponData[m_weaponIndexId].Weapon_all_combat;
			m_textPower.text = power.ToString();
			
			m_textNoWeapon2.text = string.Empty;

            int starNum = (int)gunData.WeaponStar;
            // Lights stars 0 through starNum, so a star value of 2 lights three stars.
            for (int i = 0; i <= starNum; i++)
            {
                m_star[i].enabled = true;
            }
		}
		else
		{
			m_panelCover.SetActive(true);
			m_textTypeName.text = string.Empty;
			m_textName.text = string.Empty;
			m_textPower.text = string.Empty;
			m_imgWeaponIcon.enabled = false;
			m_textLevel.text = string.Empty;
			m_textNoWeapon2.text = "暂时未拥有此类武器";
		}
		
	}
	
	void OnDestroy()
	{
		
	}

}
