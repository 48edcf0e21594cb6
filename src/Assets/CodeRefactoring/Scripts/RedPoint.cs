/*
 * Fills one row of the PvP results list from a RobotData: name, kills, deaths, the weapon icon,
 * and the score only during a match. Child lookups happen in Awake, which ShowUpdate calls itself
 * if the row has not woken yet. ShowMvp adds the MVP marker, and ShowMian adds the local player's
 * background and name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class pvp_victoryItem : MonoBehaviour
{
    private Text m_name;
    private Text m_Kill;
    private Text m_Death;
    private Text m_integral;
    private Image m_weaponsico;
    private GameObject m_mvp;
    private GameObject m_bg1;
    private GameObject m_bg2;

    void Awake()
    {

        m_name = transform.Find("name").GetComponent<Text>();
        m_Kill = transform.Find("Kill").GetComponent<Text>();
        m_Death = transform.Find("Death").GetComponent<Text>();
        m_integral = transform.Find("integral").GetComponent<Text>();
        m_weaponsico = transform.Find("weaponsico").GetComponent<Image>();
        m_mvp = transform.Find("mvp").gameObject;
        m_bg1 = transform.Find("bg1").gameObject;
        m_bg2 = transform.Find("bg2").gameObject;
        // The second background is hidden until ShowMian marks this row as the local player's.
        m_bg2.SetActive(false);
    }

    public void ShowUpdate(RobotData _userInfo)
    {
        if (m_name == null)
        {
            Awake();
        }


        m_mvp.SetActive(false);
        m_name.text = _userInfo.m_name;
        m_Kill.text = _userInfo.m_kill.ToString();
        m_Death.text = _userInfo.m_dead.ToString();
        if (PvpManager.Instance.IsMatch())
        {
            m_integral.gameObject.SetActive(true);
            m_integral.text = _userInfo.m_score.ToString();
        }
        else
        {
            m_integral.gameObject.SetActive(false);
        }
        WeaponData _waponInfo = new WeaponData();
        _waponInfo.LoadDataById(_userInfo.m_weaponID);
        int weaponId = (int)_waponInfo.wpn_ID;
        // An id of -1 falls back to the raw m_weaponID string. For example, "2203" parses to 2203
        // and an empty string gives 1101, while non-numeric text makes int.Parse throw.
        if (weaponId == -1)
        {
            string strTmp = _userInfo.m_weaponID;
            weaponId = strTmp.Length > 0 ? int.Parse(strTmp) : 1101;
        }
        string name = wpnConfig.Instance().getById(weaponId.ToString(), "wpn_name");
        string imageName = wpnConfig.Instance().getById(weaponId.ToString(), "wpn_config");
        // A config value of "-1" leaves the current sprite in place and only logs both ids.
        if(imageName != "-1")
        {

            m_weaponsico.sprite = IconManager.Instance.GetSpriteByImgName(imageName);
        }
        else
        {
            Debug.Log(_userInfo.m_weaponID + "  " + _waponInfo.wpn_ID);
        }
        
    }
    public void ShowMvp()
    {
        m_mvp.SetActive(true);
    }
    public void ShowMian()
    {
        m_bg1.SetActive(false);
        m_bg2.SetActive(true);
        // Overwrites the name set by ShowUpdate, so call it after ShowUpdate for the local
        // player's row.
        m_name.text = SaveManager.Instance.GetPlayerNetName();
    }
}
