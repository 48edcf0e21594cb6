/*
 * Shows the division-change panel. On enable it hooks the close button, plays a sound and listens
 * for the global DIVISION_UPDATE event, which carries the new division. Refresh compares that
 * value with the saved division to pick success or fail art, draws the division's logo, type and
 * level, then saves the new value. The comparison must therefore come before the save. Close
 * destroys the parent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DivisionUpdate : MonoBehaviour
{
	private Image m_BgImage;

	private Image m_titleImage;

	private Image m_divisionLogoImage;

	private Image m_divisionTypeImage;

	private Image m_divisionLvImage;

	private Button m_closeButton;

	private AudioSource m_audio;

	private void Awake()
	{
		m_BgImage = base.transform.Find("PanelBg/Board/BG").GetComponent<Image>();
		m_titleImage = base.transform.Find("PanelBg/Board/Title").GetComponent<Image>();
		m_divisionLogoImage = base.transform.Find("PanelBg/Board/DivisionLogo").GetComponent<Image>();
		m_divisionTypeImage = base.transform.Find("PanelBg/Board/DivisionType").GetComponent<Image>();
		m_divisionLvImage = base.transform.Find("PanelBg/Board/DivisionLv").GetComponent<Image>();
		m_closeButton = base.transform.Find("PanelBg/Board/CloseButton").GetComponent<Button>();
		m_audio = GetComponent<AudioSource>();
	}

	private void Refresh(int _division)
	{
		int playerDivision = SaveManager.Instance.GetPlayerDivision();
		// A saved division of 0, or an equal one, skips both branches and leaves the current art
		// in place.
		if (_division > playerDivision && playerDivision != 0)
		{
			m_BgImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/UpgradeSuccessBG");
			m_titleImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/UpgradeSuccessText");
		}
		else if (_division < playerDivision && playerDivision != 0)
		{
			m_BgImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/UpgradeFailBG");
			m_titleImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/UpgradeFailText");
		}
		RefreshDivision(_division);
		// Saving last keeps the comparison above against the previous value.
		SaveManager.Instance.SavePlayerDivision(_division);
	}

	private void RefreshDivision(int _division)
	{
		m_divisionLogoImage.sprite = PVP_PublicMethod.GetDivisionLogo(_division);
		m_divisionTypeImage.sprite = PVP_PublicMethod.GetDivisionType(_division);
		m_divisionLvImage.sprite = PVP_PublicMethod.GetDivisionTLv(_division);
	}

	private void OnEnable()
	{
		m_closeButton.onClick.AddListener(Close);
		// The listener is registered on enable and unregistered on disable, so events reach the
		// panel only while it is active.
		vp_GlobalEvent<int>.Register(EventName.DIVISION_UPDATE, Refresh);
		AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
	}

	private void OnDisable()
	{
		m_closeButton.onClick.RemoveAllListeners();
		vp_GlobalEvent<int>.Unregister(EventName.DIVISION_UPDATE, Refresh);
	}

	private void Close()
	{
		// The parent is destroyed, which removes the whole panel and not just this component's
		// object.
		Object.Destroy(base.transform.parent.gameObject);
	}
}
