/*
 * Keeps the main screen's top bar in step with player data: gold, diamonds, level, honor,
 * experience fill and VIP icon are read from the player, currency and VIP managers and redrawn on
 * every PLAYERDATACHANGE event. Awake caches the fields that the OnEnable handlers touch, because
 * OnEnable runs before Start. Start caches the rest, draws once, and then subscribes the redraw
 * until OnDestroy. Buy buttons open gift or energy popups. Two global events show or hide a
 * pointing hand on the back button and swap the button's sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameDefine;

public class MainUiTop : MonoBehaviour
{
	private Text m_textVit;
	private Text m_textGold;
	private Text m_textDiamond;
	private Text m_honorText;
	private Text m_textLvl;
	private Image m_barExp;
	
	private Text m_energyTimeText;
	private Image m_energyTimeSlider;
	
	private Image m_BackBtnImage;
	
	private Transform m_VipIco;
	private Transform m_backHand;

	protected AudioSource m_Audio;
	
	private Button m_MoreGameB;

	void Awake()
	{
		// The hand starts hidden and appears only when an UPDATE_BACK_HAND event passes true.
		m_backHand = transform.Find("PanelTop/BackBtn/backHand");
		m_backHand.gameObject.SetActive(false);
		m_BackBtnImage = transform.Find ("PanelTop/BackBtnImage").GetComponent<Image>();
	}

    void OnEnable()
    {
        // These handlers are registered only while the bar is active, and they use only fields set
        // in Awake.
        vp_GlobalEvent<bool>.Register(EventName.UPDATE_BACK_HAND, setBackHand);
		vp_GlobalEvent<int>.Register(EventName.GOTOSETTINGPANEL, setBackBtnImage);
    }

    void OnDisable()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.UPDATE_BACK_HAND, setBackHand);
		vp_GlobalEvent<int>.Unregister(EventName.GOTOSETTINGPANEL, setBackBtnImage);
    }
	
	// Use this for initialization
	void Start ()
	{
		m_textVit = transform.Find("PanelTop/Energy/TextVit").GetComponent<Text>();
		m_textGold = transform.Find("PanelTop/Gold/TextGold").GetComponent<Text>();
		m_textDiamond = transform.Find("PanelTop/Diamon/TextDiamond").GetComponent<Text>();
		m_honorText = transform.Find ("PanelTop/Honor/TextVit").GetComponent<Text>();
		m_textLvl = transform.Find("PanelTop/TextLvl").GetComponent<Text>();
		m_barExp = transform.Find("PanelTop/ImagePlayerExp").GetComponent<Image>();
		
		m_energyTimeText = transform.Find("PanelTop/Energy/timeText").GetComponent<Text>();
		m_energyTimeSlider = transform.Find("PanelTop/Energy/timeSlider/Foreground").GetComponent<Image>();
	
		m_VipIco= transform.Find("PanelTop/VipIco");
		m_Audio = transform.gameObject.GetComponent<AudioSource>();
	
		// Drawing once before subscribing fills the bar even if no data-change event arrives. The
		// subscription outlives disabling and is removed only in OnDestroy.
		UpdateUi();

        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, UpdateUi);
	}

	void UpdateUi()
	{
		m_textGold.text = PlayerDataManager.GetInstance().GoldMoney.ToString();
		m_textDiamond.text = PlayerDataManager.GetInstance().Diamonds.ToString();
		m_textLvl.text = PlayerDataManager.GetInstance().GetPlayerLevel().ToString();
		m_honorText.text = CurrencyManager.Instance.Honor.ToString();
		
		// Gives the fraction of the level's experience as a 0 to 1 fill, e.g. 250 of a max of 1000
		// gives 0.25. The float cast on the divisor keeps this from being integer division.
		m_barExp.fillAmount = (int)PlayerDataManager.GetInstance().m_playerData.hero_cur_EXP / (float)PlayerDataManager.GetInstance().m_playerData.hero_MaxEXP;


		m_VipIco.gameObject.SetActive(VipManage.GetInstance().GetIsBuyVip());

	}
	
	public void BuyBut(int buyId)  //0钻石   1金币    2体力
	{
        AudioMusicManager.PlayEffectByID("UI_button", m_Audio, 0f, false, false);
		
		// Ids other than 0, 1 and 2 match no case, so only the click sound plays.
		switch(buyId)
		{
			case 0:
				DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINDIAMOND;
				PresentModel.m_isDeficiency = false;
                PopUiManager.GetInstance().ShowDiamondGift(2000f);
				// The first-purchase diamond popup opens on top of the gift popup, and only while
				// SaveManager's first-buy check returns true.
				if (SaveManager.Instance.CheckFirstBuyDiamond())
				{
					PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FirstBuyDiamond, true);
				}
				break;
			case 1:
                PresentModel.m_isDeficiency = false;
				DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGOLD;
                PopUiManager.GetInstance().ShowGoldGift();
				break;
			case 2:
				EnergyMgr.Instance.ShowBuyBoard("作战行动力");
				break;
		}
	}

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, UpdateUi);
    }

     void setBackHand(bool istype)
    {
        m_backHand.gameObject.SetActive(istype);
    }

	void setBackBtnImage(int id)
	{
		Sprite setSprite = null;
		// Id 0 shows the "back" sprite and 1 the "settingMain" sprite; any other id leaves the
		// sprite null. SetNativeSize then resizes the image to whatever sprite was set.
		switch (id) {
		case 0:
			setSprite = IconManager.Instance.GetSpriteByImgName("back");
			break;
		case 1:
			setSprite = IconManager.Instance.GetSpriteByImgName("settingMain");
			break;
		}
		m_BackBtnImage.sprite = setSprite;
		m_BackBtnImage.SetNativeSize ();
	}
	} // ----------- class end -----------
