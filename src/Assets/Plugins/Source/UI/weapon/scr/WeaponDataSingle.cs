/*
 * Shows one weapon stat as a value label, a max-level label and a fill bar whose fill is the
 * current value divided by the value at the top level of the same star id. Child widgets are
 * looked up by name under this transform in Awake. updateUi repeats any lookup that is still null,
 * so it also works if called before Awake has run. m_dataId chooses which stat this instance
 * shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponDataSingle : MonoBehaviour
{
    private Image m_barUp;
    private Image m_bar;

    private Text m_textBase;
    private Text m_textUp;

    private Image m_imgCompare;

	/// <summary>
	/// Selects the stat: 0 attack, 1 penetrate, 2 crit, 3 fire rate, 4 magazine size, 5 reload
	/// speed, 6 accuracy, 7 recoil. Any other value leaves the texts and bar unchanged.
	/// </summary>
	public int m_dataId;
    /// <summary>
    /// Listed in the same order as the m_dataId cases, so index n names the stat that case n shows.
    /// </summary>
    public static string[] m_useField = new string[]{ "fire_power", "penetrate", "crit", "fire_rate", "magazine_size", "reload_speed", "accuracy", "recoil" };


    /// <summary>
    /// transform.Find returns null for a missing child name, so the GetComponent call after it
    /// would throw if the prefab lacks that child.
    /// </summary>
    private void Awake()
    {
        if (m_bar == null)
        {
            m_bar = transform.Find("barPower").GetComponent<Image>();
        }
        if (m_barUp == null)
        {
            m_barUp = transform.Find("barPowerUp").GetComponent<Image>();
        }
        if (m_textBase == null)
        {
            m_textBase = transform.Find("Text").GetComponent<Text>();
        }
        if (m_textUp == null)
        {
            m_textUp = transform.Find("TextSpeedUp").GetComponent<Text>();
        }
        if (m_imgCompare == null)
        {
            m_imgCompare = transform.Find("ImageUpOrDown").GetComponent<Image>();
        }
        m_imgCompare.gameObject.SetActive(false);
    }

    /// <summary>
    /// wpnStarID is a "weaponId_star" key, the form built in WeaponExchangeManager and
    /// WeaponExchangeUI.
    /// </summary>
    public void updateUi(string wpnStarID)
    {
        if (m_bar == null)
        {
            m_bar = transform.Find("barPower").GetComponent<Image>();
        }
        if (m_barUp == null)
        {
            m_barUp = transform.Find("barPowerUp").GetComponent<Image>();
        }
        if (m_textBase == null)
        {
            m_textBase = transform.Find("Text").GetComponent<Text>();
        }
        if (m_textUp == null)
        {
            m_textUp = transform.Find("TextSpeedUp").GetComponent<Text>();
        }
        if (m_imgCompare == null)
        {
            m_imgCompare = transform.Find("ImageUpOrDown").GetComponent<Image>();
        }
        // These only set the components enabled; the compare image's GameObject keeps whatever
        // active state Awake gave it.
        m_imgCompare.enabled = true;
        m_textUp.enabled = true;

        // wpn is the weapon's current data, and maxWpn is the data at the highest level of the
        // same star. The bar shows their ratio.
        ST_WEAPON wpn = WeaponDataManager.instance.GetWeaponData(wpnStarID);
        ST_WEAPON maxWpn = WeaponDataManager.instance.GetCurStarWeaponMaxData(wpnStarID);

        switch (m_dataId)
        {
            case 0:
                m_textBase.text = wpn.Attack.ToString();
                m_textUp.text = "满级：" + maxWpn.Attack.ToString();
                // Example: Attack 150 with a max of 300 gives fillAmount 0.5. Unity clamps
                // fillAmount to the range 0 to 1.
                m_bar.fillAmount = (float)wpn.Attack / maxWpn.Attack;
                break;
            case 1:
                // Fractions are shown as percentages with two decimals, so Penetrate 0.125
                // displays as "12.50%".
                m_textBase.text = (wpn.Penetrate * 100).ToString("F2") + "%";
                m_textUp.text = "满级：" + (maxWpn.Penetrate * 100).ToString("F2") + "%";
                m_bar.fillAmount = wpn.Penetrate / maxWpn.Penetrate;
                break;
            case 2:
                m_textBase.text = (wpn.Crit * 100).ToString("F2") + "%";
                m_textUp.text = "满级：" + (maxWpn.Crit * 100).ToString("F2") + "%";
                m_bar.fillAmount = (float)wpn.Crit / maxWpn.Crit;
                break;
            case 3:
                m_textBase.text = wpn.FireRate.ToString();
                m_textUp.text = "满级：" + maxWpn.FireRate.ToString();
                m_bar.fillAmount = (float)wpn.FireRate / maxWpn.FireRate;
                break;
            case 4:
                m_textBase.text = wpn.MagazineSize.ToString();
                m_textUp.text = "满级：" + maxWpn.MagazineSize.ToString();
                m_bar.fillAmount = (float)wpn.MagazineSize / maxWpn.MagazineSize;
                break;
            case 5:
                m_textBase.text = wpn.ReloadSpeed.ToString();
                m_textUp.text = "满级：" + maxWpn.ReloadSpeed.ToString();
                m_bar.fillAmount = (float)wpn.ReloadSpeed/ maxWpn.ReloadSpeed;
                break;
            case 6:
                m_textBase.text = wpn.Accuracy.ToString();
                m_textUp.text = "满级：" + maxWpn.Accuracy.ToString();
                m_bar.fillAmount = (float)wpn.Accuracy/ maxWpn.Accuracy;
                break;
            case 7:
                m_textBase.text = wpn.Recoil.ToString();
                m_textUp.text = "满级：" + maxWpn.Recoil.ToString();
                m_bar.fillAmount = (float)wpn.Recoil/ maxWpn.Recoil;
                break;
        }
    }
}
