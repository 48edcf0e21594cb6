/*
 * Drives the character shop panel. The left and right buttons step through the hero possession
 * list, and each step previews the chosen hero, fills the name, description and attribute texts,
 * and shows exactly one of the buy button, the equip button or the equipped marker. Buying goes
 * through BuyManager. The pay callback, registered in Awake and kept until OnDestroy, maps a
 * successful product back to a hero ID and saves it as the role. Equip saves the shown hero
 * directly. m_curIndex and m_curShowID must point at a valid list entry before
 * RefreshCharacterInfo or RefreshButton runs, and MainUIPanel.OpenCharacterBuy sets them first.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterBuyPanel : MonoBehaviour
{
    private Text m_characterName;
    private Text m_characterIntro;
    private Text m_characterAttribute;
    private Button m_leftButton;
    private Button m_rightButton;
    public Button m_buyButton;
    private Button m_equipButton;
    private GameObject m_equipped;
    /// <summary>
    /// Starts at -1; callers such as MainUIPanel.OpenCharacterBuy assign a real index and ID before
    /// the panel refreshes.
    /// </summary>
    public ObscuredInt m_curShowID = -1;
    public ObscuredInt m_curIndex = -1;

    private void Awake()
    {
        m_characterName = transform.Find("CharacterInfoBoard/infoTitle").GetComponent<Text>();
        m_characterIntro = transform.Find("CharacterInfoBoard/InfoText").GetComponent<Text>();
        m_characterAttribute = transform.Find("CharacterInfoBoard/AttributeText").GetComponent<Text>();
        m_leftButton = transform.Find("LeftButton").GetComponent<Button>();
        m_rightButton = transform.Find("RightButton").GetComponent<Button>();
        m_buyButton = transform.Find("CharacterInfoBoard/BuyButton").GetComponent<Button>();
        m_equipButton = transform.Find("CharacterInfoBoard/EquipButton").GetComponent<Button>();
        m_equipped = transform.Find("CharacterInfoBoard/Equipped").gameObject;
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);

        m_buyButton.onClick.AddListener(Buy);
        m_equipButton.onClick.AddListener(Equip);
        m_leftButton.onClick.AddListener(() => { SwitchCharacter(false); });
        m_rightButton.onClick.AddListener(() => { SwitchCharacter(true); });
    }
    private void OnDestroy()
    {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);
        m_buyButton.onClick.RemoveAllListeners();
        m_equipButton.onClick.RemoveAllListeners();
        m_leftButton.onClick.RemoveAllListeners();
        m_rightButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    private void OnPayCallBack(BuyManager.EN_KindType kindID, EN_PAYSTATE state)
    {
        // Any state other than success is ignored, so the panel stays as it was.
        if (state == EN_PAYSTATE.Sucessed)
        {
            GetCharacter(kindID);
        }
    }
    /// <summary>
    /// 购买人物
    /// </summary>
    private void Buy()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        BuyManager.GetInstance().ShopBuy(HeroData.GetHeroBuyID(m_curShowID), "0", EN_PAYMENT.SDK);
    }
    /// <summary>
    /// 切换人物
    /// </summary>
    private void SwitchCharacter(bool right)
    {
        // The left button (right is false) moves forward and the right button moves back, and both
        // wrap: with 3 entries, index 2 plus one becomes 0, and index 0 minus one becomes 2.
        if (!right)
        {
            ++m_curIndex;
            if (m_curIndex >= HeroData.GetHeroPossessionList().Count)
            {
                m_curIndex = 0;
            }
        }
        else
        {
            --m_curIndex;
            if (m_curIndex < 0)
            {
                m_curIndex = HeroData.GetHeroPossessionList().Count - 1;
            }
        }

        m_curShowID = HeroData.GetHeroPossessionList()[m_curIndex].Id;

        vp_GlobalEvent<int,bool>.Send(EventName.CHANG_CHARACTER, m_curShowID,false);

        RefreshCharacterInfo();
        // SWITCH_ROLE is sent 0.2 seconds after the preview change; DrogController looks up the UI
        // player again when it receives it.
        TimerUtil.In(0.2f,()=> { vp_GlobalEvent.Send(EventName.SWITCH_ROLE); });
    }
    /// <summary>
    /// 角色信息
    /// </summary>
    public void RefreshCharacterInfo()
    {
        m_characterName.text = hero.Instance().getById(m_curShowID.ToString(), "hero_name");
        m_characterIntro.text = hero.Instance().getById(m_curShowID.ToString(), "hero_describe");
        // The attribute column uses & as a line separator, which is turned into newlines for
        // display.
        m_characterAttribute.text = hero.Instance().getById(m_curShowID.ToString(), "hero_extra").Replace("&", "\n");
        RefreshButton();
    }
    /// <summary>
    /// 刷新按钮显示
    /// </summary>
    private void RefreshButton()
    {
        // Looks up the buy button again if the public field holds null.
        if (m_buyButton == null)
        {
            m_buyButton = transform.Find("CharacterInfoBoard/BuyButton").GetComponent<Button>();
        }
        // If the hero is not owned, only Buy shows; if it is owned but is not the saved role, only
        // Equip shows; if it is owned and is the saved role, only the Equipped marker shows.
        m_buyButton.gameObject.SetActive(!HeroData.GetHeroPossessionList()[m_curIndex].Has);
        m_equipButton.gameObject.SetActive(HeroData.GetHeroPossessionList()[m_curIndex].Has && (SaveManager.Instance.LoadRole() != m_curShowID));
        m_equipped.gameObject.SetActive(HeroData.GetHeroPossessionList()[m_curIndex].Has && (SaveManager.Instance.LoadRole() == m_curShowID));
    }
    /// <summary>
    /// 装备人物
    /// </summary>
    private void Equip()
    {
        SaveManager.Instance.SaveRole(m_curShowID);
        RefreshButton();
    }
    /// <summary>
    /// 购买成功 获取角色
    /// </summary>
    private void GetCharacter(BuyManager.EN_KindType product)
    {
        ObscuredInt productID = (int)product;
        ObscuredInt getID = GetHeroIdByProductId(productID);
        // A product with no matching hero gives 0, and then nothing is saved.
        if (getID>0) {
            SaveManager.Instance.SaveRole(getID);
            RefreshButton();
        }
    }
    /// <summary>
    /// 通过id获取人物id
    /// </summary>
    private int GetHeroIdByProductId(ObscuredInt productId) {
        // Scans the hero table in order and returns the hero_ID of the first row whose
        // hero_product equals the given ID, or 0 when none does; int.Parse throws if either column
        // is not numeric.
        List<Dictionary<string, string>> heroInfo = hero.Instance().DataList;
        for (int i = 0; i < heroInfo.Count; i++)
        {
            Dictionary<string, string> perHeroInfo = heroInfo[i];

            ObscuredInt productID = int.Parse(perHeroInfo["hero_product"]);
            if (productID==productId)
            {
                ObscuredInt ID = int.Parse(perHeroInfo["hero_ID"]);
                return ID;
            }
        }
        return 0;
    }
}
