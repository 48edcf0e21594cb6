/*
 * Drives the weapon detail screen. Awake caches scene UI elements by name, and updateWeaponUi
 * rebuilds every field from WeaponDataManager's selected type and slot, the wpnConfig and wpn_up
 * tables, and the player's stored weapons. The refresh runs on enable and whenever the
 * WEAPONUIREFRESH global event fires, while the menu-back event returns to the previous screen.
 * Power is compared against the weapon the player holds for the same type, and lock, equip,
 * max-level and compare-mode state pick button sprites from m_sprite by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponMainUi : MonoBehaviour
{
    private Text m_textPrice;
    private Text m_textTypeName;
    private Text m_textName;
    private Text m_textLevel;
    private Text m_textDes;
    private Text m_textPower;
    private Text m_textPowerUp;

    private Image m_imgPowerUp;

    private Image m_imageWordEquip;
    private Image m_imageLock;
    private GameObject m_priceBoard;
    private Image m_imageWpLevelBar;

    private Button m_buttonLevelUp;
    private Button m_buttonEquip;

    private GameObject m_gunModel;

    /// <summary>
    /// Sprites indexed by position: 0 is the max-level button, 2 and 3 are the locked buttons, 1
    /// and 9 are the equip states, 4 is the normal level-up button, and 5 to 8 are the
    /// compare-button pairs.
    /// </summary>
    public Sprite[] m_sprite;

    /// <summary>
    /// Six star slots, found as ImageStar00 to ImageStar05. updateWeaponUi turns on the first
    /// highest_star of them, so that value must stay within six.
    /// </summary>
    private GameObject[] m_star;

    private Image m_buttonLeft;
    private Image m_buttonRight;

    private Image m_buttonMaxCompare;
    private Image m_buttonLevelCompare;

    private GameObject m_effectBarMax;
    private GameObject m_effectButtonMax;

    private GameObject _gun;

    private GameObject m_lock;

    public static bool m_isTouch = true;

    /// <summary>
    /// GameObject.Find only finds active objects, so every named element must be active when Awake
    /// runs. The effects and stars are cached first and deactivated afterwards, which lets later
    /// SetActive calls reach them.
    /// </summary>
    private void Awake()
    {
        m_textPrice = GameObject.Find("TextPrice").GetComponent<Text>();
        m_textTypeName = GameObject.Find("TextTypeName").GetComponent<Text>();
        m_textName = GameObject.Find("TextWpName").GetComponent<Text>();
        m_textLevel = GameObject.Find("TextWpLevel").GetComponent<Text>();
        m_textDes = GameObject.Find("TextDes").GetComponent<Text>();
        m_textPower = GameObject.Find("TextPower").GetComponent<Text>();
        m_textPowerUp = GameObject.Find("TextPowerUp").GetComponent<Text>();

        m_imageWordEquip = GameObject.Find("ImageEquipWord").GetComponent<Image>();
        m_imgPowerUp = GameObject.Find("ImagePowerUp").GetComponent<Image>();
        m_imageLock = GameObject.Find("ImageLock").GetComponent<Image>();

        m_buttonLevelUp = GameObject.Find("ButtonLevelUp").GetComponent<Button>();
        m_buttonEquip = GameObject.Find("ButtonEquip").GetComponent<Button>();

        m_buttonRight = GameObject.Find("ButtonWpRight").GetComponent<Image>();
        m_buttonLeft = GameObject.Find("ButtonWpLeft").GetComponent<Image>();
        m_buttonLevelCompare = GameObject.Find("ButtonLevelComp").GetComponent<Image>();
        m_buttonMaxCompare = GameObject.Find("ButtonMaxComp").GetComponent<Image>();

        m_imageWpLevelBar = GameObject.Find("ImageWpLevelExp").GetComponent<Image>();

        m_effectBarMax = GameObject.Find("ef_barMax");
        m_effectButtonMax = GameObject.Find("ef_buttonMax");
        m_effectBarMax.SetActive(false);
        m_effectButtonMax.SetActive(false);

        m_priceBoard = GameObject.Find("ImagePriceBoard");
        m_gunModel = GameObject.Find("gun");
        m_star = new GameObject[6];
        for(int i=0; i<6; i++)
        {
            m_star[i] = GameObject.Find("ImageStar0" + i);
            m_star[i].SetActive(false);
        }
        _gun = Instantiate(Resources.Load("items/wpn_model_M4A1")) as GameObject;
        Destroy(_gun);
    }

    private void OnEnable()
    {
        // These registrations are paired with the unregistrations in OnDisable, so a disabled
        // screen gets no refresh or back callbacks.
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromWeapon);
        vp_GlobalEvent.Register(EventName.WEAPONUIREFRESH, updateWeaponUi);

        // Refreshes immediately, so the screen is correct even if no refresh event fires while it
        // is shown.
        updateWeaponUi();
    }

    private void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.WEAPONUIREFRESH, updateWeaponUi);
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromWeapon);
    }

    private void initWeaponUi()
    {

    }

    private void updateWeaponUi()
    {
        // Resets every toggled element first, because the branches below only switch things off or
        // on for the current weapon and would otherwise keep state from the previously shown
        // weapon.
        m_imageWordEquip.enabled = false;
        m_imgPowerUp.enabled = true;
        m_textPowerUp.enabled = true;
        m_buttonLevelUp.enabled = true;
        m_buttonEquip.enabled = true;
        m_priceBoard.SetActive(true);
        m_effectBarMax.SetActive(false);
        m_effectButtonMax.SetActive(false);

        for (int i = 0; i < 6; i++)
        {
            m_star[i].SetActive(false);
        }

        // Weapon IDs encode type and slot. For example, type 0 and UI slot 2 give 1000 + 1*100 + 3
        // = 1103.
        int wpnID = 1000 + (WeaponDataManager.instance.m_currentWeaponType + 1) * 100 + WeaponDataManager.instance.m_currentUiWeapon + 1;
        string modelName = wpnConfig.Instance().getById(wpnID.ToString(), "wpn_model");
        // The prefab is instantiated only to copy its mesh and material onto the persistent
        // display object, and is then destroyed.
        _gun = Instantiate(Resources.Load("items/" + modelName)) as GameObject;
        m_gunModel.GetComponent<MeshFilter>().mesh = _gun.GetComponent<MeshFilter>().mesh;
        m_gunModel.GetComponent<Renderer>().material = _gun.GetComponent<Renderer>().material;
        Destroy(_gun);

        m_textName.text = wpnConfig.Instance().getById(wpnID.ToString(), "wpn_name");
        m_textTypeName.text = wpnConfig.Instance().getById(wpnID.ToString(), "type_name");

        int wpnLevel = 1;

        m_textLevel.text = "Lv." + wpnLevel;
        m_imageWpLevelBar.fillAmount = (float)wpnLevel / WeaponDataManager.WEAPONMAXLEVEL;
        m_textDes.text = wpnConfig.Instance().getById(wpnID.ToString(), "wpn_introduce");

        // Upgrade-table keys are the weapon ID times 1000 plus the level. For example, 1103 at
        // level 1 gives 1103001.
        int key = wpnID * 1000 + wpnLevel;

        int iPower = wpnConfig.Instance().getIntById(wpnID.ToString(), "wpn_combat") + wpn_up.Instance().getIntById(key.ToString(), "wpn_combat_add");

        // In max-compare mode the shown power uses the max-level bonus instead of the current
        // level's, and the two compare buttons swap highlight sprites.
        if (WeaponDataManager.instance.m_compareModel == WeaponDataManager.WEAPONCOMPAREMAX)
        {
            int maxLevelKey = wpnID * 1000 +  WeaponDataManager.WEAPONMAXLEVEL;

            iPower =  wpnConfig.Instance().getIntById(wpnID.ToString(), "wpn_combat") + wpn_up.Instance().getIntById(maxLevelKey.ToString(), "wpn_combat_add");

            m_buttonLevelCompare.sprite = m_sprite[6];
            m_buttonMaxCompare.sprite = m_sprite[7];
        }
        else
        {
            m_buttonLevelCompare.sprite = m_sprite[5];
            m_buttonMaxCompare.sprite = m_sprite[8];
        }
        m_textPower.text = iPower.ToString() ;

        // The stored value for the player's weapon of this type packs ID and level the same way as
        // key. For example, 1103005 splits into level 5 and ID 1103.
        int wpnExistID = PlayerDataManager.GetInstance().GetFirstWeaponIDs();

        if (WeaponDataManager.instance.m_currentWeaponType == 1)
        {
            wpnExistID = PlayerDataManager.GetInstance().GetSecondWeaponIDs();
        }else if (WeaponDataManager.instance.m_currentWeaponType == 2)
        {
            wpnExistID = PlayerDataManager.GetInstance().GetThirdWeaponIDs();
        }

        int level = wpnExistID % 1000;
        wpnExistID = wpnExistID / 1000;

        // In max-compare mode the held weapon is also valued at max level, so both sides of the
        // comparison use the same level.
        if(WeaponDataManager.instance.m_compareModel == WeaponDataManager.WEAPONCOMPAREMAX)
        {
            level = WeaponDataManager.WEAPONMAXLEVEL;
        }

        int existPower = wpnConfig.Instance().getIntById(wpnExistID.ToString(), "wpn_combat");
        var lastPower = existPower + wpn_up.Instance().getIntById((wpnExistID * 1000 + level).ToString(), "wpn_combat_add");
        // Only the size of the difference is shown. The arrow below carries the direction: down
        // when the held weapon is stronger, up otherwise, including when both are equal.
        m_textPowerUp.text = Mathf.Abs(iPower - lastPower).ToString();
        var tempSprite = m_imgPowerUp.sprite;
        if (lastPower - iPower > 0)
        {
            var t2d = Resources.Load("down") as Texture2D;
			// The new arrow sprite reuses the current sprite's texture rectangle, so it keeps the
			// same size on screen.
			m_imgPowerUp.sprite = Sprite.Create(t2d, tempSprite.textureRect , new Vector2(0.5f,0.5f));
        }
        else
        {
            var t2d = Resources.Load("up") as Texture2D;
			m_imgPowerUp.sprite = Sprite.Create(t2d, tempSprite.textureRect, new Vector2(0.5f, 0.5f));
        }

        // The power difference is hidden when this exact weapon and level is equipped, or when the
        // player holds nothing (a value of 0 or less) for the second or third type.
        if (PlayerDataManager.GetInstance().IsEquipedWeapon(key))
        {
            m_imgPowerUp.enabled = false;
            m_textPowerUp.enabled = false;
        }
        else if (WeaponDataManager.instance.m_currentWeaponType == 1)
        {
            if (PlayerDataManager.GetInstance().GetSecondWeaponIDs() <= 0)
            {
                m_imgPowerUp.enabled = false;
                m_textPowerUp.enabled = false;
            }
        }
        else if (WeaponDataManager.instance.m_currentWeaponType == 2)
        {
            if (PlayerDataManager.GetInstance().GetThirdWeaponIDs() <= 0)
            {
                m_imgPowerUp.enabled = false;
                m_textPowerUp.enabled = false;
            }
        }

        int money = 0;
        // A locked weapon shows the lock and locked button sprites and hides the price. Money then
        // stays 0, so the price text reads 0.
        if (WeaponDataManager.instance.weaponIsLocked())
        {
            m_imageLock.enabled = true;
            m_imageWordEquip.enabled = false;
            m_buttonLevelUp.image.sprite = m_sprite[2];
            m_buttonEquip.image.sprite = m_sprite[3];
            m_priceBoard.SetActive(false);
        }
        else
        {
            // A negative price from the table is clamped to 0.
            money = wpn_up.Instance().getIntById(key.ToString(), "wpn_money");
            if (money < 0)
            {
                money = 0;
            }

            m_imageLock.enabled = false;
            if (PlayerDataManager.GetInstance().IsEquipedWeapon(key))
            {
                m_buttonEquip.enabled = false;
                m_buttonEquip.image.sprite = m_sprite[1];
                m_imageWordEquip.enabled = false;
            }else
            {
                m_buttonEquip.image.sprite = m_sprite[9];
            }
            m_buttonLevelUp.image.sprite = m_sprite[4];
        }
        // This check runs after the lock branch, so at max level it overrides the level-up sprite
        // and hides the price board in both cases.
        if (wpnLevel == WeaponDataManager.WEAPONMAXLEVEL)
        {
            m_textLevel.text = "Lv.Max";
            m_priceBoard.SetActive(false);
            m_buttonLevelUp.image.sprite = m_sprite[0];
            m_effectBarMax.SetActive(true);
            m_effectButtonMax.SetActive(true);
        }
        // Resizes the level-up button to its new sprite, since the sprites chosen above may differ
        // in size.
        m_buttonLevelUp.GetComponent<Image>().SetNativeSize();
        m_textPrice.text = money.ToString();
        // The price text colour depends on whether the player's gold covers the price.
        if ((int)PlayerDataManager.GetInstance().GoldMoney < money)
        {
            m_textPrice.color = new Color(255, 0, 0, 255);
        }
        else
        {
            m_textPrice.color = new Color(0, 0, 0, 255);
        }

        int iStar = wpnConfig.Instance().getIntById(wpnID.ToString(), "highest_star");

        for (int i = 0; i < iStar; i++)
        {
            m_star[i].SetActive(true);
        }

        // The left and right arrows dim to 0.3 alpha at the first slot and at the last slot
        // (WEAPONNUM - 1).
        if (WeaponDataManager.instance.m_currentUiWeapon == 0)
        {
            m_buttonLeft.color = new Color(255, 255, 255, 0.3f);
        }
        else
        {
            m_buttonLeft.color = new Color(255, 255, 255, 1f);
        }
        if (WeaponDataManager.instance.m_currentUiWeapon == WeaponDataManager.WEAPONNUM - 1)
        {
            m_buttonRight.color = new Color(255, 255, 255, 0.3f);
        }
        else
        {
            m_buttonRight.color = new Color(255, 255, 255, 1f);
        }
    }

    private void addWeaponId(int id)
    {
        // Passes the ID straight to WeaponDataManager to unlock it.
        WeaponDataManager.instance.weaponUnLock(id);
    }

    /// <summary>
    /// Handler for MAINMENUBACK, registered on this transform in OnEnable.
    /// </summary>
    private void backFromWeapon()
    {
        MainFunc.back();
    }
}
