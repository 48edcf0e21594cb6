/*
 * Makes one of the five box entries clickable. zAwake maps its id (0 to 4) to a package type and
 * hooks up its button, and mReset stores the box contents. Each click loads a new award board from
 * Resources, places it under SecondAnniversaryMag's root and starts it with that content and
 * package.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SecondAnniversaryPItem : MonoBehaviour {
    private Transform _transform;
    private Text m_textT;
    private GameObject m_HasReceiveImg;
    private Button m_getWardB;
    private ObscuredInt m_Id;
    private SAAwardBoard m_SAAwardBoardScript;
    private PopUiInternetDataMag.E_PackageType m_PackageType;
    private PopUiInternetDataMag.CollectRewardInfo m_CollectRewardStruct;
    /// <summary>
    /// init must run before RegisterAllMessages because it caches the button that the listener is
    /// added to.
    /// </summary>
    public void zAwake(ObscuredInt _id) {
        m_Id = _id;
        init();
        RegisterAllMessages();
        executeInit();
    }
    void OnEnable() {
    }

    void OnDisable() {

    }

    void OnDestroy() {
        UnregisterAllMessages();

    }
    private void init() {
        _transform = transform;
        m_textT = _transform.Find("Text").GetComponent(typeof(Text)) as Text;
        m_getWardB = _transform.GetComponent(typeof(Button)) as Button;
        m_HasReceiveImg = _transform.Find("ReceiveImg").gameObject;
    }
    private void RegisterAllMessages() {
        m_getWardB.onClick.AddListener(ResonseGetWardB);
    }
    private void UnregisterAllMessages() {
        m_getWardB.onClick.RemoveAllListeners();
    }
    private void executeInit() {
        // Ids outside 0 to 4 leave m_PackageType at its default value.
        switch((int)m_Id)
        {
            case 0:
                m_PackageType = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryone;
                break;
            case 1:
                m_PackageType = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarytwo;
                break;
            case 2:
                m_PackageType = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversarythree;
                break;
            case 3:
                m_PackageType = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryforth;
                break;
            case 4:
                m_PackageType = PopUiInternetDataMag.E_PackageType.EnmSecondAnniversaryfive;
                break;
        }
    }
    /// <summary>
    /// Must be called before the button is clicked, because the click passes this stored value to
    /// the board.
    /// </summary>
    public void mReset(PopUiInternetDataMag.CollectRewardInfo _collectStruct) {
        m_CollectRewardStruct = _collectStruct;
    }
    private void ResonseGetWardB() {
        // Every click instantiates a new board from the prefab.
        GameObject starAwardPg = Instantiate(Resources.Load("common/SecondAnniversaryStarAwardPg")) as GameObject;
        starAwardPg.SetActive(true);
        // Setting parent keeps the world position, so the local position, rotation and scale are
        // reset afterwards to place the board at the root's origin.
        starAwardPg.transform.parent = SecondAnniversaryMag.Internals.m_Root.transform;
        starAwardPg.transform.localPosition = Vector3.zero;
        starAwardPg.transform.localEulerAngles = Vector3.zero;
        starAwardPg.transform.localScale = Vector3.one;
        RectTransform rectItemTran = starAwardPg.GetComponent<RectTransform>();
        m_SAAwardBoardScript = starAwardPg.gameObject.GetComponent(typeof(SAAwardBoard)) as SAAwardBoard;
        m_SAAwardBoardScript.zAwake(m_CollectRewardStruct, m_PackageType);
    }

}
