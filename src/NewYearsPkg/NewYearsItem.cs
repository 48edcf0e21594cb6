/*
 * Draws one square of the New Year board from a NewYearsItemInfo. zAwake stores the info, caches
 * the icon image and name text under this object, copies the info into obscured fields and then
 * draws it. The square's grid type decides its prize type. Its object type decides which icon
 * lookup is used and how the label is formatted. The getters return these cached values to
 * callers.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewYearsItem : MonoBehaviour {
    Transform _transform;

    private ObscuredInt m_gridID;
    private ObscuredInt m_gridType;
    private GameDefine.EN_ObjectType m_ObjectType;
    private ObscuredInt m_goodsId;
    private ObscuredInt m_goodsNum;
    private ObscuredInt m_EventType;
    private ObscuredString m_goodsName;

    private Image m_backImg;
    Image m_iconImageI;
    Text m_nameTextT;

    NewYearsMag.E_PrizeType m_PrizeType;

    NewYearsMag.NewYearsItemInfo m_ItemInfo;

    /// <summary>
    /// Must be called before any getter. The order matters because mReset reads the components
    /// cached by init and the fields filled by executeInit.
    /// </summary>
    public void zAwake(NewYearsMag.NewYearsItemInfo _ItemInfo) {
        m_ItemInfo = _ItemInfo;
        init();
        RegisterAllMessages();
        executeInit();
        mReset();
    }

    void executeInit() {
        m_gridID = m_ItemInfo.m_gridid;
        m_gridType = m_ItemInfo.m_gridtype;
        m_ObjectType = m_ItemInfo.m_Objecttype;
        m_goodsId = m_ItemInfo.m_goodsId;
        m_goodsNum = m_ItemInfo.m_num;
        m_EventType = m_ItemInfo.m_eventtype;
        m_goodsName = m_ItemInfo.m_name;
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
        UnregisterAllMessages();
    }

    void init()
    {
        _transform = this.transform;

        m_backImg = _transform.GetComponent(typeof(Image)) as Image;
        m_iconImageI = _transform.Find("IconImage").GetComponent(typeof(Image)) as Image;
        m_nameTextT = _transform.Find("NameText").GetComponent(typeof(Text)) as Text;
    }
    void RegisterAllMessages()
    {
    }
    void UnregisterAllMessages()
    {
    }
    void mReset() {
        // Grid types 1, 2 and 3 map to EnmDrawPrizeType, EnmSorePrizeType and EnmRandomEvent. Any
        // other value keeps m_PrizeType at its previous value, which for a new item is the enum
        // default 0, not a named member.
        switch ((int)m_gridType) {
            case 1:
                m_PrizeType = NewYearsMag.E_PrizeType.EnmDrawPrizeType;
                break;
            case 2:
                m_PrizeType = NewYearsMag.E_PrizeType.EnmSorePrizeType;
                break;
            case 3:
                m_PrizeType = NewYearsMag.E_PrizeType.EnmRandomEvent;
                break;
            default:
                break;
        }
        // Icon and label are switched on for every prize type except random events, which keep
        // whatever active state they already have.
        if (m_PrizeType != NewYearsMag.E_PrizeType.EnmRandomEvent) {
            m_iconImageI.gameObject.SetActive(true);
            m_nameTextT.gameObject.SetActive(true);
        }
        // Object types not listed here leave the sprite and text untouched.
        switch (m_ObjectType) {
            case GameDefine.EN_ObjectType.ObjectWeapen:
                m_iconImageI.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID(m_goodsId);
                m_nameTextT.text = m_goodsName;
                // These components are about 105, 59 and 0 out of 255, a dark brown used for
                // weapon and truth prizes, which show the name only.
                m_nameTextT.color = new Color(0.4117647f, 0.23137255f, 0);
                break;
            case GameDefine.EN_ObjectType.ObjectTrueThing:
                m_iconImageI.sprite = IconManager.Instance.GetSpriteOfTruthAwardName(m_goodsId);
                m_nameTextT.text = m_goodsName;
                m_nameTextT.color = new Color(0.4117647f, 0.23137255f, 0);
                break;
            case GameDefine.EN_ObjectType.ObjectDiamond:
                m_iconImageI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
                // Count and name are joined with no separator, so a count of 100 and a name "x"
                // give "100x".
                m_nameTextT.text = string.Format("{0}{1}", m_goodsNum, m_goodsName);
                m_nameTextT.color = new Color(255f,255f,255f);
                break;
            case GameDefine.EN_ObjectType.ObjectGold:
                m_iconImageI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
                m_nameTextT.text = string.Format("{0}{1}", m_goodsNum, m_goodsName);
                  m_nameTextT.color = new Color(255f,255f,255f);
                break;
           case GameDefine.EN_ObjectType.ObjectHonor:
                m_iconImageI.sprite = IconManager.Instance.GetSpriteByImgName("pic_honor_honorshop");
                m_nameTextT.color = new Color(255f, 255f, 255f);
                m_nameTextT.text = string.Format("{0}{1}", m_goodsNum, m_goodsName);
                break;
            case GameDefine.EN_ObjectType.ObjectItem:
                m_iconImageI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_goodsId);
                m_nameTextT.text = m_goodsName;
                // Items show the count, a capital X, then the name: 3 and "key" give "3Xkey". This
                // replaces the text set on the line above.
                m_nameTextT.text = string.Format("{0}X{1}", m_goodsNum, m_goodsName);
                 m_nameTextT.color = new Color(255f,255f,255f);
                break;
        }
        // The icon is sized to its sprite first and then scaled to 0.7, so icons of different
        // sizes keep their own proportions while shrinking.
        m_iconImageI.SetNativeSize();
        m_nameTextT.fontSize = 17;
        m_iconImageI.transform.localScale = Vector3.one * 0.7f;
    }

    /// <summary>
    /// Set by mReset from the grid type.
    /// </summary>
    public NewYearsMag.E_PrizeType GetPrizeType() {
        return m_PrizeType;
    }

    public ObscuredInt GetObjectId() {
        return m_goodsId;
    }

    public ObscuredInt GetObjectNum() {
        return m_goodsNum;
    }

    public GameDefine.EN_ObjectType GetObjectType() {
        return m_ObjectType;
    }

    public ObscuredInt GetEventType() {
        return m_EventType;
    }
}
