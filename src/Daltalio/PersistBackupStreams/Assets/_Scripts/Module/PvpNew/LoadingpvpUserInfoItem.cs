/*
 * Shows one fighter slot on the PVP loading screen: a name, a division label and a weapon icon.
 * ShowUpdate fills these from table lookups.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingpvpUserInfoItem : MonoBehaviour
{

	private Text m_Name;
	private Text m_CombatPower;
    private Image m_weaponsicoI;
	// Use this for initialization
	void Awake()
	{
		m_Name = transform.Find ("Name").GetComponent<Text> ();
        m_CombatPower = transform.Find("CombatPower").GetComponent<Text>();
        m_weaponsicoI = transform.Find("weaponsico").GetComponent(typeof(Image)) as Image;
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{

	}
	
	public void ShowUpdate(string name, int score, string weaponID)
	{
        // Calling Awake first makes sure the child references are set even if ShowUpdate runs
        // before this object's own Awake.
        Awake();
		m_Name.text = name;

        int dan = PVP_PublicMethod.GetPVPDivision(score);
        // A negative division from GetPVPDivision is shown as division 1.
        if (dan < 0)
        {
            dan = 1;
        }

        // The division label is shown only in match mode and hidden otherwise.
        if (PvpManager.Instance.IsMatch())
        {
            m_CombatPower.gameObject.SetActive(true);
            m_CombatPower.text = PVP_points_online.Instance().getById(dan.ToString(), "Division");
        }
        else
        {
            m_CombatPower.gameObject.SetActive(false);
        }


        string weaponBg = wpnConfig.Instance().getById(weaponID, "wpn_config");

        // "-1" marks a weapon with no icon entry. The icon is then left unchanged and the id is
        // logged.
        if (weaponBg != "-1")
        {
            m_weaponsicoI.sprite = IconManager.Instance.GetSpriteByImgName(weaponBg);
        }
        else
        {
            Debug.Log(weaponID);
        }
    }
}
